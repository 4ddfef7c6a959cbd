using UnityEngine;

public class UIObjective
{
	//object scripts here.
	public Objective thisObjectiveInfo;
    public GameObject thisObjectiveGO;
	public bool isMaster;
	public int UIAllObjListIndex;

	//component scripts 
	public UIProgressBar objectivesProgBarScript;
	public UI2DSprite checkMarkSpriteScript;
	public UI2DSprite checkUnderLaySpriteScript;
	public UI2DSprite objectiveIconSpriteScript;
	public UILabel objectiveCounterScript;
    public UIWidget mAnchors;

	//any vars need for later updating
	public int masterBranchIndex = -1;
	public int subIndex = -1;

	//branch pieces toget to parent gameobjects
	//visual branch transforms
	public float xPositionGoingTo = -1f;
	public float yPositionGoingTo = -1f;

	//PopulateMe method(). This method gets used to wrap up all the component references for the 
	//ui objectives. It is implemented during the ObjectivesUIAnim() script in the flow of 
	//activating uiObjectives after AddChild has been called to make the gameobject.
	public bool PopulateMe()
	{
        if (thisObjectiveGO != null)
        {
            //grab a reference to the UIWidget for raw control over size.
            mAnchors = thisObjectiveGO.GetComponent<UIWidget>();
            //anchor the ui objectives to the ui objective panel.
            mAnchors.SetAnchor(thisObjectiveGO.transform.parent);
            //get the reference for the sprite of the objective on the objective GO.
            objectiveIconSpriteScript = thisObjectiveGO.GetComponent<ObjectiveReferenceHolder>().ObjectiveSprite.GetComponent<UI2DSprite>();
            //progress bar script for the each ui objective.
            objectivesProgBarScript = thisObjectiveGO.GetComponent<UIProgressBar>();
            //checkmark sprite script
            checkMarkSpriteScript = thisObjectiveGO.GetComponent<ObjectiveReferenceHolder>().ObjectiveCheckMark_Check.GetComponent<UI2DSprite>();
            //checkmark underlay sprite script
            checkUnderLaySpriteScript = thisObjectiveGO.GetComponent<ObjectiveReferenceHolder>().CheckMarkUnderlay.GetComponent<UI2DSprite>();
            //get the uiobjective counter script
            objectiveCounterScript = thisObjectiveGO.GetComponent<ObjectiveReferenceHolder>().ObjectiveCounter.GetComponent<UILabel>();
        }
        else
        {
            //catch a null object when it is made so you can assign it to this UIObjective without having to access all the components here
            //outside of initialization.
            Debug.Log("The objective GameObject reference in UIObjective is not set to anything. Check NGUITools.AddChild in ObjectiveUIAnim ActivateObjective function");
            return false; 
        }
        // The component references are already filled before this check, so a false here still
        // leaves them set.
        if (thisObjectiveInfo != null)
		{
			//assinging the ui sprite facing the user for this objective. 
			objectiveIconSpriteScript.sprite2D = thisObjectiveInfo.objectiveIcon;
			objectiveIconSpriteScript.MarkAsChanged ();
		}
		else
		{
			Debug.Log("The objective info for this UIObjective has not been set.");
			return false;
		}

		return true;
	}
}
