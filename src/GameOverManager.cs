using UnityEngine;
using System.Collections;

/// <summary>
/// Game over screen: shows the score, offers a retry costing a life and plays a video ad after a
/// short delay.
/// </summary>
public class GameOverManager : MonoBehaviour 
{
	public UILabel scoreLabel;
	public GameObject highScoreIcon;
    public GameObject[] BloodHand;
	public UILabel noLifeNoticeLabel;
	public GameObject loadingLabel;
	public UILabel lifeNum;
    public GameObject addLifeBar;
    public GameObject lifeIcon;
    public static string currentOpenedBar = "null";

    public GameObject gameScene;
    public GameObject gameOverScene;
    public GameObject mainMenuScene;

    private bool playButtonPressed;
    
	void OnEnable () 
	{
        // Tracks which overlay is open so the Escape key closes it before leaving the screen.
        currentOpenedBar = "null";

        Ads_Handler.isFinishPlayingAds = false;

		playButtonPressed = false;

		scoreLabel.text = GameManager.score.ToString();

		highScoreIcon.SetActive(GameManager.isHighScore);

		CreateLife.writeRemainLife(lifeNum);

		loadingLabel.SetActive(false);

        StartCoroutine(animAds());   // wait 1.5 second then show ads
	}

    private IEnumerator animAds()
    {
        yield return new WaitForSeconds(1.5f);
        if (UnityEngine.Advertisements.Advertisement.IsReady("video"))
        {
            UnityEngine.Advertisements.Advertisement.Show("video"); 
        }
    }

    /// <summary>
    /// Clearing these makes the life countdown take a new starting time when the app resumes
    /// instead of counting time while paused from stale values.
    /// </summary>
    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            CountDownTime_GetLife.isGetInitialTime = false;   // if pause, reset variable and let the next resume start over again
            CountDownTime_GetLife.currentStampTime = 0;
            CountDownTime_GetLife.initialCountdownTime = 0;
            CountDownTime_GetLife.currentDeltaTime = 0;
        }
        
    }
	
	void Update () 
	{
        if (Input.GetKeyDown(KeyCode.Escape))                                       
        {
            if (currentOpenedBar == "null")
            {
                LoadtoMainMenu();
            }
            else if (currentOpenedBar == "AddLifeBar")
            {
                CloseAddLifeBar();
            }

        }

        CountDownTime_GetLife.UpdateCountDown(null);

		// The flag is cleared after handling so the "Added 1 Life" notice shows once per finished
		// ad.
		if (Ads_Handler.isFinishPlayingAds)                 // if ads play finished, add life, change label
		{
			// Moving the bar to y 3000 places it off screen, which is how it is hidden.
			TransformationControl.changePosition(addLifeBar, 0.5f, new Vector3(0f, 3000f, 0f));
            loadingLabel.GetComponent<UILabel>().text = "Added 1 Life";      
			loadingLabel.SetActive(true);

            lifeIcon.GetComponent<TweenScale>().ResetToBeginning();           // show a vibra scaling effect on life icon bar displayed on game over scene
            lifeIcon.GetComponent<TweenScale>().enabled = true;

            Ads_Handler.isFinishPlayingAds = false;
		}

		CreateLife.writeRemainLife(lifeNum);               // get latest life information

        foreach (GameObject blood in BloodHand)            // appear a blood hand for few seconds
        {
            TransformationControl.changeAlpha(blood, 5f, 0.2f);
        }



	}

    public void OpenAddLifeBar()
    {
        TransformationControl.changePosition(addLifeBar, 0.5f, new Vector3(0f, 0f, 0f));
        currentOpenedBar = "AddLifeBar";

        InAppPurchaseManager.isUpdateLifeNum = true;
    }

    public void CloseAddLifeBar()
    {
        TransformationControl.changePosition(addLifeBar, 0.5f, new Vector3(0f, 3000f, 0f));
        currentOpenedBar = "null";
    }

    public void LoadtoGame()                              // load to game scene, if pass, create delay and make a signal
	{
        int isInfinite = EncryptedPlayerPrefs.GetInt("LifeInfinite");
        if (isInfinite == 1)
        {
            EncryptedPlayerPrefs.SetInt("LifeNum", 5);
        }


		// playButtonPressed keeps repeated taps during the 1 second delay from starting more
		// loads.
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
            loadingLabel.GetComponent<UILabel>().text = "Not Enough Life";       
			loadingLabel.SetActive(true);
            OpenAddLifeBar();
		}
	}

    IEnumerator LoadingToGameScene()                        // create delay then load
    {
        loadingLabel.GetComponent<UILabel>().text = "Loading ...";
        loadingLabel.SetActive(true);
        yield return new WaitForSeconds(1f);
        gameScene.SetActive(true);
        gameOverScene.SetActive(false);
    }

    public void LoadtoMainMenu()
    {
        mainMenuScene.SetActive(true);
        gameOverScene.SetActive(false);
    }
	
}
