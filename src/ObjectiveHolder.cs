/*
 * Serializable list of sub-objectives, with an index picking the active one.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ObjectiveHolder{
	public List<Objective> subObjectiveList;
	public int activeObjectiveIndex;
}
