using UnityEngine;

/// <summary>
/// On an in-game mixie: the tile it is about to eat and the animator that plays the eating.
/// </summary>
public class Lifespan : MonoBehaviour {

	[HideInInspector]
	public PieceTracker tilePieceTracker;
	public Animator anim;

	void Awake () {
		if (anim == null) {
			anim = GetComponent<Animator> ();
		}
	}
}
