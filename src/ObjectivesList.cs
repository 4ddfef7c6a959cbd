using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A level's objectives and star scores. Each holder is one master branch, and its list starts
/// with the master followed by that master's sub-objectives.
/// </summary>
[System.Serializable]
public class ObjectivesList : ScriptableObject {
	public string levelName;
	public List<ObjectiveHolder> masterObjectiveList;

	public int oneStarScoreReqd = 1000;
	public int twoStarScoreReqd = 2000;
	public int threeStarScoreReqd = 3000;

	/// <summary>
	/// Every entry of every branch, masters included.
	/// </summary>
	public int GetTotalObjectiveCount()
	{
		int count = 0;
		for (int i = 0; i < masterObjectiveList.Count; i++) {
			count += masterObjectiveList [i].subObjectiveList.Count;
		}
		return count;
	}

	public int GetMasterCount()
	{
		return masterObjectiveList.Count;
	}

	/// <summary>
	/// Entries of the branch, including its master.
	/// </summary>
	public int GetSubObjOfMasterCount(int masterIndex)
	{
		return masterObjectiveList [masterIndex].subObjectiveList.Count;
	}

	public Objective GetMasterObjInList(int masterIndex)
	{
		return masterObjectiveList [masterIndex].subObjectiveList [0];
	}

	/// <summary>
	/// Index 0 is the master itself, so sub-objectives start at 1.
	/// </summary>
	public Objective GetSpecificSubObjectiveOfMaster(int masterIndex, int subIndex)
	{
		return masterObjectiveList [masterIndex].subObjectiveList [subIndex];
	}
}
