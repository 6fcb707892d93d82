/*
 * Drives the start menu scene through scripted waits and taps, checking the best-player line
 * against saved prefs and that only a tap on the start button loads the main game.
 */
using UnityEngine;
using Xunit;

public class StartMenuTests : Play
{
    [Fact]
    public void BestPlayerLineShowsNoOneOrTheSavedBest()
    {
        Engine.Load("StartMenu");
        Run("wait 1");
        Assert.Contains("Best player ever: No one yet...be the first one!", Lines);

        PlayerPrefs.SetString("high_score_first", "Bob");
        PlayerPrefs.SetString("high_score", "12");
        // Reloading makes the menu read the prefs set just above.
        Engine.Load("StartMenu");
        Run("wait 1");
        Assert.Contains("Best player ever: Bob\t...\t12 ", Lines);
    }

    [Fact]
    public void TapBesideTheButtonLeavesASplashThatGoesAndTapOnTheButtonStartsTheGame()
    {
        Engine.Load("StartMenu");
        Run("wait 2", "tap 100 400");
        GameObject l_splash = Engine.Objects.Find(l_object => l_object.name == "Splash(Clone)");
        Assert.NotNull(l_splash);
        Vector3 l_at = Camera.main.WorldToScreenPoint(l_splash.transform.position);
        // The splash must appear at the tapped screen point.
        Assert.Equal((100f, 400f), (l_at.x, l_at.y));
        Assert.DoesNotContain("scene: MainGame", Lines);

        Run("wait 40");
        // Unity's == reports destroyed objects as null, so this checks that the splash removed
        // itself.
        Assert.True(l_splash == null);
        TapOn(GameObject.FindGameObjectWithTag("StartButton"));
        Assert.Contains("scene: MainGame", Lines);
    }
}
