using UnityEngine;

public class LoadtoNextStage : MonoBehaviour 
{

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {

    }

    public void RateUs()
    {
        // Opens the game's store page so players can rate it.
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.galterix.nowyouseeme");
    }
}
