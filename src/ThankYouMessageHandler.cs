/*
 * Shows a thank-you bar after a purchase, then animates a heart or hint icon. Other code calls
 * openThankYouMessage to set static flags. Each frame, Update reads those flags: it runs resetData
 * once, rewrites the message text, and shows or hides the bar and icon. Escape, or a direct call
 * to closeThankYouMessage, hides the bar and switches the icon's tweens to their second stage.
 */
using UnityEngine;

public class ThankYouMessageHandler : MonoBehaviour 
{
	public GameObject heartSprite;
	public GameObject hintSprite;
	public GameObject thankYouMessageBar;
	public UILabel thanksMessage;

	public static bool showThankYouMessage;
	public static bool showHeartSprite;
	public static bool isReset;
	public static bool isStartAnimation;
	/// <summary>
	/// Lives show as a number only from 1 to 899; 999 shows as ∞.
	/// </summary>
	public static int addedLife_Num = 0;
	/// <summary>
	/// 1 means lives; any other value is treated as hints.
	/// </summary>
	public static int purchasedItemType;

	// Use this for initialization
	void Start () 
	{
		// Update overwrites this text each frame, except for a life count of 0, below 0, or 900 to
		// 998.
		thanksMessage.text = "Thank you\nN life(s) Added !!!";
	}

	/// <summary>
	/// Expects at least two TweenScale components and one TweenPosition on each sprite. It rewinds
	/// them and leaves only the first scale tween enabled.
	/// </summary>
	public void resetData()
	{
		TweenScale[] testScaleArr = heartSprite.GetComponents<TweenScale>();
		testScaleArr[0].ResetToBeginning();
		testScaleArr[1].ResetToBeginning();
		testScaleArr[0].enabled = true;
		testScaleArr[1].enabled = false;

		heartSprite.GetComponent<TweenPosition>().ResetToBeginning();
		heartSprite.GetComponent<TweenPosition> ().enabled = false;

		TweenScale[] testScaleArr2  = hintSprite.GetComponents<TweenScale>();
		testScaleArr2[0].ResetToBeginning();
		testScaleArr2[1].ResetToBeginning();
		testScaleArr2[0].enabled = true;
		testScaleArr2[1].enabled = false;

		hintSprite.GetComponent<TweenPosition>().ResetToBeginning();
		hintSprite.GetComponent<TweenPosition> ().enabled = false;
	}

	// Update is called once per frame
	void Update () 
	{
		// to check whether come from GameOverBar or Main Menu
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Either manager's bar name counts, because openThankYouMessage sets both.
			if (MainMenuManager.currentOpenedBar == "ThankYouBar"
				|| GameOverManager.currentOpenedBar == "ThankYouBar") 
			{
				closeThankYouMessage ();
			} // closeMenuBar
		}

		if (isReset)
		{
			// isReset is cleared right away, so the tweens rewind only once per opening.
			resetData();
			isReset = false;
		}

		if (purchasedItemType == 1) // life
		{
			if (addedLife_Num > 0 && addedLife_Num < 900) {
				thanksMessage.text = "Thank you\n" + addedLife_Num.ToString () + " life(s) Added !!!";
			} else if (addedLife_Num == 999) {
				thanksMessage.text = "Thank you\n∞ life(s) Added !!!";
			}
			heartSprite.SetActive (showHeartSprite);
		} 
		else // hint
		{
			thanksMessage.text = "Thank you\n" + addedLife_Num.ToString () + " hint(s) Added !!!";
			hintSprite.SetActive (showHeartSprite);
		}

		thankYouMessageBar.SetActive (showThankYouMessage);
	} // end of update

	public void UpdateLife_HintNum()
	{
		// Clears the animation and icon flags; the next Update then hides the icon.
		InAppPurchaseManager.isUpdateLifeNum = true;
		isStartAnimation = false;
		showHeartSprite = false;
	} // end of UpdateLifeNum

	/// <summary>
	/// Static, so purchase code can open the bar without a reference to this component.
	/// </summary>
	public static void openThankYouMessage()
	{
		MainMenuManager.currentOpenedBar = "ThankYouBar";
		GameOverManager.currentOpenedBar = "ThankYouBar";
		isReset = true;
		showThankYouMessage = true;
		showHeartSprite = true;
	}

	public void closeThankYouMessage()
	{
		// Both managers return to AddLifeBar, so a later Escape does not close the bar again.
		MainMenuManager.currentOpenedBar = "AddLifeBar";
		GameOverManager.currentOpenedBar = "AddLifeBar";

		showThankYouMessage = false;

		if (purchasedItemType == 1) // life (heart)
		{
			lifeAddedAnimation ();
		} 
		else
		{
			hintAddedAnimation ();
		}
	}

	public void lifeAddedAnimation()
	{
		// Turns off the first scale stage and starts the second; resetData reverses this.
		TweenScale[] testScaleArr = heartSprite.GetComponents<TweenScale>();
		testScaleArr[0].enabled = false;
		testScaleArr[1].enabled = true;

		// fly to upleft
		heartSprite.GetComponent<TweenPosition>().enabled = true;

		// start the animation after close the message bar
		isStartAnimation = true;
	}

	public void hintAddedAnimation()
	{
		TweenScale[] testScaleArr2  = hintSprite.GetComponents<TweenScale>();
		testScaleArr2[0].enabled = false;
		testScaleArr2[1].enabled = true;

		// fly to upleft
		hintSprite.GetComponent<TweenPosition>().enabled = true;

		// start the animation after close the message bar
		isStartAnimation = true;
	}
} // end of class
