/*
 * Moves the target UI element's anchored position up or down by 0.01 units each frame, reversing
 * at maxScrollPosition and minScrollPosition, so it drifts back and forth indefinitely.
 */
using UnityEngine;

public class CameraScrollTest : MonoBehaviour {
	public GameObject objectToScroll;
	public float maxScrollPosition;
	public float minScrollPosition;

	/// <summary>
	/// Starts moving up; flips each time y reaches either bound.
	/// </summary>
	private bool goingUp = true;

	// Update is called once per frame
	void Update () {
		if(goingUp){
			objectToScroll.GetComponent<RectTransform>().anchoredPosition += new Vector2(0, 0.01f);
			if(objectToScroll.GetComponent<RectTransform>().anchoredPosition.y >= maxScrollPosition){
				goingUp = false;
			}
		} else {
			objectToScroll.GetComponent<RectTransform>().anchoredPosition -= new Vector2(0, 0.01f);
			if(objectToScroll.GetComponent<RectTransform>().anchoredPosition.y <= minScrollPosition){
				goingUp = true;
			}
		}
	}
}
