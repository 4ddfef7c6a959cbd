using UnityEngine;

/// <summary>
/// The panel of one board cell. pnd is the panel type's script, null on a plain cell, and lives on
/// backPanel, the panel's object under the board.
/// </summary>
public class BoardPanel
{
	public Board master;
	public PanelDefinition pnd;
	public int durability;
	public GameObject backPanel;

	public BoardPanel(Board master)
	{
		this.master = master;
	}
}
