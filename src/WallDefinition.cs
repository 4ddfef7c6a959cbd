/*
 * Abstract base for wall behaviours: subclasses must decide whether a wall is solid and may
 * override hooks for game start, creation, moves, board stabilizing, hits, splash damage and
 * destruction; the bool hooks default to false.
 */
using UnityEngine;

public abstract class WallDefinition : MonoBehaviour{

	public bool hasNoSkin = false;
	public GameObject[] skin;

	public abstract bool isSolid(BoardWall bw);

	public virtual void onGameStart(Board board) {}

	public virtual void onWallCreate(BoardPanel bp) {}

	public virtual void onPlayerMove(BoardWall bp) {}

	public virtual void onBoardStabilize(BoardWall bp) {}

	public virtual bool splashDamage(BoardWall bw) {return false;}

	public virtual bool gotHit(BoardWall bw) {return false;}

	public virtual bool onWallCreate(BoardWall bw) {return false;}

	public virtual bool onWallDestroy(BoardWall bw) {return false;}
}
