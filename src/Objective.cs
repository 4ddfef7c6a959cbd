/*
 * Serializable data for one level objective: its kind, goal count and the tile indices it refers
 * to. The progress fields marked NonSerialized are not saved with the asset and start at their
 * defaults.
 */
using UnityEngine;

[System.Serializable]
public class Objective {
    public enum objectiveType
	{
		frozenTiles,
		comboStreak,
		specificTile,
		rescueMission,
		eatTile
	};
	
	public objectiveType popObjSel;
	
	[System.NonSerialized]
	public bool objectiveMarkedAsComplete = false;
	public bool objectiveIsComplete = false;
	public Sprite objectiveIcon;
	public int tileToMake = 0;
	public int tileToEat = 0;
	
	public int goalNumber = 3;
	[System.NonSerialized]
	public int numberAchieved = 0;
	
	public string[] makeTileOptions = new string[] {"1 tile", "2 tile", "3 tile", "4 tile", "5 tile", "6 tile", "7 tile", "8 tile", "9 tile", "10 tile", "Final Tile", "Frozen Tile", "Chain Tile"};
	
	/// <summary>
	/// Holds the same thirteen labels as makeTileOptions.
	/// </summary>
	public string[] tileOptions = new string[] {"1 tile", "2 tile", "3 tile", "4 tile", "5 tile", "6 tile", "7 tile", "8 tile", "9 tile", "10 tile", "Final Tile", "Frozen Tile", "Chain Tile"};
}
