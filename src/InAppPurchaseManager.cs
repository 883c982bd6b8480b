/*
 * Passes product identifiers from the purchase buttons to BillingManager. It also keeps the life
 * and hint labels and the infinite-life marker in step with stored preferences, refreshing the
 * labels whenever another screen sets isUpdateLifeNum.
 */
using UnityEngine;

public class InAppPurchaseManager : MonoBehaviour {

	public GameObject purchasedLabel;
	public UILabel lifeNum;
    public UILabel hintNum;
	/// <summary>
	/// Set by the main menu and game-over screens when they open the add-life bar; Update refreshes
	/// the labels once and then clears it.
	/// </summary>
	public static bool isUpdateLifeNum = false;

	// Use this for initialization
	void Start () {
		BillingManager.init();
	}
	
	// Update is called once per frame
	void Update () {

		if (isUpdateLifeNum)
		{
			CreateLife.writeRemainLife(lifeNum);
            hintNum.text = EncryptedPlayerPrefs.GetInt("HintNum").ToString();
			isUpdateLifeNum = false;
		}

        // Checked every frame, so the marker follows the stored flag as soon as it changes.
        int isInfinite = EncryptedPlayerPrefs.GetInt("LifeInfinite");
        if (isInfinite == 1)
        {
            purchasedLabel.SetActive(true);
        }
        else
        {
            purchasedLabel.SetActive(false);
        }

	}

	public void Buying10Life ()
	{
		BillingManager.purchase("10_life");

	}

	public void Buying25Life ()
	{
		BillingManager.purchase("25_life");

	}
	
	public void Buying60Life ()
	{
		BillingManager.purchase("60_life");

	}

    public void Buying10Hint()
    {
        BillingManager.purchase("10_hint");
    }

    public void Buying25Hint()
    {
        BillingManager.purchase("25_hint");
    }

    public void Buying60Hint()
    {
        BillingManager.purchase("60_hint");
    }

	public void BuyingInfiniteLife ()
	{
		BillingManager.purchase("infinite_life");

	}
}
