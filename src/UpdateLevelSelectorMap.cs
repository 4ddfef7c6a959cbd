using UnityEngine;

public class UpdateLevelSelectorMap : MonoBehaviour
{

    public SplineAnimator avatarAnimator;

    public static LevelManager thisLevelManager;

    void Awake()
    {
        //loads the correct level manager.
        thisLevelManager = Resources.Load<LevelManager>("LevelConfig/LevelManagerBase");
        //calculates the values of ancestor indexes for node to be populated on the startpage
        thisLevelManager.InitMap();
        //sets the next node for the avatar at the start so that the player knows what level to go to next.
        avatarAnimator.customValueOfNextNode = thisLevelManager.splineTrackerIndex + 1;
    }
}
