using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Attach this script to a root gameobject, and this will enable tweening on all 
/// child tween objects under that root.
/// 
/// Hook up the OnClick() of a button to GameMenus's Toggle() to tween.
/// </summary>
public class ToggleTween : MonoBehaviour {

    public int ForwardTweenGroup;
    public int ReverseTweenGroup;

    // If this object should disable it's gameobject after finished with tweening in
    [HideInInspector]
    public bool disableAfterReserve = false;

    // Optional - should this object reset tween state to beginning the play from scratch
    public bool resetAfterPlay = true;

	// Is this the forward or reverse tween action
    private bool isForward = true;

	// Toggle the menu - doesn't matter if expanding or collapsing
	public void Toggle()
	{
        // Toggle plays whichever group isForward points at, then flips it.
        PlayTweens();
	}

    public void PlayFowardTweenGroup()
    {
        isForward = true;
        PlayTweens();
    }

    public void PlayReverseTweenGroup()
    {
        isForward = false;
        PlayTweens();
    }

    private void PlayTweens()
    {
        // Enable the root gameobject if it isn't already active
        ActivateObjectOnStart();

        // Tweens are collected on each call, so children added later are included. Inactive
        // children are not found.
        UITweener[] tweens = gameObject.GetComponentsInChildren<UITweener>();
        List<UITweener> allTweens = new List<UITweener>(tweens);

        // grab the tweens by group
        if (isForward)
        {
            for (int i = 0; i < allTweens.Count; i++)
            {
                var tween = allTweens[i];

                if ((tween.tweenGroup == ForwardTweenGroup) && !tween.IsPlaying)
                {
                    NGUITools.CheckTweenForChangingPivot(tween);
                    PlayTween(tween);
                }
            }
        }
        else
        {
            // The reverse group is walked back to front. Tweens that are already playing are
            // skipped in both directions.
            for (int i = allTweens.Count - 1; i >= 0; i--)
            {
                var tween = allTweens[i];

                if ((tween.tweenGroup == ReverseTweenGroup) && !tween.IsPlaying)
                {
                    NGUITools.CheckTweenForChangingPivot(tween);
                    PlayTween(tween);
                }
            }
        }

		// 'Toggle' the check var
        isForward = !isForward;
    }

    public bool IsTweening()
    {
        UITweener[] tweens = gameObject.GetComponentsInChildren<UITweener>();
        List<UITweener> allTweens = new List<UITweener>(tweens);
        for (int i = allTweens.Count - 1; i >= 0; i--)
        {
            if (allTweens[i].IsPlaying)
            {
                return true;
            }
        }

        return false;
    }

	// Play a found tween
    private void PlayTween(UITweener tween)
    {
        if (resetAfterPlay)
        {
            // Play is called once before ResetToBeginning so the tween is set to forward first,
            // then it restarts from its start values.
            tween.Play(true);
            tween.ResetToBeginning();
        }

        tween.Play(true);
    }

	// Make sure that the gameobject is enabled so that tweening an occur
    private void ActivateObjectOnStart()
    {
        // Inactive objects cannot run tweens, and reverse tweens reactivate the object too.
        gameObject.SetActive(true);
    }

    private void DeactivateObjectOnReverseEnd()
    {
        if (!isForward)
        {
            if (gameObject.activeSelf)
            {
                gameObject.SetActive(false);
            }
        }
    }
}
