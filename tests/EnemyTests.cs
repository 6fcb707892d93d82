/*
 * Plays the MainGame scene with few or no taps and checks how lives fall, how a stopped enemy
 * jumps and faces, and how an unattended round ends. It reads both the lines the engine writes and
 * the enemies' bodies and positions. Frames advance through Engine.Step, directly or by StepUntil,
 * and the output is read back whole, so the checks go by the order of sounds, labels and scene
 * changes. One test builds a PathDefinition directly and reads the order its enumerator yields.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class EnemyTests : Play
{
    [Fact]
    public void WithNoTapsLivesAreLostOneAtATimeAsEnemiesReachTheEars()
    {
        Engine.Load("MainGame");
        // Runs until four drops have sounded, and fails if 5000 frames pass first.
        StepUntil(() => Count("sound: santa drop elf") >= 4, 5000);
        // Each enemy at an ear plays the drop and an ouch and costs one life; two may come in one frame.
        string[] l_lines = Lines;
        // l_life is the expected life. The drops counted since the last Life line come off it when
        // the next Life line shows: two drops, then "Life: 8" from 10. The first "Life: 10" is
        // skipped because it comes before any drop.
        int l_life = 10, l_hits = 0;
        for (int i = 0; i < l_lines.Length; i++)
        {
            if (l_lines[i] == "sound: santa drop elf")
            {
                l_hits++;
                // Reads the very next line, so each drop must be followed at once by its ouch.
                Assert.StartsWith("sound: ouch ", l_lines[i + 1]);
            }
            else if (l_lines[i].StartsWith("Life: ") && l_lines[i] != "Life: 10")
            {
                l_life -= l_hits;
                l_hits = 0;
                Assert.Equal("Life: " + l_life, l_lines[i]);
            }
        }
        // Life lines are written only when the label's text changes, so this holds only if the
        // label was redrawn after at least four hits.
        Assert.True(l_life <= 6);
        Assert.Contains("sound: enemy climb", l_lines);
    }

    [Fact]
    public void AStoppedEnemyJumpsTowardTheNearerEarAndFacesThatWay()
    {
        Engine.Load("MainGame");
        // The ears are the spawner's boundary objects, and their x positions decide which one is
        // nearer.
        float l_left_ear = Spawner().m_left_boundary.transform.position.x;
        float l_right_ear = Spawner().m_right_boundary.transform.position.x;
        Dictionary<GameObject, (Vector2, Vector3)> l_before = new Dictionary<GameObject, (Vector2, Vector3)>();
        Dictionary<GameObject, int> l_seen = new Dictionary<GameObject, int>();
        int l_jumps = 0;
        for (int l_frame = 0; l_frame < 1000; l_frame++)
        {
            Engine.Step();
            foreach (GameObject l_enemy in Tagged("Enemy"))
            {
                Vector2 l_speed = l_enemy.rigidbody2D.velocity;
                Vector3 l_position = l_enemy.transform.position;
                // A jump is an enemy that is not kinematic, whose velocity was exactly zero the
                // frame before and that now rises.
                if (l_before.TryGetValue(l_enemy, out (Vector2, Vector3) l_last) && l_last.Item1 == Vector2.zero && l_speed.y > 0
                    && !l_enemy.rigidbody2D.isKinematic)
                {
                    float l_nearer = Math.Abs(l_position.x - l_left_ear) < Math.Abs(l_position.x - l_right_ear) ? l_left_ear : l_right_ear;
                    // The force grows with the level and is capped at 7. Level 1 gives 4, so the
                    // velocity must be exactly (4, 4) toward the right ear or (-4, 4) toward the
                    // left.
                    int l_force = Math.Min(7, 3 + Spawner().DifficultyLevel);
                    Assert.Equal(((l_nearer == l_right_ear ? 1 : -1) * l_force, l_force), (l_speed.x, l_speed.y));
                    l_jumps++;
                }
                // Its first Update compares with the origin, so facing is checked from the next on.
                if (l_before.TryGetValue(l_enemy, out l_last) && l_position.x != l_last.Item2.x && l_seen[l_enemy] < l_frame - 1)
                {
                    // Moving left, say from x 2 to 1.5, gives a sign of +1, so an enemy going left
                    // must have a positive scale.x.
                    Assert.Equal(Math.Sign(l_last.Item2.x - l_position.x), Math.Sign(l_enemy.transform.localScale.x));
                }
                l_before[l_enemy] = (l_speed, l_position);
                // TryAdd keeps the frame the enemy was first seen, which the facing check reads.
                l_seen.TryAdd(l_enemy, l_frame);
            }
        }
        Assert.True(l_jumps >= 3, l_jumps + " jumps");
    }

    [Fact]
    public void PathPointsGoBackAndForth()
    {
        // The walk goes 0, 1, 2 and back without repeating the end point. One point repeats
        // itself, and with no points the walk ends at once.
        Assert.Equal(new[] { 0, 1, 2, 1, 0, 1, 2 }, Walk(3, 7));
        Assert.Equal(new[] { 0, 0, 0 }, Walk(1, 3));
        Assert.Empty(Walk(0, 3));
    }

    /// <summary>
    /// Builds a path of a_points new objects and returns the point indices the enumerator yields.
    /// It stops after a_steps of them, so an endless back-and-forth walk still ends.
    /// </summary>
    static List<int> Walk(int a_points, int a_steps)
    {
        PathDefinition l_path = new GameObject("Path").AddComponent<PathDefinition>();
        List<Transform> l_points = new List<Transform>();
        for (int i = 0; i < a_points; i++)
        {
            l_points.Add(new GameObject("Point").transform);
        }
        l_path.Points = l_points.ToArray();
        List<int> l_order = new List<int>();
        IEnumerator<Transform> l_walk = l_path.GetPathEnumerator();
        while (l_order.Count < a_steps && l_walk.MoveNext())
        {
            l_order.Add(l_points.IndexOf(l_walk.Current));
        }
        return l_order;
    }

    [Fact]
    public void AnUnattendedRoundEndsOnTheHighScoreScreenWithTheScoreItShowedLast()
    {
        Engine.Load("MainGame");
        Run("wait 50");
        // One tap on the first enemy makes the score non-zero. The round then runs untouched for
        // up to 20000 frames until the scene changes.
        TapOn(Tagged("Enemy")[0]);
        StepUntil(() => Output.Contains("scene: HighScore"), 20000);

        List<string> l_lines = new List<string>(Lines);
        string l_score = l_lines.FindLast(l_line => l_line.StartsWith("Score: "));
        // The last Score line shown must match the score the round saved.
        Assert.Equal("Score: " + PlayerPrefs.GetString("current_score"), l_score);
        Assert.NotEqual("Score: 0", l_score);
        Assert.Contains("Life: 0", l_lines);
        int l_at = 0;
        // Each search starts from the last match, so these lines must come in this order, with
        // other lines allowed between them.
        foreach (string l_next in new[] { "sound: santa death", "sound: end music", "sound: tremble", "sound: evil laugh", "sound: explosion", "scene: HighScore" })
        {
            l_at = l_lines.IndexOf(l_next, l_at);
            Assert.True(l_at >= 0, l_next + " missing or out of order");
        }
        // From the scene change on, no ouch sound may be written.
        Assert.DoesNotContain(l_lines.GetRange(l_at, l_lines.Count - l_at), l_line => l_line.StartsWith("sound: ouch"));
    }
}
