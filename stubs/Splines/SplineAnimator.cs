// Stand-in for the spline package's SplineAnimator (the avatar on the level map), written from the
// game's callers: it holds the node the avatar is sent to.
using UnityEngine;

public class SplineAnimator : MonoBehaviour
{
	public int customValueOfNextNode;
}
