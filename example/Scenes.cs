// The game's two scenes, built in code as the Unity editor would hold them: each screen and bar a
// named object holding its script, with every field that the scripts read wired. Objects are built
// under an inactive root, wired, then the root is activated, so that OnEnable finds its fields.
// Art is missing: sprites, clips and atlases are blank placeholders with the names, sizes and
// lengths that the scripts and their timing need.
using System;
using System.IO;
using System.Linq;
using UnityEngine;

public static class Scenes
{
    public static GameObject[] hearts;   // the game's life icons, which the example shows

    static GameObject root;

    public static void Register()
    {
        // The keys are the names that Engine.LoadScene takes: the console example starts with
        // "loading", and "main" is the scene that holds the menu and the game.
        Engine.scenes["loading"] = BuildLoading;
        Engine.scenes["main"] = BuildMain;
    }

    /// <summary>
    /// Every new object hangs under the current scene's root when no parent is given. Objects built
    /// with active false stay hidden even after the root is activated.
    /// </summary>
    static GameObject Child(GameObject parent, string name, bool active = true)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = (parent ?? root).transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(GameObject parent, string name) where T : Component, new() { return Child(parent, name).AddComponent<T>(); }

    /// <summary>
    /// The tween starts disabled, so it does nothing until a script calls PlayForward. Its from and
    /// to are set here and not by the script, so a later ResetToBeginning snaps back to these
    /// values.
    /// </summary>
    static T Tween<T>(GameObject go, Vector3 from, Vector3 to, float duration) where T : UITweener, new()
    {
        T tween = go.AddComponent<T>();
        tween.duration = duration;
        tween.enabled = false;
        if (tween is TweenScale) { (tween as TweenScale).from = from; (tween as TweenScale).to = to; }
        else { (tween as TweenPosition).from = from; (tween as TweenPosition).to = to; }
        return tween;
    }

