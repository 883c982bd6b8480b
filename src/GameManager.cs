using UnityEngine;

/// <summary>
/// Drives one game session: timer, lives, scoring, question rotation and the game-over sequence;
/// all state is reset in OnEnable each time the game scene is shown.
/// </summary>
public class GameManager : MonoBehaviour {

    public GameObject[] lifeArr;
    public UISlider timerSlider;
    public UISprite backgroundSprite;
    public GameObject ghostSprite;
    public UIAtlas[] questionSetAtlas_Arr;
    public UIAtlas[] answerSetAtlas_Arr;
    public TextAsset locationTextFile;
	public Transform cameraObject;
    public Sprite[] heartBreakSpriteArr;
    public UI2DSprite glassBreak;
    public GameObject ghostAppear;
	public GameObject[] bloodSprite;
    public Sprite secondGhostSprite;
    public GameObject hintIcon;
    public GameObject hintLabel;
    public Animator nextQuestionAnimation;
    public LoadtoNextStage nextStage;
    public AudioSource ghostRoarSound;
    public AudioSource glassBreakingSound;
    public AudioSource hitSound;
    public AudioSource girlishGiggleSound;
    public AudioSource particleSound;
    public AudioSource backgroundSound;
    public AudioClip[] particleSoundClipArr;
    public AudioClip[] hitSoundClipArr;
    public GameObject mainMenuBgSound;
    public ParticleSystem particle_Found;

    private bool pauseTime;
    private bool isHit;
	private bool isPlayParticle;
    private bool isPlayGameOverParticle;
    private float animationNormalizeTime;
    private int ansWrongNum;
    private int ansCorrectNum;
    private static bool isAnswerCorrect;
	public static bool isHighScore;

    public GameObject gameScene;
    public GameObject gameOverScene;
    public UILabel debugLabel;

	public static int score;
    public static bool isGameOver = false;
    private float gameOverTime;
    private int coolDownCounter_Animation;
    private bool activeDebugMode;
	
	void OnEnable () {

        mainMenuBgSound.SetActive(false);

        // An infinite-life purchase tops the stored life count back to 5 before the session's
        // challenge life is read.
        int isInfinite = EncryptedPlayerPrefs.GetInt("LifeInfinite");
        if (isInfinite == 1)
        {
            EncryptedPlayerPrefs.SetInt("LifeNum", 5);
        }

        // Must run before the life icons are enabled below, which depend on getChallengeLife().
        CreateLife.initialChallengeLife();

        QuestionRanderer.readFromFile(locationTextFile);     // read from text file for question and answer number
		QuestionRanderer.randomFirstNum();                   // random number to select question and answer
		QuestionRanderer.RandomQuestion(backgroundSprite, ghostSprite.GetComponent<UISprite>(),questionSetAtlas_Arr,answerSetAtlas_Arr); // link with atlas texture
      
        ////////////////// animation variable ///////////////////
        GhostAnimation.AnimationReset();
        glassBreak.enabled = false;
        bloodSprite[0].GetComponent<TweenPosition>().enabled = false;
        bloodSprite[1].GetComponent<TweenPosition>().enabled = false;
        bloodSprite[0].GetComponent<TweenPosition>().ResetToBeginning();
        bloodSprite[1].GetComponent<TweenPosition>().ResetToBeginning();
        ghostAppear.GetComponent<UI2DSpriteAnimation>().enabled = false;
        ghostAppear.GetComponent<UI2DSpriteAnimation>().ResetToBeginning();
        ghostAppear.GetComponent<TweenScale>().enabled = false;
        ghostAppear.GetComponent<TweenScale>().ResetToBeginning();
        ////////////////////////////////////////////////////////

        for (int n = 0; n < lifeArr.Length; n++)                      // reset life icon      
        {
            // Index 0 is the unbroken heart; indices 1 to 3 show growing damage as wrong answers
            // add up.
            lifeArr[n].GetComponent<UI2DSprite>().sprite2D = heartBreakSpriteArr[0];      
        }

        pauseTime = false;                 //================= controll variable ============= 
		isHit = false;                     // is hit by ghost
		isHighScore = false;              

        score = 0;

        ShakeCamera.isShake = false;       // stop camera shaking
        CreateLife.setIsLifeDeducted(false);

        isPlayParticle = false;           
        isPlayGameOverParticle = false;
        animationNormalizeTime = 0;
        isAnswerCorrect = false;           // returning to question scene after finish animation
        isGameOver = false;                // indicate to stop reducing score
        
        for (int m = 0; m < lifeArr.Length; m++)      // reset life icon
        {
            // Icons are shown for the first getChallengeLife() slots only, so a life count of 3
            // enables indices 0 to 2.
            if (m <= CreateLife.getChallengeLife() - 1)
            {
                lifeArr[m].GetComponent<UI2DSprite>().enabled = true; 
            }
            else
            {
                lifeArr[m].GetComponent<UI2DSprite>().enabled = false;
            }
        }
        
        ansWrongNum = 0;
        ansCorrectNum = 0;
        gameOverTime = 0;
        coolDownCounter_Animation = 0;

	}

