/*
 * Builds one on-screen entry per objective from the objective manager's list and animates the
 * entries with NGUI tweens as progress changes. Init flattens masters and their subs into
 * UIAllObjList and activates only the masters. Each frame, Update refreshes counters and progress
 * bars. The first time an objective reports completion, Update swaps in the check sprites and
 * shrinks the entry, then calls CompleteObj to activate the next sub or lower the finished entry.
 * Slots 0 and 1 of UIActiveObjList hold each branch's current entry, and slots 2 and 3 hold its
 * previous one. Position helpers record targets so the next tween starts where the last one ends.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjectiveUIAnim : MonoBehaviour
{
	public  Sprite				objectiveCompleteSprite;
	public  Sprite				objectiveCompleteSpriteUnderlay;
	public  float				scaleOfCompletedObjective		= 0.85f;
	public 	float 				alphaTweenDurations 			= 1.0f;
	public 	float 				positionTweenDurations 			= 1.0f;
	public 	float 				counterPositionTweenDuration 	= 0.5f;
	public 	float 				counterAlphaTweenDuration 		= 0.5f;
	public 	float 				radialObjectiveUpdateSpeed 		= 1.0f;
	[HideInInspector]
	public  float[]				objectiveValue 					= new float [2];
	private ObjectiveManager	objectiveManagerScript;
	/// <summary>
	/// Holds every objective in branch order, each master before its subs. Each entry's
	/// UIAllObjListIndex equals its position here, which CompleteObj relies on to find the next
	/// entry.
	/// </summary>
	private List<UIObjective>	UIAllObjList;
	private UIObjective[] 		UIActiveObjList;	// array size denotes that we can only display 4 objectives (2 masters, each with 2 subs) in the list
	private int 				masterCount;
	private int 				totalNumOfObjectives;

	void Awake()
	{
		objectiveManagerScript = Utils.gameManager.objectiveManagerScript;
	}

	/// <summary>
	/// Init runs in Start, after every Awake, so objectiveManagerScript is already set.
	/// </summary>
	void Start ()
	{
		Init();
	}

	void Update ()
	{
		// Slots stay null until their branch has an entry, so each one is checked before use.
		for(int j=0; j<UIActiveObjList.Length; j++)
		{
			if(UIActiveObjList[j]!=null)
			{
				UIActiveObjList[j].objectiveCounterScript.text = UIActiveObjList[j].thisObjectiveInfo.numberAchieved + "/" + UIActiveObjList[j].thisObjectiveInfo.goalNumber;
				// The integer counts are cast so the ratio is fractional: 3 of 4 gives 0.75 rather
				// than 0.
				float fillVal = (float)UIActiveObjList[j].thisObjectiveInfo.numberAchieved/(float)UIActiveObjList[j].thisObjectiveInfo.goalNumber;
				// A zero ratio snaps the bar to 0. Otherwise the bar only climbs, at
				// radialObjectiveUpdateSpeed per second, and stops once it reaches or passes the
				// ratio: value 0.49, target 0.5 and a step of 0.02 end at 0.51.
				if(fillVal==0)
				{
					UIActiveObjList[j].objectivesProgBarScript.value = fillVal;
				}
				else
				{
					if(UIActiveObjList[j].objectivesProgBarScript.value<fillVal)
						UIActiveObjList[j].objectivesProgBarScript.value += Time.deltaTime*radialObjectiveUpdateSpeed;
				}

				// objectiveMarkedAsComplete is set below, so this block runs once per objective
				// even though Update keeps seeing it complete.
				if(UIActiveObjList[j].thisObjectiveInfo.objectiveIsComplete && !UIActiveObjList[j].thisObjectiveInfo.objectiveMarkedAsComplete)
				{
					UIActiveObjList[j].checkMarkSpriteScript.sprite2D 				= objectiveCompleteSprite;
					UIActiveObjList[j].checkMarkSpriteScript.alpha 					= 1.0f;
					UIActiveObjList[j].checkMarkSpriteScript.MarkAsChanged();
					UIActiveObjList[j].checkUnderLaySpriteScript.sprite2D			= objectiveCompleteSpriteUnderlay;
					UIActiveObjList[j].checkUnderLaySpriteScript.alpha 				= 1.0f;
					UIActiveObjList[j].checkUnderLaySpriteScript.MarkAsChanged();

					ObjCompleteScaleTween(UIActiveObjList[j].thisObjectiveGO,scaleOfCompletedObjective);
					// The counter fades from 1 to 0 while the entry scales down to
					// scaleOfCompletedObjective.
					CounterAlphaTween(UIActiveObjList[j].thisObjectiveGO.GetComponent<ObjectiveReferenceHolder>().ObjectiveCounter, 1, 0);

					UIActiveObjList[j].thisObjectiveInfo.objectiveMarkedAsComplete 	= true;
					// The flag is set before CompleteObj because CompleteObj may move this entry
					// into slot 2 or 3, where this same loop visits it again.
					CompleteObj(UIActiveObjList[j]);
				}
			}
		}

	}

	/// <summary>
	/// Instantiates the UI/Objective prefab under this object, fills it via PopulateMe and places
	/// it by branch. A master takes its branch's current slot (0 or 1). A sub moves the current
	/// entry to the branch's previous slot (2 or 3), first fading out and destroying whatever was
	/// there. Returns false without touching the slots if PopulateMe fails.
	/// </summary>
	private bool ActivateUIObjective(UIObjective objectiveToActivate)
	{
		objectiveToActivate.thisObjectiveGO = NGUITools.AddChild(gameObject,(GameObject)Resources.Load("UI/Objective"));

		if(!objectiveToActivate.PopulateMe())
		{
			return false;
		}

		if(objectiveToActivate.masterBranchIndex==0 && objectiveToActivate.isMaster)
		{
			UIActiveObjList[0] = objectiveToActivate;
			ArrangeActiveObjectives(0);
		}
		else if(objectiveToActivate.masterBranchIndex==0 && !objectiveToActivate.isMaster)
		{
			if(UIActiveObjList.Length>2 && UIActiveObjList[2]!=null)
			{
				TweenDestroy(2);
			}

			// TweenDestroy has already started on the old occupant, so overwriting its reference
			// here does not stop its fade or its delayed destroy.
			UIActiveObjList[2] = UIActiveObjList[0];
			UIActiveObjList[0] = objectiveToActivate;

			ArrangeActiveObjectives(0);
		}
		else if(objectiveToActivate.masterBranchIndex==1 && objectiveToActivate.isMaster)
		{
			UIActiveObjList[1] = objectiveToActivate;
			ArrangeActiveObjectives(1);
		}
		else if(objectiveToActivate.masterBranchIndex==1 && !objectiveToActivate.isMaster)
		{
			if(UIActiveObjList.Length>3 && UIActiveObjList[3]!=null)
			{
				TweenDestroy(3);
			}

			UIActiveObjList[3] = UIActiveObjList[1];
			UIActiveObjList[1] = objectiveToActivate;

			ArrangeActiveObjectives(1);
		}

		return true;

	}

	/// <summary>
	/// Lays out entries by how many slots are filled and which branch slot just changed. Every case
	/// fades the changed entry in from 0 and tweens the others to fixed relative x positions.
	/// Entries moved into slot 2 or 3 are sent down to y 0.34.
	/// </summary>
	private void ArrangeActiveObjectives(int indexOfObjectiveAdded)
	{
		int numOfObjectivesTaken = NumOfUsedSlots(UIActiveObjList);

		// The filled-slot count plus the changed index identify the situation. For example, 2 with
		// index 1 means both masters just appeared, while 2 with index 0 means a sub replaced the
		// single branch's current entry.
		switch (numOfObjectivesTaken)
		{
		case 1:
			ObjAlphaTween(UIActiveObjList[indexOfObjectiveAdded],0f,1f);
			ObjRelPositionTweenOnX(UIActiveObjList[0],0.5f);			// this has to be the first. It is a master so it is already in the slot 0 of the array
			break;

		case 2:
			if(indexOfObjectiveAdded==0)
			{
				// note that both the positions are just about 1-t, where t is the previous position of the master objective
				ObjCompleteRelPositionTweenOnX(UIActiveObjList[2],1-0.55f);
				ObjRelPositionTweenOnX(UIActiveObjList[0],0.55f);
				ObjAlphaTween(UIActiveObjList[indexOfObjectiveAdded],0f,1f);
			}
			else if(indexOfObjectiveAdded==1)
			{
				ObjRelPositionTweenOnX(UIActiveObjList[0],1-0.55f);
				ObjRelPositionTweenOnX(UIActiveObjList[1],0.55f);
				ObjAlphaTween(UIActiveObjList[indexOfObjectiveAdded],0f,1f);
			}
			break;

		// With three slots filled, the changed branch's current entry sits at 0.5 with the other
		// master beside it. The lowered previous entry sits on its outer side.
		case 3:
			if(indexOfObjectiveAdded==0)
			{
				ObjRelPositionTweenOnX(UIActiveObjList[0],0.5f);
				ObjRelPositionTweenOnX(UIActiveObjList[1],0.6f);
				ObjCompleteRelPositionTweenOnX(UIActiveObjList[2],0.4f);
				ObjAlphaTween(UIActiveObjList[indexOfObjectiveAdded],0f,1f);
			}
			else if(indexOfObjectiveAdded==1)
			{
				ObjRelPositionTweenOnX(UIActiveObjList[0],0.4f);
				ObjRelPositionTweenOnX(UIActiveObjList[1],0.5f);
				ObjCompleteRelPositionTweenOnX(UIActiveObjList[3],0.6f);
				ObjAlphaTween(UIActiveObjList[indexOfObjectiveAdded],0f,1f);
			}
			break;

		// With four slots filled, entries run left to right as slot 2, 0, 1, 3 at x 0.35 to 0.65,
		// and the changed branch's outgoing entry is lowered to y 0.34.
		case 4:
			if(indexOfObjectiveAdded==0)
			{
				ObjManualRelPositionTween(UIActiveObjList[2],new Vector2(0.35f,0.34f));
				ObjRelPositionTweenOnX(UIActiveObjList[0],0.45f);
				ObjRelPositionTweenOnX(UIActiveObjList[1],0.55f);
				ObjRelPositionTweenOnX(UIActiveObjList[3],0.65f);
				ObjAlphaTween(UIActiveObjList[indexOfObjectiveAdded],0f,1f);
			}
			else if(indexOfObjectiveAdded==1)
			{
				ObjRelPositionTweenOnX(UIActiveObjList[2],0.35f);
				ObjRelPositionTweenOnX(UIActiveObjList[0],0.45f);
				ObjRelPositionTweenOnX(UIActiveObjList[1],0.55f);
				ObjManualRelPositionTween(UIActiveObjList[3],new Vector2(0.65f,0.34f));
				ObjAlphaTween(UIActiveObjList[indexOfObjectiveAdded],0f,1f);
			}
			break;

		default:break;
		}
	}

	/// <summary>
	/// Resets the entry's TweenAlpha to its start value before playing, so a fade already in
	/// progress is replaced rather than continued.
	/// </summary>
	private void ObjAlphaTween(UIObjective objToTween, float from, float to)
	{
		TweenAlpha tw = objToTween.thisObjectiveGO.GetComponent<TweenAlpha>();
		tw.from 		= from;
		tw.to 			= to;
		tw.duration 	= alphaTweenDurations;
		tw.ResetToBeginning();
		tw.PlayForward();
	}

	private void CounterAlphaTween(GameObject objToTween, float from, float to)
	{
		TweenAlpha tw = objToTween.GetComponent<TweenAlpha>();
		tw.from 		= from;
		tw.to 			= to;
		tw.duration 	= counterAlphaTweenDuration;
		tw.ResetToBeginning();
		tw.PlayForward();
	}

	/// <summary>
	/// Scales from full size to the given factor over counterAlphaTweenDuration, the same length as
	/// the counter fade started alongside it.
	/// </summary>
	private void ObjCompleteScaleTween(GameObject objToTween, float to)
	{
		TweenScale tw 	= objToTween.GetComponent<TweenScale>();
		tw.from 		= new Vector2(1,1);
		tw.to 			= new Vector2(to,to);
		tw.duration 	= counterAlphaTweenDuration;
		tw.ResetToBeginning();
		tw.PlayForward();
	}

	/// <summary>
	/// Only slots 2 and 3 exit: slot 2 to the left (0.2), slot 3 to the right (0.8), and the entry is
	/// destroyed once faded. Other indices do nothing.
	/// </summary>
	private void TweenDestroy(int indexOfObjectToDestroy)
	{
		if(indexOfObjectToDestroy==2)
		{
			ObjRelPositionTweenOnX(UIActiveObjList[indexOfObjectToDestroy],0.2f);
			ObjAlphaTween(UIActiveObjList[indexOfObjectToDestroy],1f,0f);
			Destroy(UIActiveObjList[indexOfObjectToDestroy].thisObjectiveGO,alphaTweenDurations);
		}
		else if(indexOfObjectToDestroy==3)
		{
			ObjRelPositionTweenOnX(UIActiveObjList[indexOfObjectToDestroy],0.8f);
			ObjAlphaTween(UIActiveObjList[indexOfObjectToDestroy],1f,0f);
			Destroy(UIActiveObjList[indexOfObjectToDestroy].thisObjectiveGO,alphaTweenDurations);
		}
	}

	/// <summary>
	/// Tweens x between explicit values at a y of half the top-to-bottom anchor span; anchors 0.7
	/// and 0.3 give 0.2. Only the x target is recorded.
	/// </summary>
	private void ObjRelPositionTweenOnX(UIObjective objToTween, float from, float to)
	{
		float yVal												= (objToTween.mAnchors.topAnchor.relative-objToTween.mAnchors.bottomAnchor.relative)/2;
		TweenPositionRelative 	tw 								= objToTween.thisObjectiveGO.GetComponent<TweenPositionRelative>();
		tw.from 												= new Vector2(from,yVal);
		tw.to 													= new Vector2(to,yVal);
		tw.duration 											= positionTweenDurations;
		tw.ResetToBeginning();
		tw.PlayForward();

		objToTween.xPositionGoingTo 							= to;
	}

	/// <summary>
	/// Starts from the recorded target when one exists, with -1 meaning none, and otherwise from
	/// half the anchor span. A tween started mid-animation therefore begins at the previous tween's
	/// destination, not where the object currently is.
	/// </summary>
	private void ObjRelPositionTweenOnX(UIObjective objToTween, float to)
	{
		float xVal;
		if(objToTween.xPositionGoingTo!=-1)
		{
			xVal = objToTween.xPositionGoingTo;
		}
		else
		{
			xVal = (objToTween.mAnchors.rightAnchor.relative-objToTween.mAnchors.leftAnchor.relative)/2;
		}

		float yVal;
		if(objToTween.yPositionGoingTo!=-1)
		{
			yVal = objToTween.yPositionGoingTo;
		}
		else
		{
			yVal = (objToTween.mAnchors.topAnchor.relative-objToTween.mAnchors.bottomAnchor.relative)/2;
		}
		TweenPositionRelative 	tw 								= objToTween.thisObjectiveGO.GetComponent<TweenPositionRelative>();
		tw.from 												= new Vector2(xVal,yVal);
		tw.to 													= new Vector2(to,yVal);
		tw.duration 											= positionTweenDurations;
		tw.ResetToBeginning();
		tw.PlayForward();

		// Recording both coordinates lets the next helper chain from this destination.
		objToTween.xPositionGoingTo 							= to;
		objToTween.yPositionGoingTo 							= yVal;
	}

	/// <summary>
	/// Works like the two-argument x tween except that y ends at 0.34, the height used for entries
	/// in the previous slots and for finished entries.
	/// </summary>
	private void ObjCompleteRelPositionTweenOnX(UIObjective objToTween, float to)
	{
		float xVal;
		if(objToTween.xPositionGoingTo!=-1)
		{
			xVal = objToTween.xPositionGoingTo;
		}
		else
		{
			xVal = (objToTween.mAnchors.rightAnchor.relative-objToTween.mAnchors.leftAnchor.relative)/2;
		}

		float yVal;
		if(objToTween.yPositionGoingTo!=-1)
		{
			yVal = objToTween.yPositionGoingTo;
		}
		else
		{
			yVal = (objToTween.mAnchors.topAnchor.relative-objToTween.mAnchors.bottomAnchor.relative)/2;
		}
		TweenPositionRelative 	tw 								= objToTween.thisObjectiveGO.GetComponent<TweenPositionRelative>();
		tw.from 												= new Vector2(xVal,yVal);
		tw.to 													= new Vector2(to,0.34f);
		tw.duration 											= positionTweenDurations;
		tw.ResetToBeginning();
		tw.PlayForward();

		objToTween.xPositionGoingTo 							= to;
		objToTween.yPositionGoingTo 							= 0.34f;
	}

	/// <summary>
	/// Moves only y, holding x at its recorded or anchor-derived value, over
	/// counterPositionTweenDuration rather than positionTweenDurations.
	/// </summary>
	private void ObjRelPositionTweenOnY(UIObjective objToTween, float to)
	{
		float yVal;
		if(objToTween.yPositionGoingTo!=-1)
		{
			yVal = objToTween.yPositionGoingTo;
		}
		else
		{
			yVal = (objToTween.mAnchors.topAnchor.relative-objToTween.mAnchors.bottomAnchor.relative)/2;
		}

		float xVal;
		if(objToTween.xPositionGoingTo!=-1)
		{
			xVal = objToTween.xPositionGoingTo;
		}
		else
		{
			xVal = (objToTween.mAnchors.rightAnchor.relative-objToTween.mAnchors.leftAnchor.relative)/2;
		}
		TweenPositionRelative 	tw = objToTween.thisObjectiveGO.GetComponent<TweenPositionRelative>();
		tw.from 				= new Vector2(xVal,yVal);
		tw.to 					= new Vector2(xVal,to);
		tw.duration 			= counterPositionTweenDuration;
		tw.ResetToBeginning();
		tw.PlayForward();

		objToTween.yPositionGoingTo = to;
		objToTween.xPositionGoingTo = xVal;
	}

	/// <summary>
	/// Uses the recorded coordinates only if both exist. If either is -1, both come from the
	/// anchors.
	/// </summary>
	private void ObjManualRelPositionTween(UIObjective objToTween, Vector2 to)
	{
		Vector2 fromVec;
		if(objToTween.yPositionGoingTo!=-1 && objToTween.xPositionGoingTo!=-1)
		{
			fromVec = new Vector2(objToTween.xPositionGoingTo,objToTween.yPositionGoingTo);
		}
		else
		{
			fromVec = new Vector2((objToTween.mAnchors.rightAnchor.relative-objToTween.mAnchors.leftAnchor.relative)/2,(objToTween.mAnchors.topAnchor.relative-objToTween.mAnchors.bottomAnchor.relative)/2);
		}

		TweenPositionRelative 	tw 						= objToTween.thisObjectiveGO.GetComponent<TweenPositionRelative>();
		tw.from 										= fromVec;
		tw.to 											= to;
		tw.duration 									= counterPositionTweenDuration;
		tw.ResetToBeginning();
		tw.PlayForward();

		objToTween.yPositionGoingTo 					= to.y;
		objToTween.xPositionGoingTo 					= to.x;
	}

	/// <summary>
	/// Looks at the entry after the completed one in UIAllObjList. A sub is activated, pushing the
	/// completed entry into the previous slot. If the next entry is a master, meaning the completed
	/// one ended its branch, or there is no next entry, the completed entry itself is lowered to y
	/// 0.34.
	/// </summary>
	public void CompleteObj(UIObjective objectiveToComplete)
	{
		if(UIAllObjList.Count>objectiveToComplete.UIAllObjListIndex+1)
		{
			UIObjective nextObjective = UIAllObjList[objectiveToComplete.UIAllObjListIndex+1];

			if(!nextObjective.isMaster)
			{
				ActivateUIObjective(nextObjective);
			}
			else
			{
				ObjRelPositionTweenOnY(UIAllObjList[objectiveToComplete.UIAllObjListIndex],0.34f);
			}
		}
		else
		{
			ObjRelPositionTweenOnY(UIAllObjList[objectiveToComplete.UIAllObjListIndex],0.34f);
		}
	}

	private int NumOfUsedSlots(UIObjective[] arrayToCheck)
	{
		int numOfUsedSlots = 0;
		for(int i=0; i<arrayToCheck.Length; i++)
		{
			if(arrayToCheck[i]!=null)
				numOfUsedSlots++;
		}

		return numOfUsedSlots;
	}

	/// <summary>
	/// Reads the counts from the manager and fills UIAllObjList. Only one or two masters are
	/// handled; any other count logs and leaves the list empty, so nothing is shown.
	/// </summary>
	void Init()
	{
		totalNumOfObjectives	= objectiveManagerScript.inGameObjectiveList.GetTotalObjectiveCount();
		masterCount				= objectiveManagerScript.inGameObjectiveList.GetMasterCount();
		UIAllObjList 			= new List<UIObjective>();
		UIActiveObjList 		= new UIObjective[4];

		switch(masterCount)
		{
		case 1:
			// Position 0 is the master and each later i is sub i of master 0, so
			// totalNumOfObjectives includes the master.
			for(int i=0; i<totalNumOfObjectives; i++)
			{
				if(i==0)
				{
					UIObjective obj 			= new UIObjective();
					obj.thisObjectiveInfo 		= objectiveManagerScript.inGameObjectiveList.GetMasterObjInList(0);
					obj.isMaster 				= true;
					obj.masterBranchIndex 		= 0;
					obj.subIndex 				= 0;
					obj.UIAllObjListIndex 		= i;
					UIAllObjList.Add(obj);
				}
				else
				{
					UIObjective obj 			= new UIObjective();
					obj.thisObjectiveInfo 		= objectiveManagerScript.inGameObjectiveList.GetSpecificSubObjectiveOfMaster(0,i);
					obj.isMaster 				= false;
					obj.masterBranchIndex 		= 0;
					obj.subIndex 				= i;
					obj.UIAllObjListIndex 		= i;
					UIAllObjList.Add(obj);
				}
			}
			break;
	
		case 2:
			 	
			// These counts are used as branch lengths that include the master at position 0. For
			// example, 3 and 2 give master 0, sub (0,1), sub (0,2), master 1, sub (1,1).
			int subObjInMaster1					= objectiveManagerScript.inGameObjectiveList.GetSubObjOfMasterCount(0);
			int subObjInMaster2					= objectiveManagerScript.inGameObjectiveList.GetSubObjOfMasterCount(1);

			// this is the master 1 and its children ONLY
			for(int i=0; i<subObjInMaster1; i++)
			{
				if(i==0)
				{
					UIObjective obj 			= new UIObjective();
					obj.thisObjectiveInfo 		= objectiveManagerScript.inGameObjectiveList.GetMasterObjInList(0);
					obj.isMaster 				= true;
					obj.masterBranchIndex 		= 0;
					obj.subIndex 				= 0;
					obj.UIAllObjListIndex 		= i;
					UIAllObjList.Add(obj);
				}
				else
				{
					UIObjective obj 			= new UIObjective();
					obj.thisObjectiveInfo 		= objectiveManagerScript.inGameObjectiveList.GetSpecificSubObjectiveOfMaster(0,i);
					obj.isMaster 				= false;
					obj.masterBranchIndex 		= 0;
					obj.subIndex 				= i;
					obj.UIAllObjListIndex 		= i;
					UIAllObjList.Add(obj);
				}
			}

			// this is the master 2 and its children ONLY
			int start 							= subObjInMaster1;
			// j restarts at 0 for branch 1, so subIndex is branch-local while UIAllObjListIndex
			// continues the global count.
			int j 								= 0;
			for(int i=start; i<(subObjInMaster1+subObjInMaster2); i++)
			{
				if(j==0)
				{
					UIObjective obj 			= new UIObjective();
					obj.thisObjectiveInfo 		= objectiveManagerScript.inGameObjectiveList.GetMasterObjInList(1);
					obj.isMaster 				= true;
					obj.masterBranchIndex 		= 1;
					obj.subIndex 				= 0;
					obj.UIAllObjListIndex 		= i;
					UIAllObjList.Add(obj);
				}
				else
				{
					UIObjective obj 			= new UIObjective();
					obj.thisObjectiveInfo 		= objectiveManagerScript.inGameObjectiveList.GetSpecificSubObjectiveOfMaster(1,j);
					obj.isMaster 				= false;
					obj.masterBranchIndex 		= 1;
					obj.subIndex 				= j;
					obj.UIAllObjListIndex 		= i;
					UIAllObjList.Add(obj);
				}
				j++;
			}
			break;

		default:
			Debug.Log("There are no objectives in inGameObjectiveList in ObjectiveManager to initialize the UIObjectives.");
			break;

		}		// end of switch

		// Only masters are activated here, in list order. Master 0 therefore fills slot 0 (one
		// filled slot) before master 1 fills slot 1 (two filled slots), matching
		// ArrangeActiveObjectives' cases.
		for(int i=0; i<UIAllObjList.Count; i++)
		{
			if(UIAllObjList[i].isMaster)
			{
				ActivateUIObjective(UIAllObjList[i]);
			}
		}
	}		// end of init

}
