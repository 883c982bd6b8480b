using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One test for each job of the game, through the scenes that the example builds and its taps.
public class JobTests : GameTest
{
    [Fact]
    public void LoadingScreenCountsDotsThenShowsTheMainMenu()
    {
        Engine.LoadScene("loading");
        // One frame, so the first dot has been written.
        Program.Wait(Program.frameTime);
        Assert.StartsWith("Loading . ", Text("loadLabel"));
        Program.Wait(1);
        Assert.Null(Find("loading"));
        Assert.NotNull(Find("mainMenu"));
    }

    [Fact]
    public void FirstRunStoresLivesScoreAndHintsAndShowsThem()
    {
        StartMain();
        // A first run stores 10 lives, a high score of 0 and 5 hints.
        Assert.Equal(new[] { 10, 0, 5 }, new[] { Pref("LifeNum"), Pref("HighScore"), Pref("HintNum") });
        Assert.Equal(new[] { "10", "0 GHOSTS", "5", "Collecting Soul from Internet ..." },
            new[] { Text("lifeNum"), Text("highScore"), Text("hintNum"), Text("countdown") });
    }

    [Fact]
    public void StartingAGameNeedsALifeOrInfiniteLife()
    {
        StartMain();
        Tap("mainMenu", "LoadtoGame");
        Assert.Equal("Loading...", Text("loadingLabel"));
        Assert.True(Find("mainMenu").GetComponent<AudioSource>().isPlaying);
        Assert.NotNull(Find("howTo"));
        Program.Wait(1.5f);
        Assert.NotNull(Find("game"));
        Assert.Null(Find("mainMenu"));

        // The main scene is loaded again so the menu reads the new stored count.
        EncryptedPlayerPrefs.SetInt("LifeNum", 0);
        StartMain();
        Tap("mainMenu", "LoadtoGame");
        Program.Wait(1.5f);
        Assert.Equal("Not Enough Life", Text("noLifeNotice"));
        Assert.Null(Find("game"));

        // Infinite life lets a game start with no stored lives; the stored count then reads 5.
        EncryptedPlayerPrefs.SetInt("LifeInfinite", 1);
        Tap("mainMenu", "LoadtoGame");
        Program.Wait(1.5f);
        Assert.NotNull(Find("game"));
        Assert.Equal(5, Pref("LifeNum"));
    }

    [Fact]
    public void CorrectAnswersScoreAndMoveToTheNextPlacedQuestion()
    {
        StartGame();
        UISprite question = Find("question").GetComponent<UISprite>(), ghost = Find("ghost").GetComponent<UISprite>();
        string file = Path.Combine(AppContext.BaseDirectory, "answerLocation.txt");
        Assert.EndsWith("\n", File.ReadAllText(file));     // a line end after the last record is read without an empty one
        string[] location = File.ReadAllLines(file).Select(l => l.Split('\t')).First(l => l[0] == ghost.spriteName);
        Assert.Contains(question.atlas.spriteList, s => s.name == question.spriteName);
        Assert.Equal(new Vector3(int.Parse(location[1]), int.Parse(location[2]), 0), ghost.transform.localPosition);
        Assert.Equal(120, ghost.width);

        int number = QuestionRanderer.firstRandomNum;
        Tap("game", "pressCorrect");
        Assert.Equal(1, GameManager.score);
        Assert.True(Find("game").GetComponent<ParticleSystem>().IsAlive());
        Program.Wait(1);
        // The next question follows the first number modulo 31: 30 gives Q31, 31 wraps to Q1.
        Assert.Equal("Q" + (number % 31 + 1), question.spriteName);

        Program.Wait(2);                                   // the next-question transition
        // The fourth source on "sounds" is the giggle.
        AudioSource giggle = Find("sounds").GetComponents<AudioSource>()[3];
        Tap("game", "pressCorrect");
        Program.Wait(3);
        // The wrong tap means the next correct answer does not start the giggle; by the fifth
        // correct answer it is playing.
        Tap("game", "pressWrong");
        Tap("game", "pressCorrect");
        Assert.False(giggle.isPlaying);
        Program.Wait(3);
        Tap("game", "pressCorrect");
        Program.Wait(3);
        Tap("game", "pressCorrect");
        Assert.True(giggle.isPlaying);
        Assert.Equal(5, GameManager.score);

        Tap("game", "clickDebugMode");
        Assert.Equal("QnA:" + QuestionRanderer.firstRandomNum + "_" + QuestionRanderer.currentAnswerNum, Text("gameDebug"));
    }

