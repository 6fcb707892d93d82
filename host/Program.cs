// The start: plays Unity's part for the game scripts. It loads StartMenu, then reads typed commands,
// one a line, from the keyboard or a pipe, runs frames and turns the commands into touches.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
    const string c_usage = "commands: tap X Y | wait N | type TEXT | press LABEL | look | quit";

    public static void Main()
    {
        Engine.LevelLoader = Scenes.Load;
        Engine.Load("StartMenu");
        string l_line;
        while ((l_line = Console.ReadLine()) != null && Run(l_line))
        {
        }
    }

    /// <summary>Carries out one typed command; false at quit.</summary>
    public static bool Run(string a_line)
    {
        string[] l_words = a_line.TrimStart().Split(' ', 2);
        string l_rest = l_words.Length > 1 ? l_words[1] : "";
        try
        {
            switch (l_words[0])
            {
                case "tap":
                    string[] l_point = l_rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Engine.Tap(new Vector2(float.Parse(l_point[0], CultureInfo.InvariantCulture), float.Parse(l_point[1], CultureInfo.InvariantCulture)));
                    break;
                case "wait":
                    for (int l_frame = int.Parse(l_rest); l_frame > 0; l_frame--)
                    {
                        Engine.Step();
                    }
                    break;
                case "type":
                    Engine.Type(l_rest);
                    break;
                case "press":
                    Engine.Press(l_rest);
                    break;
                case "look":
                    Look();
                    break;
                case "quit":
                    return false;
                case "":
                    break;
                default:
                    Engine.Output.WriteLine(c_usage);
                    break;
            }
        }
        catch (Exception l_e) when (l_e is FormatException || l_e is IndexOutOfRangeException)
        {
            Engine.Output.WriteLine(c_usage);
        }
        return true;
    }

    /// <summary>
    /// Each active object with a collider or a sprite, and each path with the lines that its
    /// OnDrawGizmos draws: name, tag and screen position, as the editor's view would show them.
    /// </summary>
    static void Look()
    {
        foreach (GameObject l_object in Engine.Objects)
        {
            if (l_object.GetComponent<Collider2D>() != null || l_object.GetComponent<SpriteRenderer>() != null
                || l_object.GetComponent<PathDefinition>() != null)
            {
                Vector3 l_at = Camera.main.WorldToScreenPoint(l_object.transform.position);
                Engine.Output.WriteLine($"{l_object.name} [{l_object.tag}] at {l_at.x:0} {l_at.y:0}");
                l_object.SendMessage("OnDrawGizmos");
            }
        }
    }
}
