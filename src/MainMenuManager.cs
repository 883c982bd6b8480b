/*
 * Runs the main menu. On each enable it seeds first-run preferences and resets labels, and every
 * frame it refreshes the life count and the life countdown in countdownLabel. The Escape key and
 * the buttons open and close the exit and add-life bars, tracked in the static currentOpenedBar
 * string. Starting a game checks stored lives, with infinite lives forcing a count of 5. After a
 * short delay it activates the game scene and deactivates this one.
 */
using UnityEngine;
using System.Collections;

public class MainMenuManager : MonoBehaviour 
{
	public UILabel lifeNum;
	public UILabel highScoreLabel;
	public UILabel countdownLabel;
	public UILabel noLifeNoticeLabel;
	public GameObject loadingLabel;
    public AudioSource startGameSound;
    public UILabel versionLabel;
    public GameObject lblHowTo;

	public UILabel hintNumLbl;


    public GameObject gameScene;
    public GameObject creditsScene;
    public GameObject mainMenuScene;
    public GameObject exitBar;
    public GameObject addLifeBar;
    public GameObject backgroundSound;
    /// <summary>
    /// Holds the text "null", "ExitBar" or "AddLifeBar", not a null reference; Escape handling
    /// compares against these exact strings.
    /// </summary>
    public static string currentOpenedBar = "null";

    public UILabel debugLabel;

    /// <summary>
    /// Stops repeated taps from starting a second load coroutine; it is cleared only when the menu
    /// is enabled again.
    /// </summary>
    private bool playButtonPressed;

    void OnEnable()
    {
        currentOpenedBar = "null";

        loadingLabel.GetComponent<UILabel>().text = "Loading...";

        // Seeding happens only when the FirstTime key is absent, so later visits keep earned lives
        // and the high score.
        if (!EncryptedPlayerPrefs.HasKey("FirstTime"))
	    {
		    EncryptedPlayerPrefs.SetInt("LifeNum", 10);
		    EncryptedPlayerPrefs.SetInt("HighScore", 0);
		    EncryptedPlayerPrefs.SetInt("FirstTime", 1);    // flag that identify first time loading, different with reset score
            EncryptedPlayerPrefs.SetInt("EarnLife", 0);     // count how many times having started a new round of game
	    }

        // Checked apart from the first-run block, so saved data that has FirstTime but no HintNum
        // still gets 5 hints.
        if (!EncryptedPlayerPrefs.HasKey("HintNum"))
        {
            EncryptedPlayerPrefs.SetInt("HintNum", 5);
        }

        playButtonPressed = false;

		highScoreLabel.text = EncryptedPlayerPrefs.GetInt("HighScore").ToString() + " GHOSTS";

		CreateLife.writeRemainLife(lifeNum);

		countdownLabel.text = "Collecting Soul from Internet ...";   // start from this label essentially
		loadingLabel.SetActive(false);
        lblHowTo.GetComponent<TweenScale>().ResetToBeginning();
        lblHowTo.SetActive(false);


        hintNumLbl.text = EncryptedPlayerPrefs.GetInt("HintNum").ToString();

        noLifeNoticeLabel.text = "";

        backgroundSound.SetActive(true);
    }