    public void clickDebugMode()
    {
        activeDebugMode = !activeDebugMode;
    }
	
	void Update () {

        // Refreshed every frame so a hint bought or used elsewhere shows up at once.
        hintLabel.GetComponent<UILabel>().text = EncryptedPlayerPrefs.GetInt("HintNum").ToString();

        CountDownTime_GetLife.UpdateCountDown(null);

		if (activeDebugMode)
		{
			debugLabel.text = ("QnA:"+QuestionRanderer.firstRandomNum + "_" + QuestionRanderer.currentAnswerNum);
		}
		else
		{
			debugLabel.text = ""; 
		}

        if (!pauseTime)
        {
            // While paused by a correct answer, a hint or game over, the countdown does not
            // advance.
            Timer.remainingTime -= Time.deltaTime;                                   // countdown timer
            timerSlider.value = Timer.remainingTime / Timer.totalTime;                             // timer bar display
        }

        ////////////////////////// Game Over scenario //////////////////////////////////
        if (CreateLife.getChallengeLife() <= 0)
        {
            // Guarded inside by isPlayGameOverParticle, so it fires once even though this block
            // runs every frame.
            PlayGameOverParticle();                  // the particle effect appear on screen to asure player

            GameManager.isGameOver = true;           // stop reducing points
            pauseTime = true;                        // freeze all movement
            gameOverTime += Time.deltaTime;          // count 4 second, then demonstrate animation

            // Checked every frame during game over; score no longer changes then, so it is stored
            // at most once per session.
            int highScore = EncryptedPlayerPrefs.GetInt("HighScore");
            if (score > highScore)
            {
                EncryptedPlayerPrefs.SetInt("HighScore", score);
                isHighScore = true;
            }

            // gameOverTime keeps growing, so the ghost animation is driven every frame after the 4
            // second mark until the scene switches.
            if (gameOverTime > 4f)                  // then, fade out the particle, stop camera shaking, and create demonstrated animation
            {
                particle_Found.Stop();
                CreateLife.setIsLifeDeducted(false);
                ShakeCamera.isShake = false;

                GhostAnimation.GhostAppearAnimation(bloodSprite, glassBreak, ghostAppear, secondGhostSprite,
                    ghostRoarSound, glassBreakingSound, gameScene, gameOverScene);
            }
        }

        // Clamps any overshoot, so the slider value stays at or below 1.
        if (Timer.remainingTime > Timer.totalTime)               // if over total time, reset timer
        {
            Timer.remainingTime = Timer.totalTime;
        }
        // Time-out costs a whole life and starts a fresh full countdown; the icon is set to the
        // fully broken heart (index 3) before the life is removed.
        if (Timer.remainingTime < 0)                             // if no time left, reset timer and reduce point
        {
            Timer.remainingTime = Timer.totalTime;
            if (CreateLife.getChallengeLife() >= 1)
			{
				lifeArr[CreateLife.getChallengeLife() - 1].GetComponent<UI2DSprite>().sprite2D = heartBreakSpriteArr[3];
			}

            isHit = true;
            CreateLife.lifeReduce(lifeArr);                      // reduce point
        }

        if (isHit) playHitSound();                               // play the specific sound clip

		// The next question is only loaded once the correct-answer particle has finished; the
		// timer stays paused until the next-question transition below has ended too.
		if (!particle_Found.IsAlive() && isPlayParticle)			// if correct answer pressed, change question and answer for new round
		{
            QuestionRanderer.RandomQuestion(backgroundSprite, ghostSprite.GetComponent<UISprite>(), questionSetAtlas_Arr, answerSetAtlas_Arr);
			hintIcon.SetActive(false);
			pauseTime = true;								// keep timer paused during the transition
			changeQuestionAnimation();						// play sound for question change
			Timer.remainingTime = Timer.totalTime;			// reset timer
			isPlayParticle = false;
		}

        if (isAnswerCorrect)                                 // switching from none-question scene to question scene
        {
            animationNormalizeTime = nextQuestionAnimation.GetCurrentAnimatorStateInfo(0).normalizedTime;
            coolDownCounter_Animation++;
            // The frame counter makes the check wait at least 3 frames, so a normalizedTime
            // carried over from the previous run of the state cannot end the transition too early.
            if (animationNormalizeTime > 1f && coolDownCounter_Animation > 2)
            {
                isAnswerCorrect = false;
                pauseTime = false;
                nextQuestionAnimation.enabled = false;
                animationNormalizeTime = 0;
                coolDownCounter_Animation = 0;
            }
        }

        ShakeCamera.Shaking(cameraObject);                   // camera shake
	}

    public void playHitSound()                               // play the specific sound clip
    {
        // Random.Range with ints excludes the upper bound, so indices 0 to 3 are picked;
        // hitSoundClipArr needs at least 4 clips.
        hitSound.clip = hitSoundClipArr[Random.Range(0, 4)]; 
        hitSound.Play();
        isHit = false;
    }
	