    [Fact]
    public void ThreeWrongAnswersOrATimeOutCostAHeartAndALife()
    {
        StartGame();
        Tap("game", "pressWrong");
        Tap("game", "pressWrong");
        Assert.Equal("heartBreak2", Find("heart5").GetComponent<UI2DSprite>().sprite2D.name);
        // The third wrong answer is sent directly and one frame stepped, so the camera shake is
        // seen before it settles half a second later.
        Find("game").SendMessage("pressWrong");
        Engine.Step(Program.frameTime);
        Assert.NotEqual(new Vector3(0, 0, 0), Find("camera").transform.position);
        // A lost heart also costs a stored life: 5 hearts to 4, 10 lives to 9.
        Assert.Equal(4, CreateLife.getChallengeLife());
        Assert.Equal(9, Pref("LifeNum"));
        Assert.False(Find("heart5").GetComponent<UI2DSprite>().enabled);
        Program.Wait(0.5f);
        Assert.Equal(new Vector3(0, 0, 0), Find("camera").transform.position);

        // No answer for 15 seconds times out and costs another heart and life.
        Program.Wait(15);
        Assert.Equal(3, CreateLife.getChallengeLife());
        Assert.Equal(8, Pref("LifeNum"));
    }

    [Fact]
    public void AHintPausesTheTimerUntilResumed()
    {
        StartGame();
        Tap("game", "PressHint");
        float time = Find("timer").GetComponent<UISlider>().value;
        Program.Wait(1);
        Assert.Equal(time, Find("timer").GetComponent<UISlider>().value);
        Assert.NotNull(Find("hintIcon"));
        Assert.Equal("4", Text("hintLabel"));
        Tap("game", "Resume_n_Disable");
        Assert.Null(Find("hintIcon"));
        Assert.True(Find("timer").GetComponent<UISlider>().value < time);

        // With no hints left, a hint press shows nothing.
        EncryptedPlayerPrefs.SetInt("HintNum", 0);
        Tap("game", "PressHint");
        Assert.Null(Find("hintIcon"));
    }

    [Fact]
    public void LosingTheLastHeartEndsInTheGameOverScreenAndAnAd()
    {
        StartGame();
        // One point beats the stored high score of 0, so the new high score banner shows.
        Tap("game", "pressCorrect");
        Program.Wait(1);
        PlayToGameOver();
        Assert.Null(Find("game"));
        Assert.Equal("1", Text("score"));
        Assert.NotNull(Find("newHighScore"));
        Assert.Equal(1, Pref("HighScore"));
        // Five lost hearts cost five of the ten stored lives.
        Assert.Equal("5", Text("overLifeNum"));
        // The video ad comes only after a delay on the game over screen.
        Assert.DoesNotContain("ad shown: video", Engine.log);
        Program.Wait(1.5f);
        Assert.Contains("ad shown: video", Engine.log);
    }

    [Fact]
    public void AfterGameOverRetryNeedsALifeAndBackLeadsToTheMenu()
    {
        StartGame();
        PlayToGameOver();
        Tap("gameOver", "LoadtoGame");
        Assert.Equal("Loading ...", Text("overLoadingLabel"));
        Program.Wait(1);
        // A retry starts again with five hearts.
        Assert.Equal(5, CreateLife.getChallengeLife());
        PlayToGameOver();

        EncryptedPlayerPrefs.SetInt("LifeNum", 0);
        Tap("gameOver", "LoadtoGame");
        Program.Wait(0.5f);
        Assert.Equal("Not Enough Life", Text("overLoadingLabel"));
        Assert.Equal(new Vector3(0, 0, 0), Find("addLifeBar").transform.position);
        // With the add-life bar open, two back presses are needed to reach the menu.
        Program.Escape();
        Program.Escape();
        Assert.NotNull(Find("mainMenu"));
        Assert.Null(Find("gameOver"));
    }

    [Fact]
    public void BarsTweenInAndOutWithTheBackKey()
    {
        StartMain();
        Program.Escape();
        Program.Wait(0.5f);
        Assert.Equal(new Vector3(0, 110, 0), Find("exitBar").transform.position);
        Program.Escape();
        Tap("mainMenu", "OpenAddLifeBar");
        Program.Wait(0.5f);
        // A bar at y 3000 is out of view; y 0 and 110 are shown positions.
        Assert.Equal(new Vector3(0, 3000, 0), Find("exitBar").transform.position);
        Assert.Equal(new Vector3(0, 0, 0), Find("addLifeBar").transform.position);
        Program.Escape();
        Program.Wait(0.5f);
        Assert.Equal(new Vector3(0, 3000, 0), Find("addLifeBar").transform.position);

        Tap("mainMenu", "ExitGame");
        Assert.True(Engine.quit);
        // The flag is static and the constructor does not reset it, so it is cleared here.
        Engine.quit = false;
        Tap("mainMenu", "LoadtoCredits");
        Assert.NotNull(Find("credits"));
        Assert.Null(Find("mainMenu"));
    }

