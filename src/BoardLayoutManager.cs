using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The grids of a scene in the order they are played; currentGridIndex selects the current one.
/// </summary>
[System.Serializable]
public class BoardLayoutManager : ScriptableObject {
	public int currentGridIndex;
	public List<BoardLayout> theBoardLayoutList;

	public BoardLayout CurrentBoardLayout
	{
		get
		{
			return theBoardLayoutList [currentGridIndex];
		}
	}
}
