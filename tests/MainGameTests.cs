/*
 * Plays the MainGame scene to check where enemies appear and how they move. It also checks how
 * tapping an enemy or a present scores, and how the difficulty level and the enemy cap rise with
 * frames. Taps go through Run or TapOn, which turns a world position into screen pixels. Scores
 * are read from the Score lines written to the output.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class MainGameTests : Play
{
    [Fact]
    public void EnemiesComeFromTheSidesTowardTheMiddleAndATappedOneGivesOnePoint()
    {
        Engine.Load("MainGame");
        List<Vector2> l_spawns = new List<Vector2>();
        foreach (string l_name in new[] { "LeftTopSpawn", "LeftBottomSpawn", "RightTopSpawn", "RightBottomSpawn" })
        {
            l_spawns.Add(Engine.Objects.Find(l_object => l_object.name == l_name).transform.position);
        }
        HashSet<GameObject> l_seen = new HashSet<GameObject>();
        for (int l_frame = 0; l_frame < 300; l_frame++)
        {
            Engine.Step();
            List<GameObject> l_enemies = Tagged("Enemy");
            // At level 1 no more than two enemies stand at once.
            Assert.True(l_enemies.Count <= 2);
            foreach (GameObject l_enemy in l_enemies)
            {
                if (l_seen.Add(l_enemy))
                {
                    Vector2 l_position = l_enemy.transform.position, l_speed = l_enemy.rigidbody2D.velocity;
                    Assert.Contains(l_position, l_spawns);
                    // A new enemy moves toward x = 0 and upward: at x -6 it needs a positive x
                    // speed, so the product is negative.
                    Assert.True(l_speed.x * l_position.x < 0 && l_speed.y > 0);
                }
            }
        }
        Assert.Contains("Score: 0", Lines);
        Assert.Contains("Life: 10", Lines);

        Run("tap 400 10", "wait 110");
        // This tap must not score.
        Assert.DoesNotContain("Score: 1", Lines);

        // Tapped where no other enemy stands, so that the tap finds this one.
        GameObject l_tapped = null;
        StepUntil(() =>
        {
            List<GameObject> l_enemies = Tagged("Enemy");
            // Picks an enemy more than one unit in x from every other one, so the tap point lies
            // on it alone.
            l_tapped = l_enemies.Find(l_enemy => l_enemies.TrueForAll(l_other => l_other == l_enemy
                || Math.Abs(l_other.transform.position.x - l_enemy.transform.position.x) > 1));
            return l_tapped != null;
        }, 2000);
        TapOn(l_tapped);
        Assert.Contains("sound: enemy dead", Lines);
        Run("wait 110");
        // A destroyed object compares equal to null, so this checks that the tap removed the
        // enemy.
        Assert.True(l_tapped == null);
        Assert.Contains("Score: 1", Lines);
        Assert.DoesNotContain("Score: 2", Lines);
    }

    [Fact]
    public void TheLevelRisesEvery500FramesAndTheEnemyCapWithIt()
    {
        Engine.Load("MainGame");
        int[] l_most_at_level = new int[4];
        for (int l_frame = 1; l_frame <= 1100; l_frame++)
        {
            Engine.Step();
            int l_level = Spawner().DifficultyLevel;
            // Frames 1 to 500 are level 1, 501 to 1000 are level 2, and 1001 to 1100 are level 3.
            Assert.Equal(1 + (l_frame - 1) / 500, l_level);
            l_most_at_level[l_level] = Math.Max(l_most_at_level[l_level], Tagged("Enemy").Count);
        }
        // Index 0 stays unused. The most enemies seen at once at levels 1, 2 and 3 must be 2, 3
        // and 4.
        Assert.Equal(new[] { 0, 2, 3, 4 }, l_most_at_level);
    }

    [Fact]
    public void APresentFromLevelSixClearsEveryEnemyForAPointEach()
    {
        Engine.Load("MainGame");
        Spawner().DifficultyLevel = 6;
        StepUntil(() => Tagged("Present").Count > 0, 2500);
        GameObject l_present = Tagged("Present")[0];
        List<GameObject> l_enemies = Tagged("Enemy");
        Assert.NotEmpty(l_enemies);

        TapOn(l_present);
        Assert.True(l_present == null);
        Assert.Contains("sound: present pressed", Lines);
        Run("wait 110");
        Assert.All(l_enemies, l_enemy => Assert.True(l_enemy == null));
        int l_killed = Count("sound: enemy dead");
        // More enemies may spawn and die after the list was taken, so the kill count can exceed
        // it, but the score must equal the kill count exactly.
        Assert.True(l_killed >= l_enemies.Count);
        Assert.Contains("Score: " + l_killed, Lines);
        Assert.DoesNotContain("Score: " + (l_killed + 1), Lines);
    }
}
