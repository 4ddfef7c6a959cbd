/*
 * Drives one mixie slot on a selection screen. On each enable it finds the MixieInfo for
 * mixieTypeToHold in the shared mixie list, creates the earned or not-earned prefab with an NGUI
 * sprite under it the first time, sets the name label and applies the earned or unearned anchors.
 * SelectMixie handles a tap: it stops any wobbling slot, marks an earned mixie as viewed and saves
 * that. It then toggles this mixie's tween and info text, or shows the locked text for an unearned
 * one.
 */
using UnityEngine;

public class MixieManagerInterface : MonoBehaviour {
	
	private UI2DSprite NGUISprite;
	private GameObject instantiatedPrefab;
	public UILabel newMixieLabel;
	public GameManager.MixiePieces mixieTypeToHold;
	private MixieInfo mixieInfoToUse;
	public GameObject NGUISpriteRef;	// we need reference to the sprite
	
	public UILabel mixieInfoLabel;
	public UILabel mixieUnlockTitleLabel;
	public UILabel mixieUnlockLabel;
	
	/// <summary>
	/// Relative anchor values from 0 to 1 for this widget's four sides; one set is used while the
	/// mixie is earned, the other while it is not.
	/// </summary>
	[Range(0.0f,1.0f)]
	public float earnedLeftAnchor;
	[Range(0.0f,1.0f)]
	public float earnedRightAnchor;
	[Range(0.0f,1.0f)]
	public float earnedBottomAnchor;
	[Range(0.0f,1.0f)]
	public float earnedTopAnchor;
	[Range(0.0f,1.0f)]
	public float unearnedLeftAnchor;
	[Range(0.0f,1.0f)]
	public float unearnedRightAnchor;
	[Range(0.0f,1.0f)]
	public float unearnedBottomAnchor;
	[Range(0.0f,1.0f)]
	public float unearnedTopAnchor;
	
	void OnEnable()
	{
		newMixieLabel = this.GetComponentInChildren<UILabel>();
		
		//Get the mixieInfo from the list
		int numMixies = MasterMixieManager.thisMixieManager.mixieList.Count;
		// The loop does not stop at a match, so if several entries share the type, the last one is
		// used.
		for(int i = 0; i < numMixies; i++)
		{
			if(MasterMixieManager.thisMixieManager.mixieList[i].mixieType == mixieTypeToHold)
			{
				mixieInfoToUse = MasterMixieManager.thisMixieManager.mixieList[i];
			}
		}
		
		// With no matching entry, the slot keeps its current children, label and anchors.
		if(mixieInfoToUse != null)
		{
			//Instantiate prefab
			if(mixieInfoToUse.mixieEarned)
			{
				if(mixieInfoToUse.earnedMixiePrefab != null)
				{
					// Null checks make creation happen once per component, so repeated enables
					// reuse the existing prefab and sprite.
					if(instantiatedPrefab == null)
					{
						instantiatedPrefab = NGUITools.AddChild(gameObject, mixieInfoToUse.earnedMixiePrefab);
						RandomBlinker blinkerRef = instantiatedPrefab.GetComponent<RandomBlinker>();
						if(blinkerRef != null)
						{
							blinkerRef.mixieType = mixieTypeToHold;
						}
					}
					
					//Instantiate NGUI Sprite as child of that
					if(NGUISprite == null)
					{
						NGUISprite = NGUITools.AddChild(instantiatedPrefab, NGUISpriteRef).GetComponent<UI2DSprite>();
						// Anchored to this object's transform so the sprite follows the slot
						// widget.
						NGUISprite.SetAnchor(this.GetComponent<UIWidget>().transform);
					}
				}
				
				if(newMixieLabel != null)
				{
					// An earned mixie that has not been viewed shows NEW! until SelectMixie marks
					// it viewed, and its name after that.
					if(!mixieInfoToUse.mixieViewed)
					{
						newMixieLabel.enabled = true;
						newMixieLabel.text = "NEW!";	
					}
					else
					{
						newMixieLabel.enabled = true;
						newMixieLabel.text = mixieInfoToUse.mixieName;	
					}
				}
				
				UIWidget thisUIWidget = this.gameObject.GetComponent<UIWidget>();
				thisUIWidget.rightAnchor.relative = earnedRightAnchor;
				thisUIWidget.leftAnchor.relative = earnedLeftAnchor;
				thisUIWidget.bottomAnchor.relative = earnedBottomAnchor;
				thisUIWidget.topAnchor.relative = earnedTopAnchor;
			}
			else
			{
				if(mixieInfoToUse.notEarnedMixiePrefab != null)
				{
					if(instantiatedPrefab == null)  
					{
						instantiatedPrefab = NGUITools.AddChild(gameObject, mixieInfoToUse.notEarnedMixiePrefab);
					}
				
					if(NGUISprite == null)
					{
						NGUISprite = NGUITools.AddChild(instantiatedPrefab, NGUISpriteRef).GetComponent<UI2DSprite>();
						NGUISprite.SetAnchor(this.GetComponent<UIWidget>().transform);
					}
				}
				
				if(newMixieLabel != null)
				{
					newMixieLabel.enabled = true;
					newMixieLabel.text = string.Empty;
				}
				
				UIWidget thisUIWidget = this.gameObject.GetComponent<UIWidget>();
				thisUIWidget.rightAnchor.relative = unearnedRightAnchor;
				thisUIWidget.leftAnchor.relative = unearnedLeftAnchor;
				thisUIWidget.bottomAnchor.relative = unearnedBottomAnchor;
				thisUIWidget.topAnchor.relative = unearnedTopAnchor;
			}
		}
	}
	
