// Stand-in for NGUI's widgets (UIWidget, UILabel, UI2DSprite), written from the game's callers:
// they hold text, sprite, colour, alpha, size and the four anchors; nothing is drawn.
using System;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	/// <summary>One side's anchor: where that side sits, relative (0..1) to the anchor target.</summary>
	[Serializable]
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public AnchorPoint() { }
		public AnchorPoint(float relative) { this.relative = relative; }
	}

	public Color color = new Color(1f, 1f, 1f, 1f);
	public int width = 100;
	public int height = 100;
	public AnchorPoint leftAnchor = new AnchorPoint(0f);
	public AnchorPoint rightAnchor = new AnchorPoint(1f);
	public AnchorPoint bottomAnchor = new AnchorPoint(0f);
	public AnchorPoint topAnchor = new AnchorPoint(1f);

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	/// <summary>Asks for a redraw; there is no drawing here.</summary>
	public void MarkAsChanged() { }

	/// <summary>Anchors all four sides to the target, spanning it fully.</summary>
	public void SetAnchor(Transform t)
	{
		leftAnchor = new AnchorPoint(0f) { target = t };
		rightAnchor = new AnchorPoint(1f) { target = t };
		bottomAnchor = new AnchorPoint(0f) { target = t };
		topAnchor = new AnchorPoint(1f) { target = t };
	}
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}