    [Fact]
    public void APaidPurchaseShowsTheThankYouBarWhichFliesOutOnBack()
    {
        StartMain();
        Tap("mainMenu", "OpenAddLifeBar");
        // Without a paid purchase the tap grants nothing and no thank-you bar appears.
        Tap("addLifeBar", "Buying10Life");
        Assert.Equal(10, Pref("LifeNum"));
        Assert.Null(Find("thankYouBar"));

        StoreBilling.PayNextPurchase();
        Tap("addLifeBar", "Buying10Life");
        Assert.Equal(20, Pref("LifeNum"));
        Assert.Equal("Thank you\n10 life(s) Added !!!", Text("thanksMessage"));
        Assert.NotNull(Find("thankYouHeart"));
        Program.Escape();
        Assert.Null(Find("thankYouBar"));
        Assert.True(Find("thankYouHeart").GetComponent<TweenPosition>().enabled);
        Program.Wait(0.6f);
        Assert.Null(Find("thankYouHeart"));
        Assert.Equal("20", Text("shopLifeNum"));

        StoreBilling.PayNextPurchase();
        Tap("addLifeBar", "Buying25Hint");
        Assert.Equal("Thank you\n25 hint(s) Added !!!", Text("thanksMessage"));
        Assert.NotNull(Find("thankYouHint"));
        StoreBilling.PayNextPurchase();
        Tap("addLifeBar", "BuyingInfiniteLife");
        Assert.Equal("Thank you\n∞ life(s) Added !!!", Text("thanksMessage"));
        Assert.NotNull(Find("infiniteLifeOwned"));
    }

    [Fact]
    public void AWatchedAdAddsALifeOnTheGameOverScreen()
    {
        StartGame();
        PlayToGameOver();
        Tap("gameOver", "OpenAddLifeBar");
        Tap("addLifeBar", "ShowRewardedVideo");
        // Five lives after game over plus one for the finished ad.
        Assert.Equal(6, Pref("LifeNum"));
        Assert.Equal("Added 1 Life", Text("overLoadingLabel"));
        Assert.True(Find("lifeIcon").GetComponent<TweenScale>().enabled);
        Assert.Contains("ad shown: rewardedVideo", Engine.log);
    }

    [Fact]
    public void LivesComeBackOverTimeCountedByTheOnlineClock()
    {
        StartMain();
        EncryptedPlayerPrefs.SetInt("LifeNum", 8);
        // 610 seconds since the stored start is one full 600-second interval: one life back and
        // about 9:50 left.
        EncryptedPlayerPrefs.SetInt("CountdownTime", (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds() - 610);
        Program.Wait(0.1f);
        Assert.Equal(9, Pref("LifeNum"));
        Assert.Matches("^9:[45][0-9]$", Text("countdown"));

        // Pausing resets the online time state.
        Program.Pause(true);
        Assert.False(CountDownTime_GetLife.isGetInitialTime);
        Assert.Equal(0, CountDownTime_GetLife.currentStampTime);
    }

    [Fact]
    public void SharingWritesAScreenshotAndSendsItWithTheHighScore()
    {
        StartGame();
        EncryptedPlayerPrefs.SetInt("HighScore", 7);
        PlayToGameOver();
        Tap("gameOver", "Screenshot");
        string png = Directory.GetFiles(Path.Combine(Application.persistentDataPath, "screenshots")).Single();
        // The first four bytes of the PNG signature.
        Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(png).Take(4));
        string intent = Engine.log.Single(l => l.StartsWith("startActivity"));
        Assert.Contains("setAction ACTION_SEND", intent);
        Assert.Contains("file://" + png, intent);
        Assert.Contains("HighScore is 7", intent);
        Assert.Contains("Can you spot them faster?", intent);
    }

    [Fact]
    public void RatingOpensTheStorePage()
    {
        StartMain();
        Tap("mainMenu", "RateUs");
        Assert.Contains(Engine.log, l => l.StartsWith("OpenURL https://play.google.com/store/apps/details?id="));
    }

    [Fact]
    public void ReleasingAButtonSendsAnAnalyticsEventAndPressingDoesNot()
    {
        StartMain();
        // Only the release sends the analytics event; the press sends none.
        Find("mainMenu").SendMessage("OnPress", true);
        Assert.DoesNotContain(Engine.log, l => l.StartsWith("analytics"));
        Find("mainMenu").SendMessage("OnPress", false);
        Assert.Contains("analytics hit: EVENT category=MainMenu action=ButtonRelease label=mainMenu value=1", Engine.log);
    }
}
