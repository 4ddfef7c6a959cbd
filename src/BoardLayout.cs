using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One grid: its size, starting pieces, panels, the tutorials it triggers and its intro popup.
/// Cells are given as x (column) and y (row).
/// </summary>
[System.Serializable]
public class BoardLayout {

	[System.Serializable]
	public class PieceInfo {
		public int x;
		public int y;
		public int value = 2;
		public bool isMixie;
	}

	[System.Serializable]
	public class PanelInfo {
		public int x;
		public int y;
		/// <summary>
		/// The class name of the panel's PanelDefinition, e.g. PortalA.
		/// </summary>
		public string panelType;
		public int durability;
	}

	public int width = 4;
	public int height = 4;
	public List<PieceInfo> startingPieces = new List<PieceInfo>();
	public List<PanelInfo> panels = new List<PanelInfo>();
	public List<TutorialManager.TutorialType> tutorialsToTrigger = new List<TutorialManager.TutorialType>();
	public string gridIntroText = string.Empty;
	public bool gridHasIntroPopup;
	public bool noObjPopup;
	public float waitTimeUntilNextGrid = 1f;
}