	public void pressCorrect ()										// when correct button is pressed
	{
        // Ignored while paused, so a second tap during the particle or transition cannot score
        // twice.
        if (!isGameOver && !pauseTime)
        {
            // A correct answer clears the wrong-answer streak, so the heart icon returns to index
            // 0.
            ansWrongNum = 0;
            pauseTime = true;                                        // pause counting down

            ansCorrectNum++;
            if (ansCorrectNum >= 3)
            {
                girlishGiggleSound.Play();                           // girlish giggling play when 3 correct answers are consecutively pressed
                ansCorrectNum = 0;
            }

            CreateLife.lifeFullDisplay(lifeArr);
            // Assumes at least one life; game over pauses input before life can reach 0 here.
            lifeArr[CreateLife.getChallengeLife() - 1].GetComponent<UI2DSprite>().sprite2D = 
					 heartBreakSpriteArr[ansWrongNum];

            score++;

            particle_Found.Play();                                   // play particle effect when correct answer is pressed              
            particleSound.clip = particleSoundClipArr[0];
            particleSound.Play();

            // Steps through questions 1 to 31, then moves to the next answer set, cycling 1 to 3;
            // for example question 31 of set 3 wraps to question 1 of set 1.
            QuestionRanderer.firstRandomNum++;
            if (QuestionRanderer.firstRandomNum > 31)
            {
                QuestionRanderer.firstRandomNum = 1;
                QuestionRanderer.currentAnswerNum++;
                if (QuestionRanderer.currentAnswerNum > 3)
                {
                    QuestionRanderer.currentAnswerNum = 1;
                }
            }

            isPlayParticle = true;

        }
	}

    protected void changeQuestionAnimation()                         // switching from none-question scene to question scene animation
    {
        // Expects at least two AudioSource components on the background sound object.
        AudioSource[] backgroundSoundArr = backgroundSound.GetComponents<AudioSource>();
        backgroundSoundArr[0].Play();                                     // play background low sound to switch to question scene
        backgroundSoundArr[1].Play();                                     // play background hi-pitch sound to switch to question scene
        nextQuestionAnimation.speed = 0.5f;
        nextQuestionAnimation.Play("NextQuestionAnimation", -1, 0);
        nextQuestionAnimation.enabled = true;
        // Makes Update watch the animation until it finishes playing.
        isAnswerCorrect = true;
    }
	
	/// <summary>
	/// Unlike pressCorrect this is not blocked by pauseTime, so wrong taps still count during a
	/// hint or transition.
	/// </summary>
	public void pressWrong ()
	{
        if (!isGameOver)
        {
            ansWrongNum++;
            ansCorrectNum = 0;                                           // giggling needs 3 correct answers in a row

            // Three wrong answers in a row cost one life; the count then restarts so the next icon
            // starts undamaged.
            if (ansWrongNum >= 3)
            {
                if (CreateLife.getChallengeLife() >= 1)
                {
                    lifeArr[CreateLife.getChallengeLife() - 1].GetComponent<UI2DSprite>().sprite2D = heartBreakSpriteArr[3];
                }

                isHit = true;
                CreateLife.lifeReduce(lifeArr);
                ansWrongNum = 0;
                Timer.remainingTime = Timer.totalTime;           // reset timer
            }

            CreateLife.lifeFullDisplay(lifeArr);
            if (CreateLife.getChallengeLife() >= 1)
            {
                // Shows damage by the current wrong count: 0, 1 or 2 wrong taps pick sprites 0 to
                // 2.
                lifeArr[CreateLife.getChallengeLife() - 1].GetComponent<UI2DSprite>().sprite2D = heartBreakSpriteArr[ansWrongNum];
            }
        }
	}

    private void PlayGameOverParticle()                                             // game over particle appear on left and right side of screen
    {
        if (!isPlayGameOverParticle)                                    
        {
            AudioSource[] backgroundSoundArr = backgroundSound.GetComponents<AudioSource>();
            backgroundSoundArr[0].Stop();                                           // turn off low pitch background sound
            backgroundSoundArr[1].Stop();                                           // turn off hi pitch background sound
            particle_Found.Play();                                                  // create game over particle effect
            particleSound.clip = particleSoundClipArr[1];                           // play particle sound
            particleSound.Play();
            isPlayGameOverParticle = true;                                          // switch back to normal, indicate that the effect is played, no need to play anymore
        }
    }

    /// <summary>
    /// Spends one stored hint; the timer stays paused until Resume_n_Disable is called.
    /// </summary>
    public void PressHint()
    {
        if (!isGameOver && EncryptedPlayerPrefs.GetInt("HintNum") > 0)
        {
            EncryptedPlayerPrefs.SetInt("HintNum", EncryptedPlayerPrefs.GetInt("HintNum") - 1);

            pauseTime = true;
            AudioSource[] backgroundSoundArr = backgroundSound.GetComponents<AudioSource>();
            backgroundSoundArr[0].Stop();                               
            backgroundSoundArr[1].Stop();                               
            hintIcon.SetActive(true);
            hintIcon.GetComponent<TweenScale>().ResetToBeginning();
            hintIcon.GetComponent<TweenScale>().PlayForward();
        }
    }

    public void Resume_n_Disable()
    {
        hintIcon.SetActive(false);
        pauseTime = false;
    }
}
