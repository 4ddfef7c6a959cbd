// Stand-in for NGUI's UIProgressBar, written from the game's callers: a value from 0 to 1 and the
// widgets that would show it.
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
	public UIWidget foregroundWidget;
	public UIWidget backgroundWidget;
	[SerializeField] float mValue;

	public float value
	{
		get { return mValue; }
		set { mValue = Mathf.Clamp01(value); }
	}
}
