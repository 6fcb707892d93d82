/*
 * Checks the high score scene against Bob's saved best. A round's score above it is saved under
 * the typed name, or under "No one" when only spaces are typed, and a lower score leaves Bob as
 * the best. Each test seeds the saved values and plays a frame, then types, presses Done and waits
 * a frame for the start menu.
 */
using UnityEngine;
using Xunit;

public class HighScoreTests : Play
{
    [Theory]
    [InlineData("Alice", "Alice")]
    [InlineData("   ", "No one")]
    public void ANewBestIsSavedUnderTheTypedNameAndShownOnTheStartMenu(string a_typed, string a_saved)
    {
        LoadWithSaved("3", "5");
        Assert.Contains("Congrats, your score is: 5 is the new high score!!! You have beaten Bob's arse who's score is: 3. Now enter your name ...", Lines);

        Run("type " + a_typed, "press Done", "wait 1");
        Assert.Contains("scene: StartMenu", Lines);
        Assert.Contains("Best player ever: " + a_saved + "\t...\t5 ", Lines);
    }

    [Fact]
    public void AScoreThatDoesNotBeatTheBestSavesNothing()
    {
        LoadWithSaved("5", "2");
        Assert.Contains("Your score is: 2. You didn't beat Bob who's score is: 5", Lines);

        Run("type Alice", "press Done", "wait 1");
        Assert.Contains("scene: StartMenu", Lines);
        Assert.Contains("Best player ever: Bob\t...\t5 ", Lines);
    }

    /// <summary>Bob's best and the round's score saved, as a round leaves them.</summary>
    static void LoadWithSaved(string a_best, string a_current)
    {
        PlayerPrefs.SetString("high_score_first", "Bob");
        PlayerPrefs.SetString("high_score", a_best);
        PlayerPrefs.SetString("current_score", a_current);
        Engine.Load("HighScore");
        Run("wait 1");
    }
}
