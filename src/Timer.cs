/*
 * Holds a shared countdown; recoverTime refills remainingTime from totalTime (15 seconds).
 */
using UnityEngine;

public class Timer : MonoBehaviour 
{
	public static float totalTime = 15f;
	public static float remainingTime = 15f;

	void Start () 
	{
		
	}

	void Update () 
	{
	}

	public static void recoverTime()
	{
		remainingTime = totalTime;
	}
}
