using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Gives back one life for every full interval while the stored lives are below the cap. Time is read
/// from the internet once, then game time is added to it, so changing the phone's clock gains nothing.
/// </summary>
public class CountDownTime_GetLife : MonoBehaviour 
{
	public const int maxLife = 10;
	public const int lifeInterval = 600;        // seconds for one life

	public static string onlineTimeUrl = "http://www.google.com";

	public static bool isGetInitialTime;        // online time has been read
	public static int initialCountdownTime;     // online time when read, in seconds since 1970
	public static float currentDeltaTime;       // game time since then
	public static int currentStampTime;         // current online time
	public static int timeDistance;             // seconds since the stored countdown start
	public static int timeLeft;                 // seconds until the next life
	public static int unableReadOnlineTimeCounter;

	private static CountDownTime_GetLife mInstance;
	private static bool isReading;

	// The instance exists only to run the reading coroutine, as GhostAnimation's does.
	private static CountDownTime_GetLife instance
	{
		get
		{
			if (mInstance == null)
			{
				isReading = false;
				mInstance = new GameObject("CountDownTime_GetLife").AddComponent<CountDownTime_GetLife>();
			}
			return mInstance;
		}
	}

	public static void UpdateCountDown(UILabel countdownLabel)
	{
		if (!isGetInitialTime)
		{
			CountDownTime_GetLife reader = instance;     // a new one if the scene was replaced, ending the old read
			if (!isReading)
			{
				isReading = true;
				reader.StartCoroutine(readOnlineTime());
			}
			return;
		}

		currentDeltaTime += Time.deltaTime;
		currentStampTime = initialCountdownTime + (int)currentDeltaTime;

		int lifeNum = EncryptedPlayerPrefs.GetInt("LifeNum");
		if (lifeNum >= maxLife || EncryptedPlayerPrefs.GetInt("LifeInfinite") == 1)
		{
			EncryptedPlayerPrefs.SetInt("CountdownTime", currentStampTime);    // start counting from now once a life is lost
			return;
		}

		if (!EncryptedPlayerPrefs.HasKey("CountdownTime"))
		{
			EncryptedPlayerPrefs.SetInt("CountdownTime", currentStampTime);
		}

		timeDistance = currentStampTime - EncryptedPlayerPrefs.GetInt("CountdownTime");
		int lifeGained = timeDistance / lifeInterval;
		if (lifeGained > 0)
		{
			EncryptedPlayerPrefs.SetInt("LifeNum", Math.Min(lifeNum + lifeGained, maxLife));
			EncryptedPlayerPrefs.SetInt("CountdownTime", EncryptedPlayerPrefs.GetInt("CountdownTime") + lifeGained * lifeInterval);
			timeDistance -= lifeGained * lifeInterval;
		}
		timeLeft = lifeInterval - timeDistance;

		if (countdownLabel != null)
		{
			countdownLabel.text = (timeLeft / 60) + ":" + (timeLeft % 60).ToString("00");
		}
	}

	// reads the Date header of the online time server; a failed read is tried again on a later frame
	static IEnumerator readOnlineTime()
	{
		WWW www = new WWW(onlineTimeUrl);
		yield return www;

		string date;
		if (string.IsNullOrEmpty(www.error) && www.responseHeaders.TryGetValue("DATE", out date))
		{
			initialCountdownTime = (int)DateTimeOffset.Parse(date).ToUnixTimeSeconds();
			currentDeltaTime = 0;
			isGetInitialTime = true;
		}
		else
		{
			unableReadOnlineTimeCounter++;
		}
		isReading = false;
	}
}
