using UnityEngine;

/// <summary>
/// Connects to the store's billing service and grants what a paid purchase bought, then opens the
/// thank-you bar. Product ids are count_kind, as "25_hint", or "infinite_life".
/// </summary>
public class BillingManager : MonoBehaviour 
{
	public static void init()
	{
		StoreBilling.Connect();
	}

	public static void purchase(string productId)
	{
		if (!StoreBilling.Purchase(productId))
		{
			return;   // not paid, nothing granted
		}

		string[] product = productId.Split('_');
		if (product[0] == "infinite")
		{
			EncryptedPlayerPrefs.SetInt("LifeInfinite", 1);
			ThankYouMessageHandler.addedLife_Num = 999;
		}
		else
		{
			string key = product[1] == "hint" ? "HintNum" : "LifeNum";
			ThankYouMessageHandler.addedLife_Num = int.Parse(product[0]);
			EncryptedPlayerPrefs.SetInt(key, EncryptedPlayerPrefs.GetInt(key) + ThankYouMessageHandler.addedLife_Num);
		}

		ThankYouMessageHandler.purchasedItemType = product[1] == "hint" ? 2 : 1;
		ThankYouMessageHandler.openThankYouMessage();
	}
}