    /// <summary>
    /// Each call adds one more AudioSource to the object. The clip carries only a name and a length
    /// in seconds, and that length is what timing on its end depends on.
    /// </summary>
    static AudioSource Sound(GameObject go, string clip, float length)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip { name = clip, length = length };
        return source;
    }

    /// <summary>
    /// Builds one sprite per question and answer suffix, each 120 by 160. For example, Atlas(22,
    /// 31, "_1", "_2", "_3") holds Q22_1, Q22_2, Q22_3 and so on up to Q31_3, which makes 30
    /// sprites.
    /// </summary>
    static UIAtlas Atlas(int first, int last, params string[] answers)
    {
        UIAtlas atlas = new UIAtlas();
        for (int q = first; q <= last; q++)
            foreach (string answer in answers) atlas.spriteList.Add(new UISpriteData { name = "Q" + q + answer, width = 120, height = 160 });
        return atlas;
    }

    static void BuildLoading()
    {
        root = new GameObject("UI Root");
        root.SetActive(false);
        GameObject label = Child(root, "loadLabel");
        label.AddComponent<UILabel>();
        // This tween is added directly, not through Tween, so it keeps its default enabled state.
        // Its to keeps the default of 1, so the label fades from 0.3 to 1.
        label.AddComponent<TweenAlpha>().from = 0.3f;
        Child(root, "loading").AddComponent<LoadingSceneManager>().loadLabel = label;
        root.SetActive(true);
    }

    static void BuildMain()
    {
        root = new GameObject("UI Root");
        root.SetActive(false);
        // y 3000 is the hidden spot: Program's OffScreen treats any object at or above it, or with
        // a parent there, as not shown.
        Vector3 hidden = new Vector3(0, 3000, 0), zero = new Vector3(0, 0, 0), one = Vector3.one;

        GameObject camera = Child(root, "camera");
        GameObject menuMusic = Child(root, "menuMusic");
        Sound(menuMusic, "menuMusic", 60);
        GameObject exitBar = Child(root, "exitBar");
        exitBar.transform.localPosition = hidden;
        Add<UILabel>(exitBar, "exitQuestion").text = "Leave the ghosts?";

        GameObject addLifeBar = Child(root, "addLifeBar");
        addLifeBar.transform.localPosition = hidden;
        InAppPurchaseManager shop = addLifeBar.AddComponent<InAppPurchaseManager>();
        // Ads_Handler sits on the same object as the shop, so a tap on addLifeBar with
        // ShowRewardedVideo reaches it through SendMessage.
        addLifeBar.AddComponent<Ads_Handler>();
        shop.purchasedLabel = Child(addLifeBar, "infiniteLifeOwned");
        shop.purchasedLabel.AddComponent<UILabel>().text = "∞ owned";
        shop.lifeNum = Add<UILabel>(addLifeBar, "shopLifeNum");
        shop.hintNum = Add<UILabel>(addLifeBar, "shopHintNum");

        GameObject thankYou = Child(root, "thankYou");
        ThankYouMessageHandler thanks = thankYou.AddComponent<ThankYouMessageHandler>();
        // The bar starts inactive, so GameObject.Find does not see it and the example's screen
        // list leaves it out until a script activates it.
        thanks.thankYouMessageBar = Child(thankYou, "thankYouBar", false);
        thanks.thanksMessage = Add<UILabel>(thanks.thankYouMessageBar, "thanksMessage");
        thanks.heartSprite = Child(thankYou, "thankYouHeart", false);
        thanks.hintSprite = Child(thankYou, "thankYouHint", false);
        // The heart and the hint icon get the same three tweens. The first scales 0 to 1 in 0.3 s.
        // The second shrinks 1 to 0.3 in 0.5 s. The third moves to (-200, 350) in 0.5 s, and when
        // that move finishes it calls UpdateLife_HintNum.
        foreach (GameObject flying in new[] { thanks.heartSprite, thanks.hintSprite })
        {
            Tween<TweenScale>(flying, zero, one, 0.3f);
            Tween<TweenScale>(flying, one, new Vector3(0.3f, 0.3f, 1), 0.5f);
            Tween<TweenPosition>(flying, zero, new Vector3(-200, 350, 0), 0.5f).onFinished = thanks.UpdateLife_HintNum;
        }

        // Only mainMenu starts active among the four screens, so the scene opens on the menu.
        // credits, game and gameOver wait inactive.
        GameObject mainMenu = Child(root, "mainMenu");
        GameObject credits = Child(root, "credits", false);
        Add<UILabel>(credits, "creditsText").text = "Made by the ghost team";
        GameObject game = Child(root, "game", false);
        GameObject gameOver = Child(root, "gameOver", false);

        MainMenuManager menu = mainMenu.AddComponent<MainMenuManager>();
        GoogleAnalyticsEvent analytics = mainMenu.AddComponent<GoogleAnalyticsEvent>();
        analytics.category = "MainMenu";
        analytics.action = "ButtonRelease";
        analytics.label = "mainMenu";
        // This one LoadtoNextStage is also handed to GameManager below, so the menu and the game
        // share it.
        LoadtoNextStage nextStage = mainMenu.AddComponent<LoadtoNextStage>();
        menu.lifeNum = Add<UILabel>(mainMenu, "lifeNum");
        menu.highScoreLabel = Add<UILabel>(mainMenu, "highScore");
        menu.countdownLabel = Add<UILabel>(mainMenu, "countdown");
        menu.noLifeNoticeLabel = Add<UILabel>(mainMenu, "noLifeNotice");
        // loadingLabel and lblHowTo are fields of GameObject type, so the label is added to the
        // child rather than returned by Add.
        menu.loadingLabel = Child(mainMenu, "loadingLabel");
        menu.loadingLabel.AddComponent<UILabel>();
        menu.startGameSound = Sound(mainMenu, "startGame", 1);
        menu.versionLabel = Add<UILabel>(mainMenu, "version");
        menu.versionLabel.text = "v1.0";
        menu.lblHowTo = Child(mainMenu, "howTo");
        menu.lblHowTo.AddComponent<UILabel>().text = "Find the ghost before time runs out!";
        Tween<TweenScale>(menu.lblHowTo, new Vector3(0.5f, 0.5f, 1), one, 0.5f);
        menu.hintNumLbl = Add<UILabel>(mainMenu, "hintNum");
        // The debug label sits under a panel that starts inactive.
        menu.debugLabel = Add<UILabel>(Child(mainMenu, "debugPanel", false), "menuDebug");
        menu.gameScene = game;
        menu.creditsScene = credits;
        menu.mainMenuScene = mainMenu;
        menu.exitBar = exitBar;
        menu.addLifeBar = addLifeBar;
        menu.backgroundSound = menuMusic;

        GameManager manager = game.AddComponent<GameManager>();
        // Five hearts, named heart1 to heart5, match CreateLife.maxChallengeLife. lifeFullDisplay
        // enables the first challengeLife of them, and the same array feeds the example's hearts
        // line.
        hearts = manager.lifeArr = Enumerable.Range(1, 5).Select(i => Add<UI2DSprite>(game, "heart" + i).gameObject).ToArray();
        manager.heartBreakSpriteArr = Enumerable.Range(0, 4).Select(i => new Sprite { name = "heartBreak" + i }).ToArray();
        manager.timerSlider = Add<UISlider>(game, "timer");
        manager.backgroundSprite = Add<UISprite>(game, "question");
        manager.ghostSprite = Add<UISprite>(game, "ghost").gameObject;
        // The two question atlases hold Q1 to Q21 and Q22 to Q31, 31 questions in all. Each answer
        // atlas holds three variants of each of its questions.
        manager.questionSetAtlas_Arr = new[] { Atlas(1, 21, ""), Atlas(22, 31, "") };
        manager.answerSetAtlas_Arr = new[] { Atlas(1, 21, "_1", "_2", "_3"), Atlas(22, 31, "_1", "_2", "_3") };
        // The answer locations come from answerLocation.txt next to the built program.
        // File.ReadAllText throws if that file is not there, so building the main scene fails.
        manager.locationTextFile = new TextAsset(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "answerLocation.txt")));
        // The same camera object is later given the Camera that Post_Facebook uses, and the
        // example prints its position during a game.
        manager.cameraObject = camera.transform;
        manager.glassBreak = Add<UI2DSprite>(game, "glassBreak");
        manager.ghostAppear = Child(game, "ghostAppear");
        manager.ghostAppear.AddComponent<UI2DSprite>();
        manager.ghostAppear.AddComponent<UI2DSpriteAnimation>();
        // The ghost reveal grows from 0.2 to 2 over 0.8 s.
        Tween<TweenScale>(manager.ghostAppear, new Vector3(0.2f, 0.2f, 1), new Vector3(2, 2, 1), 0.8f);
        manager.bloodSprite = new[] { Child(game, "bloodLeft"), Child(game, "bloodRight") };
        // Each blood streak slides down from y 400 to 0 over 3 s.
        foreach (GameObject blood in manager.bloodSprite) Tween<TweenPosition>(blood, new Vector3(0, 400, 0), zero, 3);
        manager.secondGhostSprite = new Sprite { name = "secondGhost" };
        manager.hintIcon = Child(game, "hintIcon", false);
        manager.hintIcon.AddComponent<UILabel>().text = "HINT: the ghost glows";
        Tween<TweenScale>(manager.hintIcon, zero, one, 0.3f);
        manager.hintLabel = Child(game, "hintLabel");
        manager.hintLabel.AddComponent<UILabel>();
        manager.nextQuestionAnimation = Add<Animator>(game, "nextQuestion");
        manager.nextStage = nextStage;
        GameObject sounds = Child(game, "sounds");
        manager.ghostRoarSound = Sound(sounds, "ghostRoar", 1);
        manager.glassBreakingSound = Sound(sounds, "glassBreaking", 1);
        // hitSound and particleSound get no clip of their own. The arrays below hold clips named
        // found, gameOverBurst and hit1 to hit4.
        manager.hitSound = sounds.AddComponent<AudioSource>();
        manager.girlishGiggleSound = Sound(sounds, "giggle", 1.5f);
        manager.particleSound = sounds.AddComponent<AudioSource>();
        // questionSounds holds two sources: the first, lowSwitch, becomes backgroundSound, and the
        // second, highSwitch, is added to the same object with no field pointing at it.
        manager.backgroundSound = Sound(Child(game, "questionSounds"), "lowSwitch", 1);
        Sound(manager.backgroundSound.gameObject, "highSwitch", 1);
        manager.particleSoundClipArr = new[] { new AudioClip { name = "found", length = 1 }, new AudioClip { name = "gameOverBurst", length = 2 } };
        manager.hitSoundClipArr = Enumerable.Range(1, 4).Select(i => new AudioClip { name = "hit" + i, length = 0.5f }).ToArray();
        // The game holds the menu music's object, not its AudioSource.
        manager.mainMenuBgSound = menuMusic;
        manager.particle_Found = game.AddComponent<ParticleSystem>();
        manager.gameScene = game;
        manager.gameOverScene = gameOver;
        manager.debugLabel = Add<UILabel>(game, "gameDebug");

        GameOverManager over = gameOver.AddComponent<GameOverManager>();
        over.scoreLabel = Add<UILabel>(gameOver, "score");
        over.highScoreIcon = Child(gameOver, "newHighScore");
        over.highScoreIcon.AddComponent<UILabel>().text = "NEW HIGH SCORE";
        over.BloodHand = new[] { Add<UISprite>(gameOver, "bloodHandLeft").gameObject, Add<UISprite>(gameOver, "bloodHandRight").gameObject };
        over.noLifeNoticeLabel = Add<UILabel>(gameOver, "overNoLifeNotice");
        over.loadingLabel = Child(gameOver, "overLoadingLabel");
        over.loadingLabel.AddComponent<UILabel>();
        over.lifeNum = Add<UILabel>(gameOver, "overLifeNum");
        over.addLifeBar = addLifeBar;
        over.lifeIcon = Child(gameOver, "lifeIcon");
        // The life icon tween shrinks from 1.5 to 1 over 0.5 s and starts disabled like the
        // others.
        Tween<TweenScale>(over.lifeIcon, new Vector3(1.5f, 1.5f, 1), one, 0.5f);
        over.gameScene = game;
        over.gameOverScene = gameOver;
        over.mainMenuScene = mainMenu;
        Post_Facebook share = gameOver.AddComponent<Post_Facebook>();
        // This Camera is added to the object GameManager already holds as cameraObject, and it is
        // the only Camera in the scene.
        share.uiCamera = camera.AddComponent<Camera>();
        share.bodyText = "Can you spot them faster?";

        // Activation comes last so that each script's OnEnable, and anything it starts, finds
        // every field above already wired.
        root.SetActive(true);
    }
}
