// Drives the host's scenes through the engine stand-in, as a player would. The engine's state is
// global, as in Unity, so the tests run one at a time, each with the stand-in's Random seeded.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Play : IDisposable
{
    readonly StringWriter m_output = new StringWriter();
    readonly string m_prefs = Path.GetTempFileName();

    protected Play()
    {
        UnityEngine.Random.seed = 7;
        PlayerPrefs.file = m_prefs;
        Engine.Output = m_output;
        Engine.LevelLoader = Scenes.Load;
    }

    public void Dispose()
    {
        File.Delete(m_prefs);
    }

    protected string Output { get { return m_output.ToString(); } }

    protected string[] Lines { get { return Output.Split(Environment.NewLine); } }

    protected int Count(string a_line)
    {
        return Array.FindAll(Lines, l_line => l_line == a_line).Length;
    }

    protected static void Run(params string[] a_commands)
    {
        foreach (string l_command in a_commands)
        {
            Program.Run(l_command);
        }
    }

    protected static List<GameObject> Tagged(string a_tag)
    {
        return Engine.Objects.FindAll(l_object => l_object.tag == a_tag);
    }

    protected static SpawnEnemies Spawner()
    {
        return GameObject.FindGameObjectWithTag("EnemySpawner").GetComponent<SpawnEnemies>();
    }

    protected static void TapOn(GameObject a_object)
    {
        Vector3 l_at = Camera.main.WorldToScreenPoint(a_object.transform.position);
        Run($"tap {l_at.x:0} {l_at.y:0}");
    }

    /// <summary>Runs frames until the condition holds; fails past the bound.</summary>
    protected static void StepUntil(Func<bool> a_done, int a_max_frames)
    {
        for (int l_frame = 0; !a_done(); l_frame++)
        {
            Assert.True(l_frame < a_max_frames, "not reached in " + a_max_frames + " frames");
            Engine.Step();
        }
    }
}
