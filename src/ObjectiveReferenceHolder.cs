using UnityEngine;

/// <summary>
/// On the "UI/Objective" prefab: the parts UIObjective and ObjectiveUIAnim reach.
/// </summary>
public class ObjectiveReferenceHolder : MonoBehaviour {

	public GameObject ObjectiveSprite;
	public GameObject ObjectiveCheckMark_Check;
	public GameObject CheckMarkUnderlay;
	public GameObject ObjectiveCounter;
}
