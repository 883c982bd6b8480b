using UnityEngine;

public class ShakeCamera : MonoBehaviour 
{
	// number of times of shaking
	private static int shakeCounter;

	public static bool isShake;

	// controlling the camera direction
	public static float shakeTime;
	private static bool changeDirecdtion;
	private static int shakeTurnRound = 1; // control the number of moving round

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update () 
	{
	}

	/// <summary>
	/// Runs once per call, normally every frame. With lives left it jitters five times then stops.
	/// With none it sways side to side until the flag is cleared.
	/// </summary>
	public static void Shaking(Transform cameraObject)
	{
		if (CreateLife.getIsLifeDeducted ()) 
		{
			isShake = true;
		}

		// when the total num of shaking reach 5, let it stop
		if (shakeCounter >= 5)
		{
			// reset is Life Deducted
			CreateLife.setIsLifeDeducted (false);

			// stop shaking
			isShake = false;
			shakeCounter = 0;
		}

		if (isShake) 
		{
			// screen shaking when there is life
			if (CreateLife.getChallengeLife () > 0) 
			{
				// Reversed bounds still give a value between them, so each axis moves up to 0.1
				// either way.
				float x = Random.Range (0.1f, -0.1f);
				float y = Random.Range (0.1f, -0.1f);
				float z = Random.Range (0.1f, -0.1f);
				cameraObject.transform.position += new Vector3 (x, y, z);
				shakeCounter++;
			} else // screen shaking when there is no life left
			{
				shakeTime += Time.deltaTime;
				// Direction flips at 0.15 s, 0.30 s, 0.45 s and so on. shakeTime and
				// shakeTurnRound are never reset here.
				if (shakeTime > shakeTurnRound * 0.15) 
				{
					changeDirecdtion = !changeDirecdtion;
					shakeTurnRound++;
				}
				if (changeDirecdtion) {
					cameraObject.transform.position += new Vector3 (Time.deltaTime * 0.2f, 0f, 0f);
				} else {
					cameraObject.transform.position -= new Vector3 (Time.deltaTime * 0.2f, 0f, 0f);
				}
			} // end of screen shaking when there is no life left

		} else { // when it is not shaking, let it remain in same position
			// While not shaking, any other camera position is overwritten on every call.
			cameraObject.transform.position = new Vector3 (0, 0, 0);
		}
	} // end of Shaking

}
