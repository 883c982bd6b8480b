using UnityEngine;

/// <summary>
/// Static wrappers over NGUI tweens. Each Begin animates from the object's current value to the
/// given one over duration seconds.
/// </summary>
public class TransformationControl : MonoBehaviour 
{
	void Start () 
	{
	
	}

	void Update () 
	{
	
	}

	// Control the appearance of the object
	public static void changeAlpha(GameObject go, float duration, float alpha)
	{
		TweenAlpha.Begin (go, duration, alpha);
	}

	// Control the expand/shrink of the object
	public static void changeScale(GameObject go, float duration, Vector3 scale)
	{
		TweenScale.Begin (go, duration, scale);
	}

	// Control the color and transparency of the object
	public static void changeColor(GameObject go, float duration, Color color)
	{
		TweenColor.Begin (go, duration, color);
	}

	// Control the translation of the object
	public static void changePosition(GameObject go, float duration, Vector3 position)
	{
		UITweener tweener = TweenPosition.Begin (go, duration, position);
		// Linear gives constant speed, while the other helpers keep the tweener's default curve.
		tweener.method = UITweener.Method.Linear;
	}
} // end of class
