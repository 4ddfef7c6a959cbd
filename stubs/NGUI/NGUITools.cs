// Stand-in for NGUI's NGUITools, written from the game's callers.
using UnityEngine;

public static class NGUITools
{
	/// <summary>Instantiates the prefab as a child of the parent.</summary>
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		if (go != null && parent != null)
			go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>Would move the tweened widget's pivot; positions here do not depend on pivots, so nothing to do.</summary>
	public static void CheckTweenForChangingPivot(UITweener tween) { }

	/// <summary>Sizes the widget to the given share of the screen, centred (its anchors and its width/height).</summary>
	public static void SetRelativeSize(UIWidget widget, Vector2 size)
	{
		widget.leftAnchor.relative = 0.5f - size.x / 2f;
		widget.rightAnchor.relative = 0.5f + size.x / 2f;
		widget.bottomAnchor.relative = 0.5f - size.y / 2f;
		widget.topAnchor.relative = 0.5f + size.y / 2f;
		widget.width = Mathf.RoundToInt(size.x * Screen.width);
		widget.height = Mathf.RoundToInt(size.y * Screen.height);
	}
}
