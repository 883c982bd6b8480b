using UnityEngine;
using UnityEngine.Advertisements;

/// <summary>
/// The add-life bar's video button: a rewarded video watched to the end adds one stored life.
/// </summary>
public class Ads_Handler : MonoBehaviour 
{
	public static bool isFinishPlayingAds;   // GameOverManager shows "Added 1 Life" and clears it

	public void ShowRewardedVideo()
	{
		if (Advertisement.IsReady("rewardedVideo"))
		{
			ShowOptions options = new ShowOptions();
			options.resultCallback = HandleShowResult;
			Advertisement.Show("rewardedVideo", options);
		}
	}

	// skipped or failed videos give nothing
	private void HandleShowResult(ShowResult result)
	{
		if (result == ShowResult.Finished)
		{
			EncryptedPlayerPrefs.SetInt("LifeNum", EncryptedPlayerPrefs.GetInt("LifeNum") + 1);
			isFinishPlayingAds = true;
		}
	}
}
