/*
 * Plays rounds of the game scene and checks scoring, best-score saving and posting, lane
 * switching, pooled obstacle spawning, interstitial timing across replays and the purchase flow.
 * Play boots, clicks Play and runs one frame before holding the scene's GameScript. Hit forces a
 * collision by activating a pooled obstacle on a car's position, and EndRound builds on it,
 * scoring a set number of circles on the red car and then ending the round with a blue cube.
 * Results are read from UI text, PlayerPrefs, audio sources and the captured console log.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

public class RoundTests : GameTest
{
    /// <summary>
    /// Set by Play; it must be fetched again after Replay, because the reload makes a new
    /// GameScript.
    /// </summary>
    GameScript game;

    void Play()
    {
        Program.Boot();
        Program.Run("click Play");
        // One frame lets the loaded scene start before its objects are looked up.
        Frame();
        game = Find<GameScript>();
    }

    // an obstacle from the pool, put on the car before any comes down the lanes
    void Hit(GameObject obstacle, GameObject car)
    {
        // Pooled objects come out inactive; activating one on the car makes them overlap on the
        // next frame.
        obstacle.SetActive(true);
        obstacle.transform.position = car.transform.position;
        Frame();
    }

    void EndRound(int circles)
    {
        // Each circle on the red car adds one point, so EndRound(2) leaves a score of 2 before the
        // cube ends the round.
        for (int i = 0; i < circles; i++)
        {
            Hit(NewObjectPoolingScript.current.GetRedCirclePooledObject(), game.redCar);
        }
        Hit(NewObjectPoolingScript.current.GetBlueCubePooledObject(), game.blueCar);
        // The extra frame lets the game-over handling that follows the cube hit run.
        Frame();
    }

    [Fact]
    public void RoundStartsAtZeroWithBestShownAndCarsDrivingUnderTheCamera()
    {
        PlayerPrefs.SetInt("bestscore", 4);
        PlayerPrefs.SetInt("isPremium", 1);
        // The static score is left stale at 9 to show that a new round resets it to 0.
        GameScript.score = 9;
        Play();
        Program.Run("wait 0.5");

        Assert.Equal("0", game.scoreText.text);
        Assert.Equal("4", game.bestScoreText.text);
        Assert.False(game.noAdsButton.GetComponent<UnityEngine.UI.Button>().interactable);
        // After 0.5 s both cars have moved up past y 2 side by side, with the camera held 2.5
        // units above them.
        Assert.True(game.redCar.transform.position.y > 2f);
        Assert.Equal(game.blueCar.transform.position.y, game.redCar.transform.position.y);
        Assert.Equal(game.redCar.transform.position.y + 2.5f, GameObject.Find("Main Camera").transform.position.y);
    }

    [Fact]
    public void ButtonsAndKeysSwitchLanesWithTheTapSound()
    {
        Play();
        Program.Run("click Red");
        Assert.Equal("red_left_anim", game.redCarAnimator.state);
        Assert.True(SoundManagerScript.tapAudioSource.isPlaying);
        Program.Run("key A");
        Assert.Equal("red_right_anim", game.redCarAnimator.state);
        Program.Run("key K");
        Assert.Equal("blue_right_anim", game.blueCarAnimator.state);
        Program.Run("click Blue");
        Assert.Equal("blue_left_anim", game.blueCarAnimator.state);
    }

    [Fact]
    public void ObstaclesOfEachColourComeFromThePoolsAtALane()
    {
        Play();
        NewObjectPoolingScript pool = NewObjectPoolingScript.current;
        // References are taken before anything spawns; within 1.1 s the spawner should activate
        // exactly one object of each colour from these same pooled objects.
        GameObject[] red = { pool.GetRedCirclePooledObject(), pool.GetRedCubePooledObject() };
        GameObject[] blue = { pool.GetBlueCirclePooledObject(), pool.GetBlueCubePooledObject() };
        Program.Run("wait 1.1");

        GameObject redObstacle = red.Single(o => o.activeInHierarchy);
        GameObject blueObstacle = blue.Single(o => o.activeInHierarchy);
        Assert.Contains(redObstacle.transform.position.x, game.redPosList.Select(p => p.transform.position.x));
        Assert.Contains(blueObstacle.transform.position.x, game.bluePosList.Select(p => p.transform.position.x));
        Assert.Equal(-90f, redObstacle.transform.position.z);
        Assert.Equal(2, Object.FindObjectsOfType<Collider2D>().Count(c => c.gameObject.tag != "Untagged"));
    }

    [Fact]
    public void CarTouchingACircleScoresAndFreesIt()
    {
        Play();
        GameObject circle = NewObjectPoolingScript.current.GetBlueCirclePooledObject();
        Hit(circle, game.blueCar);
        // A second frame lets the scored circle be freed.
        Frame();

        Assert.Equal("1", game.scoreText.text);
        Assert.False(circle.activeInHierarchy);
        // The freed circle goes back to the pool and is handed out again first.
        Assert.Same(circle, NewObjectPoolingScript.current.GetBlueCirclePooledObject());
    }

    [Fact]
    public void CarTouchingACubeEndsTheRoundAndPostsTheNewBest()
    {
        Play();
        // With cleared prefs the best is 0, so a score of 2 becomes the new best and is posted.
        EndRound(2);

        Assert.Equal(2, PlayerPrefs.GetInt("bestscore"));
        Assert.Equal("2", game.scoreText_GameOver.text);
        Assert.Equal("2", game.bestScoreText_GameOver.text);
        Assert.False(game.redCarButton.interactable);
        Assert.False(game.blueCarButton.interactable);
        Assert.Contains("Score 2 posted: True", log.ToString());
        Assert.False(SoundManagerScript.gameOverAudioSource.isPlaying);

        // The game-over sound and the slide to PointA start only after a delay; 1.5 s covers it.
        Program.Run("wait 1.5");
        Assert.True(SoundManagerScript.gameOverAudioSource.isPlaying);
        Assert.Equal(game.PointA.transform.position, game.GameOverScreen.transform.position);
    }

    [Fact]
    public void LowerScoreKeepsTheBestAndPostsNothing()
    {
        // A best of 3 beats the round's score of 1, so nothing is saved or posted.
        PlayerPrefs.SetInt("bestscore", 3);
        Play();
        EndRound(1);

        Assert.Equal("3", game.bestScoreText_GameOver.text);
        Assert.Equal(3, PlayerPrefs.GetInt("bestscore"));
        Assert.DoesNotContain("posted", log.ToString());
    }

    [Fact]
    public void InterstitialEveryDelayRoundsAcrossReplay()
    {
        Play();
        // With a delay of 2 the first game over shows no ad and the second does, then the count
        // goes back to 0.
        AdsManager.instance.interestitialDelay = 2;
        EndRound(0);
        Program.Run("wait 1");
        Assert.DoesNotContain("ad shown", log.ToString());

        // The count lives on AdsManager, which is kept across the reload, so the two rounds add
        // up.
        Program.Run("click Replay");
        Frame();
        game = Find<GameScript>();
        EndRound(0);
        Program.Run("wait 1");
        Assert.Contains("ad shown", log.ToString());
        Assert.Equal(0, AdsManager.instance.gameOverCount);
    }

    [Fact]
    public void PremiumPurchaseIsUnpaidUntilTheStoreApproves()
    {
        Play();
        UnityEngine.UI.Button noAds = game.noAdsButton.GetComponent<UnityEngine.UI.Button>();
        Assert.True(noAds.interactable);
        // Until the store approves, the click only fails with PaymentDeclined and premium stays 0.
        Program.Run("click NoAds");
        Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + Purchaser.PRODUCT_PURCHASE_PREMIUM + "', PurchaseFailureReason: PaymentDeclined", log.ToString());
        Assert.Equal(0, PlayerPrefs.GetInt("isPremium"));

        // Approval completes the purchase, which sets premium, disables the button and stops
        // interstitials.
        UnityPurchasing.Approve(Purchaser.PRODUCT_PURCHASE_PREMIUM);
        Assert.Equal(1, PlayerPrefs.GetInt("isPremium"));
        Assert.False(noAds.interactable);
        AdsManager.instance.ShowInterestitial();
        Assert.DoesNotContain("ad shown", log.ToString());
    }

    [Fact]
    public void RestoreAndTemplateBuysLogTheirAnswers()
    {
        Play();
        Purchaser purchaser = Find<Purchaser>();
        // Neither call goes through a button; each only logs why it did nothing.
        purchaser.RestorePurchases();
        purchaser.BuyConsumable();

        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", log.ToString());
        Assert.Contains("BuyProductID: FAIL. Not purchasing product", log.ToString());
    }
}