	public void SelectMixie()
	{
		// Searches from the grandparent, so the tweens of every sibling slot, this one included,
		// are checked.
		ToggleTween[] allMixieToggleTweenArray = this.transform.parent.parent.GetComponentsInChildren<ToggleTween>();
		foreach(ToggleTween mixiesToggleTween in allMixieToggleTweenArray)
		{
			if(mixiesToggleTween.IsTweening())
			{
				DeactiveMixieTweening(mixiesToggleTween);
			}
		}
		
		Debug.Log (string.Format("{0} Mixie Selected!", mixieInfoToUse.mixieName));
		if(mixieInfoToUse.mixieEarned)
		{
			// The first tap on an earned mixie records it as viewed in both the MixieInfo and the
			// save data, and swaps NEW! for the name.
			if(!mixieInfoToUse.mixieViewed)
			{
				mixieInfoToUse.mixieViewed = true;
				
				SaveManager.Instance.SetMixieViewed(mixieInfoToUse.mixieType, true);
				if(newMixieLabel != null)
				{
					newMixieLabel.text = mixieInfoToUse.mixieName;
				}
				
				MonoBehaviourSingleton<SoundManager>.Instance.PlayButtonPress();
			}
			
			ToggleTween thisMixieToggleTween = this.gameObject.GetComponentInChildren<ToggleTween>();
			// If this mixie's tween still reports running, it is stopped and both text boxes hide.
			// Otherwise the name goes into the {0} of unlockText for the info box, and the forward
			// tween plays.
			if(thisMixieToggleTween != null && thisMixieToggleTween.IsTweening())
			{
				DeactiveMixieTweening(thisMixieToggleTween);
	
				MonoBehaviourSingleton<SoundManager>.Instance.PlayButtonPress();
				HideBothTextBoxes();
			}
			else
			{
				ShowMixieInfoText(string.Format(mixieInfoToUse.unlockText, mixieInfoToUse.mixieName));
				if(thisMixieToggleTween != null)
				{
					thisMixieToggleTween.PlayFowardTweenGroup();
				}
				
				MonoBehaviourSingleton<SoundManager>.Instance.PlaySound(SoundManager.SoundTypes.LS_MixieTouched);
			}
		}
		else
		{
			// An unearned mixie reacts only when it has locked text.
			if(mixieInfoToUse.lockedText != string.Empty)
			{
				ShowUnlockText(mixieInfoToUse.lockedText);
				MonoBehaviourSingleton<SoundManager>.Instance.PlayButtonPress();
			}
		}
	}
	
	private void ShowUnlockText(string unlockText)
	{
		// The info box and the unlock boxes are shown one at a time; showing one side hides the
		// other.
		mixieInfoLabel.gameObject.SetActive(false);
		mixieInfoLabel.text = string.Empty;
		
		mixieUnlockTitleLabel.gameObject.SetActive(true);
		mixieUnlockLabel.gameObject.SetActive(true);
		mixieUnlockLabel.text = unlockText;
	}

	private void ShowMixieInfoText(string mixieInfoText)
	{
		mixieInfoLabel.gameObject.SetActive(true);
		mixieInfoLabel.text = mixieInfoText;
		
		mixieUnlockTitleLabel.gameObject.SetActive(false);
		mixieUnlockLabel.gameObject.SetActive(false);
		mixieUnlockLabel.text = string.Empty;
	}
	
	private void HideBothTextBoxes()
	{
		mixieInfoLabel.gameObject.SetActive(false);
		mixieUnlockTitleLabel.gameObject.SetActive(false);
		mixieUnlockLabel.gameObject.SetActive(false);
	}
	
	//Method for deactivating mixie tweening (useful for tutorials and such)
	private void DeactiveMixieTweening( ToggleTween mixiesToggleTween)
	{
		// Stops the rotation tween and zeroes the rotation. It then plays the reverse group on the
		// first ToggleTween found on this object or its children, which can be the same component.
		if(mixiesToggleTween.IsTweening())
		{
			TweenRotation thisTweenRotation = mixiesToggleTween.gameObject.GetComponent<TweenRotation>();
			if(thisTweenRotation != null)
			{
				mixiesToggleTween.gameObject.GetComponent<TweenRotation>().enabled = false;
			}
			mixiesToggleTween.gameObject.transform.rotation = Quaternion.Euler(Vector3.zero);
			
			ToggleTween childTween = mixiesToggleTween.gameObject.GetComponentInChildren<ToggleTween>();
			if(childTween != null)
			{
				childTween.PlayReverseTweenGroup();
			}
		}
	}
}
