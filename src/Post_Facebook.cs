/*
 * Saves a PNG of the screen and hands it to Android through an ACTION_SEND intent, with the stored
 * high score in the subject and bodyText as the message. Screenshot makes sure the folder exists,
 * then starts the coroutine that captures, writes and shares the image.
 */
using UnityEngine;
using System.IO;
using System;
using System.Collections;

public class Post_Facebook : MonoBehaviour 
{
	private int highScore;
	public Camera uiCamera;
    public string bodyText;
	
	protected string hyperlink = "www.example.com";

	// Use this for initialization
	void Start () 
	{
		// Read once here; this value is what the shared subject shows.
		highScore = EncryptedPlayerPrefs.GetInt("HighScore");
	}
	
	// Update is called once per frame
	void Update () 
	{
	}
	
	/// <summary>
	/// The file name comes only from the local time, to the second; the width and height arguments
	/// do not affect it.
	/// </summary>
	public static string ScreenShotName(int width, int height) 
	{
		return string.Format("{0}/screenshots/screen_{1}.png", Application.persistentDataPath,System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss"));
	}
	
	private IEnumerator TakeScreenshot()
	{

		// Waiting for the end of the frame lets rendering finish, so ReadPixels captures a
		// complete frame.
		yield return new WaitForEndOfFrame ();
		
		var width = Screen.width;
		var height = Screen.height;
		// Uses RGB24 with no mipmaps, so no alpha is kept; the texture is destroyed right after
		// encoding.
		var tex = new Texture2D (width, height, TextureFormat.RGB24, false);
		
		// Take screenshot
		uiCamera.Render ();
		tex.ReadPixels (new Rect (0, 0, width, height), 0, 0);
		tex.Apply ();
		
		// Save image to file
		var screenshot = tex.EncodeToPNG ();
		Destroy (tex);
		var filename = ScreenShotName (width, height);
		File.WriteAllBytes (filename, screenshot);
		
		// Create Intent
		AndroidJavaClass intentClass = new AndroidJavaClass ("android.content.Intent");
		AndroidJavaObject intentObject = new AndroidJavaObject ("android.content.Intent");
		intentObject.Call<AndroidJavaObject> ("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
		intentObject.Call<AndroidJavaObject> ("setType", "image/png");
		// Add image to Intent
		AndroidJavaClass uriClass = new AndroidJavaClass ("android.net.Uri");
		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>
			(
				"parse",
				"file://" + filename
			);
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);


		// Add text to Intent
		intentObject.Call<AndroidJavaObject> ("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), "HighScore is " + highScore + "\n" + hyperlink);
        intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), String.Empty + bodyText);
		
		// Start Activity with Intent
		AndroidJavaClass unity = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		// The intent is started from the running Unity activity.
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject> ("currentActivity");
		
		// Start intent
		currentActivity.Call ("startActivity", intentObject);
	}
	
	public void Screenshot ()
	{
		// The screenshots folder must exist before File.WriteAllBytes writes into it.
		if (!Directory.Exists(Application.persistentDataPath + "/screenshots"))
		{
			Directory.CreateDirectory(Application.persistentDataPath + "/screenshots");
		}
		else
		{
		}
		
		StartCoroutine(TakeScreenshot()); 
	}

}
