using UnityEngine;

/// <summary>
/// Static helpers for the question screen. readFromFile must run with a file before RandomQuestion,
/// because RandomQuestion looks the answer up in the arrays it fills.
/// </summary>
public class QuestionRanderer : MonoBehaviour 
{
	private static string[] ansNameArr;
	private static Vector3[] ansPosArr;

	public static int firstRandomNum = 1;
	public static int currentAnswerNum = 1;

	void Start () 
	{
	}

	public static void randomFirstNum() {
		// The integer overload excludes the upper bound, so the question number is 1 to 31.
		firstRandomNum = Random.Range (1,32);
	}

	// Update is called once per frame
	void Update () 
	{
	}

	public static void RandomQuestion(UISprite backgroundSprite, UISprite ghostSprite, UIAtlas[] questionSetAtlas_Arr, UIAtlas[] answerSetAtlas_Arr)
	{
		// Questions 1 to 21 use the first atlas pair and 22 and above use the second, so both
		// arrays need at least two entries.
		if (firstRandomNum < 22) 
		{
			backgroundSprite.atlas = questionSetAtlas_Arr[0];
			ghostSprite.atlas = answerSetAtlas_Arr[0];
		} else if (firstRandomNum >= 22) 
		{
			backgroundSprite.atlas = questionSetAtlas_Arr[1];
			ghostSprite.atlas = answerSetAtlas_Arr[1];
		}

		backgroundSprite.spriteName = "Q" + firstRandomNum.ToString();
		backgroundSprite.transform.position = new Vector3 (0, 0, 0);

		// change answer background
		ghostSprite.spriteName = "Q" + firstRandomNum.ToString () + "_" + currentAnswerNum.ToString ();
		// Resize to the new sprite's atlas size so it is not drawn at the previous answer's
		// dimensions.
		ghostSprite.SetDimensions (ghostSprite.GetAtlasSprite ().width, ghostSprite.GetAtlasSprite ().height);

		// answer position
		for (int i=0; i < ansNameArr.Length; i++) 
		{
			// If a name appears on several lines the last one wins. With no match the sprite keeps
			// its old position.
			if (ansNameArr [i].Equals ("Q" + firstRandomNum.ToString () + "_" + currentAnswerNum.ToString ())) 
			{
				ghostSprite.transform.localPosition = ansPosArr [i];
			}
		}
	}

	// set answer Position
	public static void readFromFile (TextAsset locationTextFile){
		if(locationTextFile != null){
			// Each line must read name, tab, x, tab, y in whole numbers. A trailing carriage
			// return is accepted by int.Parse as whitespace; line ends after the last record are
			// dropped so they leave no empty record.
			string[] locationRecord = locationTextFile.text.TrimEnd ().Split ("\n"[0]);
			ansNameArr = new string[locationRecord.Length];
			ansPosArr = new Vector3[locationRecord.Length];

			for (int i = 0; i < locationRecord.Length; i++) {
				string[] split = locationRecord [i].Split ("\t" [0]);
				ansNameArr [i] = split [0];
				int x = int.Parse (split [1]);
				int y = int.Parse (split [2]);
				ansPosArr[i] = new Vector3 (x, y, 0);
			}
		} // end of if(locationTextFile != null) 
	} // end of readFromFile
} // end of class
