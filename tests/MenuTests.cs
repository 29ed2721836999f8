/*
 * Boots the menu with Program.Boot and drives it with scripted "wait", "click" and "key" commands,
 * then checks scene objects, PlayerPrefs, audio state and the console text captured by GameTest.
 * Each test starts from the constructor's cleared PlayerPrefs, so any pref set before Boot is what
 * the menu reads when it starts. The tests cover the timed intro, scene loads from the buttons,
 * managers surviving loads, the help slide, the sound toggle and the keyboard shortcuts.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MenuOpensWithBestScoreTweensSoundStateAndBannerAfterTwoSeconds()
    {
        // Set before Boot so the menu reads them on start; soundStatus 0 should start it muted.
        PlayerPrefs.SetInt("bestscore", 7);
        PlayerPrefs.SetInt("soundStatus", 0);
        Program.Boot();
        // At 1.9 s the two-second mark isn't reached yet, so the banner is absent and the intro
        // tweens have not yet reached scale 1.
        Program.Run("wait 1.9");
        Assert.DoesNotContain("banner shown", log.ToString());
        Assert.NotEqual(1f, GameObject.Find("Comment 1").transform.localScale.x);
        Assert.NotEqual(1f, GameObject.Find("Best Tag").transform.localScale.x);
        // 1.9 + 0.2 = 2.1 s crosses the two-second mark, so the banner should now be logged.
        Program.Run("wait 0.2");

        Assert.Equal("7", Find<MainMenuScript>().bestScoreText.text);
        Assert.True(AudioListener.pause);
        Assert.Null(GameObject.Find("Music On"));
        Assert.NotNull(GameObject.Find("Music Off"));
        Assert.Contains("banner shown", log.ToString());
    }

    [Fact]
    public void MenuShowsZeroAndNoBannerForPremiumPlayers()
    {
        // Prefs were cleared, so the best score falls back to 0; premium suppresses the banner
        // even after 3 s.
        PlayerPrefs.SetInt("isPremium", 1);
        Program.Boot();
        Program.Run("wait 3");

        Assert.Equal("0", Find<MainMenuScript>().bestScoreText.text);
        Assert.DoesNotContain("banner shown", log.ToString());
    }

    [Fact]
    public void PlayReplayAndHomeLoadTheirScenesWithTheButtonSound()
    {
        Program.Boot();
        Program.Run("click Play");
        Assert.True(SoundManagerScript.buttonAudioSource.isPlaying);
        GameScript first = Find<GameScript>();

        // isPlaying is reset by hand so the next assertion sees only the sound from the Replay
        // click.
        SoundManagerScript.buttonAudioSource.isPlaying = false;
        Program.Run("click Replay");
        Assert.True(SoundManagerScript.buttonAudioSource.isPlaying);
        // Replay reloads the game scene, so a different GameScript instance must exist.
        Assert.NotSame(first, Find<GameScript>());

        SoundManagerScript.buttonAudioSource.isPlaying = false;
        Program.Run("click Home");
        Assert.True(SoundManagerScript.buttonAudioSource.isPlaying);
        Assert.Empty(Object.FindObjectsOfType<GameScript>());
        Find<MainMenuScript>();
    }

    [Fact]
    public void ManagersAreKeptOnceAcrossLoads()
    {
        Program.Boot();
        // Captured before any load; Assert.Same later proves the same instance survives, and
        // Single inside Find proves no second copy was made.
        AdsManager ads = AdsManager.instance;
        Program.Run("click Play");
        Program.Run("click Home");

        Assert.Same(ads, Find<AdsManager>());
        Assert.Same(GPGLeadBoard.instance, Find<GPGLeadBoard>());
        // Relies on the UnityEngine.Object bool conversion, which is true while the object exists.
        Assert.True(SoundManagerScript.tapAudioSource);
    }

    [Fact]
    public void HelpAndBackSlideTheHelpScreen()
    {
        Program.Boot();
        MainMenuScript menu = Find<MainMenuScript>();
        Program.Run("click Help");
        // Half a second is taken to be enough for the slide to finish at PointB.
        Program.Run("wait 0.5");
        Assert.Equal(menu.PointB.transform.position, menu.HelpScreen.transform.position);

        Program.Run("click Back");
        Program.Run("wait 0.5");
        Assert.Equal(menu.PointA.transform.position, menu.HelpScreen.transform.position);
    }

    [Fact]
    public void MusicButtonTogglesTheSound()
    {
        Program.Boot();
        Program.Run("click Music");
        // From cleared prefs the first click stores 0 and pauses audio, so a missing pref is
        // treated as sound on.
        Assert.Equal(0, PlayerPrefs.GetInt("soundStatus"));
        Assert.True(AudioListener.pause);
        Assert.NotNull(GameObject.Find("Music Off"));
        Assert.Null(GameObject.Find("Music On"));

        Program.Run("click Music");
        Assert.Equal(1, PlayerPrefs.GetInt("soundStatus"));
        Assert.False(AudioListener.pause);
        Assert.NotNull(GameObject.Find("Music On"));
        Assert.Null(GameObject.Find("Music Off"));
    }

    [Fact]
    public void RateUsOpensTheMarketPage()
    {
        Program.Boot();
        Program.Run("click RateUs");

        Assert.Contains("OpenURL: market://details?id=com.twocarchallenge.game", log.ToString());
    }

    [Fact]
    public void QuitButtonAndEscapeQuit()
    {
        Program.Boot();
        Program.Run("click Quit");
        Assert.True(Application.quitting);

        // Booted again so Escape is tried from a fresh menu.
        Program.Boot();
        Program.Run("key Escape");
        Assert.True(Application.quitting);
    }

    [Fact]
    public void PAndQKeysSetAndClearPremium()
    {
        Program.Boot();
        // P and Q write isPremium straight to PlayerPrefs without a purchase.
        Program.Run("key P");
        Assert.Equal(1, PlayerPrefs.GetInt("isPremium"));

        Program.Run("key Q");
        Assert.Equal(0, PlayerPrefs.GetInt("isPremium"));
    }

    [Fact]
    public void LeaderboardButtonsShowTheBoard()
    {
        Program.Boot();
        Program.Run("click Leaderboard");
        Assert.Contains("Leaderboard " + GPGSIds.leaderboard_top_drivers, log.ToString());

        Program.Run("click Play");
        // The log is cleared after loading the game scene so the second check only counts that
        // scene's Leaderboard button.
        log.GetStringBuilder().Clear();
        Program.Run("click Leaderboard");
        Assert.Contains("Leaderboard " + GPGSIds.leaderboard_top_drivers, log.ToString());
    }
}
