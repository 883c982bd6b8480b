using UnityEngine;

/// <summary>
/// Static helpers for the hearts of one game: taken from the stored lives when the game starts, and
/// lost together with a stored life.
/// </summary>
public class CreateLife : MonoBehaviour 
{
	public const int maxChallengeLife = 5;

	private static int challengeLife;
	private static bool isLifeDeducted;   // read by ShakeCamera to shake once a heart is lost

	public static void initialChallengeLife()
	{
		challengeLife = System.Math.Min(EncryptedPlayerPrefs.GetInt("LifeNum"), maxChallengeLife);
	}

	public static int getChallengeLife()
	{
		return challengeLife;
	}

	public static bool getIsLifeDeducted()
	{
		return isLifeDeducted;
	}

	public static void setIsLifeDeducted(bool deducted)
	{
		isLifeDeducted = deducted;
	}

	// one heart and one stored life, neither below 0, then the icon of the lost heart is hidden
	public static void lifeReduce(GameObject[] lifeArr)
	{
		challengeLife = System.Math.Max(challengeLife - 1, 0);
		EncryptedPlayerPrefs.SetInt("LifeNum", System.Math.Max(EncryptedPlayerPrefs.GetInt("LifeNum") - 1, 0));
		isLifeDeducted = true;
		lifeFullDisplay(lifeArr);
	}

	// show the icons of the hearts left, hide the rest
	public static void lifeFullDisplay(GameObject[] lifeArr)
	{
		for (int i = 0; i < lifeArr.Length; i++)
		{
			lifeArr[i].GetComponent<UI2DSprite>().enabled = i < challengeLife;
		}
	}

	public static void writeRemainLife(UILabel label)
	{
		label.text = EncryptedPlayerPrefs.GetInt("LifeNum").ToString();
	}
}
