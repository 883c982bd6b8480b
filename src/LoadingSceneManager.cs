/*
 * Loads the "main" scene asynchronously with activation held back, animates a dotted loading
 * label, and releases activation through a repeating check every 0.3 seconds.
 */
using UnityEngine;
using System.Collections;

public class LoadingSceneManager : MonoBehaviour 
{
    public GameObject loadLabel;

    private int dotCounter;
    private AsyncOperation async;

	void Start ()
    {
        loadLabel.GetComponent<UILabel>().text = "Loading .";
        // Load runs up to its first yield here, so async is assigned before checkAsync first runs.
        StartCoroutine(Load());
        InvokeRepeating("checkAsync", 0, 0.3f);
	}
	
	void Update () 
    {
	}

    void checkAsync()
    {
        StartCoroutine(loadToMain());
    }

    IEnumerator loadToMain()
    {
        if (!async.isDone)                                                     // load asynchronous scene, update the "." label
        {
            loadLabel.GetComponent<TweenAlpha>().PlayForward();
            // The label cycles: "Loading ." gains " ." twice, and the third append resets it to
            // "Loading ." with the counter back at 0.
            loadLabel.GetComponent<UILabel>().text += " .";
            dotCounter++;
            if (dotCounter > 2)
            {
                loadLabel.GetComponent<UILabel>().text = "Loading .";            
                dotCounter = 0;
            }
            yield return new WaitForSeconds(0.5f);
        }

        // Reached after the half-second wait, or at once if loading is done; allowing activation
        // lets the switch complete when loading finishes.
        ActivateScene();
    }

    IEnumerator Load()
    {
        async = Application.LoadLevelAsync("main");
        async.allowSceneActivation = false;
        // While activation is held back, progress stops at 0.9, so this loop waits until the scene
        // is loaded but not yet shown.
        while (async.progress < 0.9f)
        {
            yield return null;
        }
        yield return async;
    }

    void ActivateScene()
    {
        async.allowSceneActivation = true;
    }   
}
