using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a fresh install would: a new data folder, the local clock server and the
// example's scenes, with the statics that a new process would have cleared.
public abstract class GameTest
{
    /// <summary>
    /// One server for the whole run on a fixed port; tests run one at a time, so they share it
    /// without clashing.
    /// </summary>
    static readonly ClockServer clock = new ClockServer(8766);

    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("ghost-test").FullName;
        CountDownTime_GetLife.onlineTimeUrl = clock.url;
        CountDownTime_GetLife.isGetInitialTime = false;
        ThankYouMessageHandler.showThankYouMessage = false;
        // A fresh process holds the string "null" here, not a null reference.
        GameOverManager.currentOpenedBar = "null";
        Advertisement.nextResult = ShowResult.Finished;
        Scenes.Register();
        Engine.scenes["empty"] = delegate { };
        // Loading the empty scene drops what the previous test left, and the log is cleared
        // afterwards so it holds only this test's entries.
        Engine.LoadScene("empty");
        Engine.log.Clear();
    }

    protected static void StartMain()
    {
        Engine.LoadScene("main");
        Program.Wait(0.1f);
    }

    protected static void StartGame()
    {
        StartMain();
        Tap("mainMenu", "LoadtoGame");
        Program.Wait(1.5f);
    }

    protected static void PlayToGameOver()
    {
        // Three wrong answers cost a heart, so fifteen use up all five; the wait covers the switch
        // to the game over screen.
        for (int i = 0; i < 15; i++) Tap("game", "pressWrong");
        Program.Wait(9);
    }

    protected static void Tap(string objectName, string method) { Assert.True(Program.Tap(objectName, method)); }

    protected static GameObject Find(string name) { return GameObject.Find(name); }

    protected static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

    protected static int Pref(string key) { return EncryptedPlayerPrefs.GetInt(key); }
}
