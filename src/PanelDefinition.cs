using UnityEngine;

/// <summary>
/// Base for panel types placed on board cells. The hooks default to doing nothing or returning
/// false; a panel type overrides the ones it needs.
/// </summary>
public abstract class PanelDefinition : MonoBehaviour
{
	public virtual void onGameStart(Board board) {}

	public virtual void onPanelCreate(BoardPanel bp) {}

	public virtual void onPanelDestroy(BoardPanel bp) {}

	public virtual void onPlayerMove(BoardPanel bp) {}

	public virtual void onBoardStabilize(BoardPanel bp) {}

	public virtual void playAudioVisuals(BoardPanel bp) {}

	public virtual bool gotHit(BoardPanel bp) {return false;}

	public virtual bool splashDamage(BoardPanel bp) {return false;}

	public virtual bool allowsMovement(BoardPanel bp) {return false;}

	public virtual bool isMatchable(BoardPanel bp) {return false;}

	public virtual bool isSwitchable(BoardPanel bp) {return false;}

	public virtual bool isDestructible(BoardPanel bp) {return false;}

	public virtual bool isStealable(BoardPanel bp) {return false;}

	public virtual bool isFillable(BoardPanel bp) {return false;}

	public virtual bool isSolid(BoardPanel bp) {return false;}

	public virtual bool isHome(BoardPanel bp) {return false;}
}