    /// <summary>
    /// Clears the countdown state on pause, so the countdown starts over on resume.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            CountDownTime_GetLife.isGetInitialTime = false;
            CountDownTime_GetLife.currentStampTime = 0;
            CountDownTime_GetLife.initialCountdownTime = 0;
            CountDownTime_GetLife.currentDeltaTime = 0;
        }

    }
	
	void Update () 
	{
        /////////////////////// for debuging ///////////////////
        debugLabel.text = "\ninitialTime=" + CountDownTime_GetLife.initialCountdownTime.ToString() +
                            "\ncurrentDeltaTime=" + CountDownTime_GetLife.currentDeltaTime.ToString() +
                            "\ncurrentTimeStamp=" + CountDownTime_GetLife.currentStampTime.ToString() +
                            "\ntime distance=" + CountDownTime_GetLife.timeDistance.ToString() +
                            "\nPref countdown(start)=" + EncryptedPlayerPrefs.GetInt("CountdownTime").ToString() +
                            "\ntime left=" + CountDownTime_GetLife.timeLeft.ToString() +
                            "\nunableReadCounter=" + CountDownTime_GetLife.unableReadOnlineTimeCounter.ToString();

		// Escape opens the exit bar when nothing is open; otherwise it closes whichever bar is
		// open.
		if (Input.GetKeyDown(KeyCode.Escape))                                       // trigger back to home key
		{
			if (currentOpenedBar == "null")
			{
				OpenExitBar();
			}
			else if (currentOpenedBar == "ExitBar")
			{
				CloseExitBar();
			}
            else if (currentOpenedBar == "AddLifeBar")
            {
                CloseAddLifeBar();
            }

		}

		CreateLife.writeRemainLife(lifeNum);
		// The game screens pass null here, but the menu passes its label so the countdown text
		// shows.
		CountDownTime_GetLife.UpdateCountDown(countdownLabel);

		// Clears the notice as soon as the stored life count rises above zero.
		if (EncryptedPlayerPrefs.GetInt("LifeNum") > 0)
		{
			noLifeNoticeLabel.text = "";
		}
	}

	public void LoadtoCredits ()
	{
		creditsScene.SetActive(true);
		mainMenuScene.SetActive(false);
	}

	public void LoadtoGame ()
	{
        // With infinite lives, the count is forced to 5 before the check, so the game can always
        // start.
        int isInfinite = EncryptedPlayerPrefs.GetInt("LifeInfinite");
        if (isInfinite == 1)
        {
            EncryptedPlayerPrefs.SetInt("LifeNum", 5);
        }


        if (EncryptedPlayerPrefs.GetInt("LifeNum") > 0 || isInfinite == 1)
        {
            if (!playButtonPressed)
            {
                playButtonPressed = true;
                StartCoroutine(LoadingToGameScene());
            }
        }
        else	// if not enough life, do not progress, give notice with enough life and allow user to buy life
        {
            noLifeNoticeLabel.text = "Not Enough Life";       
        }
	}

    /// <summary>
    /// The 1.5-second wait lets the start sound and the how-to tween play before the scene objects
    /// switch.
    /// </summary>
    IEnumerator LoadingToGameScene()
    {
        loadingLabel.SetActive(true);
        startGameSound.Play();
        lblHowTo.SetActive(true);
        lblHowTo.GetComponent<TweenScale>().enabled = true;
        yield return new WaitForSeconds(1.5f);
        gameScene.SetActive(true);
        mainMenuScene.SetActive(false);
    }

	public void OpenExitBar()
	{
		// The exit bar rests at y 110 when open and is parked at y 3000 when closed; the add-life
		// bar opens at the origin.
		TransformationControl.changePosition(exitBar, 0.5f, new Vector3(0f, 110f, 0f));
		currentOpenedBar = "ExitBar";
	}

	public void CloseExitBar ()
	{
		TransformationControl.changePosition(exitBar, 0.5f, new Vector3(0f, 3000f, 0f));
		currentOpenedBar = "null";
	}

    public void OpenAddLifeBar()
    {
        TransformationControl.changePosition(addLifeBar, 0.5f, new Vector3(0f, 0f, 0f));
        currentOpenedBar = "AddLifeBar";

        // Asks InAppPurchaseManager to refresh its life and hint labels on its next Update.
        InAppPurchaseManager.isUpdateLifeNum = true;
    }

    public void CloseAddLifeBar()
    {
        TransformationControl.changePosition(addLifeBar, 0.5f, new Vector3(0f, 3000f, 0f));
        currentOpenedBar = "null";
    }

	public void ExitGame ()
	{
		Application.Quit();
	}
}
