/*
 * Copies the inspector-set star colours into static fields at Start, so other scripts can read
 * them without a reference.
 */
using UnityEngine;

public class ButtonCustomization : MonoBehaviour
{		
	public static Color emptyStarColor;
	public static Color filledStarColor;
	public Color starEmptyColor = new Color();
	public Color starFilledColor = new Color();

	// Use this for initialization
	void Start ()
	{
		emptyStarColor = starEmptyColor;
		filledStarColor = starFilledColor;
	}
}
