/*
 * Drives the game-over sequence. A static reset prepares shared flags and timers, and
 * GhostAppearAnimation, called every frame once the game is over, moves through timed phases kept
 * in static fields. First the ghost shows in one of two variants with a roar. Once the roar stops,
 * the glass and blood effects run. After 3 seconds of blood, the game-over scene replaces the game
 * scene. A lazily created instance hosts the coroutine, since static methods cannot start one
 * themselves.
 */
using UnityEngine;
using System.Collections;

public class GhostAnimation : MonoBehaviour
{
    private static GhostAnimation mInstance;

    /// <summary>
    /// Set once the roar has started, so the per-frame call plays it only once per reset;
    /// glassBreakingPlayed works the same way for the glass sound.
    /// </summary>
    public static bool ghostRaorPlayed;
    public static bool glassBreakingPlayed;
    public static bool isGhostAppear;
    /// <summary>
    /// Picks the ghost variant; it starts at 1, so the first reset yields 0.
    /// </summary>
    public static int ghostAppearIndex = 1;

    public static float bloodingTime;
    public static float ghostAppearTime;

    /// <summary>
    /// Returns a GhostAnimation already in the scene, or creates a host GameObject carrying one, so
    /// StartCoroutine has a MonoBehaviour to run on.
    /// </summary>
    private static GhostAnimation instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType(typeof(GhostAnimation)) as GhostAnimation;

                if (mInstance == null)
                {
                    mInstance = new GameObject("GhostAnimation").AddComponent<GhostAnimation>();
                }
            }
            return mInstance;
        }
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public static void AnimationReset()               // reset variables
    {
        ghostRaorPlayed = false;
        glassBreakingPlayed = false;
        isGhostAppear = false;

        bloodingTime = 0;
        ghostAppearTime = 0;

        // Alternates the variant between rounds: 1 becomes 2, which wraps to 0, and on the next
        // reset 0 becomes 1, which is kept.
        ghostAppearIndex++;           // alter animation
        if (ghostAppearIndex > 1)
        {
            ghostAppearIndex = 0;
        }

    }

    public static void GhostAppearAnimation(GameObject[] bloodSprite, UI2DSprite glassBreak, GameObject ghostAppear,
        Sprite secondGhostSprite, AudioSource ghostRoar, AudioSource glassBreakingSound, GameObject gameScene, GameObject gameOverScene)
    {
        if (CreateLife.getChallengeLife() <= 0)                                // ghost appear animation (1st one)
        {
            ghostAppearTime += Time.deltaTime;                                     // time since ghost appeared

            ghostAppear.GetComponent<UI2DSprite>().enabled = true;                 // except the element appear same animation
            if (ghostAppearIndex == 0)
            {
                ghostAppear.transform.localScale = new Vector3(1f, 1f, 1f);
                ghostAppear.GetComponent<UI2DSpriteAnimation>().enabled = true;    // animation 1 by playing spritesheet
            }
            else if (ghostAppearIndex == 1)
            {
                ghostAppear.GetComponent<UI2DSprite>().sprite2D = secondGhostSprite;  // animation 2 by scaling sprite
                ghostAppear.GetComponent<TweenScale>().enabled = true;
            }

            isGhostAppear = true;                                                  // indicate ghost appear

            if (!ghostRoar.isPlaying && !ghostRaorPlayed)                          // play ghost roaring sound
            {
                ghostRoar.Play();
                ghostRaorPlayed = true;
            }

            // The sprite is re-enabled above on every call, so after 0.8 seconds it is disabled
            // again in the same frame and stays hidden.
            if (ghostAppearTime > 0.8f)                                            // hide away ghost after 0.8 sec
            {
                ghostAppear.GetComponent<UI2DSprite>().enabled = false;
            }
        }

        // Begins only after the ghost has appeared and the roar has finished; from then on
        // bloodingTime grows each frame.
        if (!ghostRoar.isPlaying && isGhostAppear)                                 // after ghost appear animation, ghost bite bloody animation
        {
            glassBreak.enabled = true;

            if (!glassBreakingSound.isPlaying && !glassBreakingPlayed)             // play glass breaking sound(bite sound effect)
            {
                glassBreakingSound.Play();
                glassBreakingPlayed = true;
            }

            bloodingTime += Time.deltaTime;                                        // bloody animation with dripping effect
            bloodSprite[0].GetComponent<TweenPosition>().enabled = true;
            bloodSprite[1].GetComponent<TweenPosition>().enabled = true;
        }

        if (bloodingTime > 3f)                                                    // switching screen from game play scene to game over scene
        {
            instance.StartCoroutine(LoadingToGameOver(gameScene, gameOverScene));
        }
    }

    /// <summary>
    /// Waits half a second, then activates the game-over scene before deactivating the game scene.
    /// </summary>
    static IEnumerator LoadingToGameOver(GameObject gameScene, GameObject gameOverScene)
    {
        yield return new WaitForSeconds(0.5f);
        gameOverScene.SetActive(true);
        gameScene.SetActive(false);
    }

}
