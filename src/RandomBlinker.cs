/*
 * Gives a sprite a randomized idle animation each time it is enabled. OnEnable caches the
 * renderer, the starting sprite and the animator, then starts one looping coroutine chosen by
 * mixieType. Reptilly pieces fire a random left or right lick trigger, and every other type fires
 * a doBlink and unBlink pair. SwitchToBlink and SwitchOutOfBlink swap the sprite directly. Both
 * loops run only while blinking is true.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class RandomBlinker : MonoBehaviour
{

    public bool blinking;

    Animator thisAnimator;
    SpriteRenderer thisSpriteRenderer;

    public Sprite blinkSprite;
    /// <summary>
    /// Captured on enable so SwitchOutOfBlink can put back the sprite the object had at that
    /// moment.
    /// </summary>
    Sprite origSprite;

    /// Min and max time in seconds to wait before changing the blink state
    public float maxWaitForBlink = 10.0f;
    /// <summary>
    /// Float Range includes both ends, so each cycle waits anywhere from 1 to 10 seconds with these
    /// defaults.
    /// </summary>
    public float minWaitForBlink = 1.0f;

    // Min and max duration of the blink
    public float minDuration = 0.1f;
    public float maxDuration = 1f;

    [HideInInspector]
    public GameManager.MixiePieces mixieType;


    void OnEnable()
    {
        thisSpriteRenderer = GetComponent<SpriteRenderer>();
        origSprite = thisSpriteRenderer.sprite;
        thisAnimator = GetComponent<Animator>();

        // blinking is set before each coroutine starts because both loops exit as soon as it is
        // false.
        switch (mixieType)
        {
            case GameManager.MixiePieces.Reptilly:
                blinking = true;
                StartCoroutine(DoReptillyBlink());
                break;

            default:
                blinking = true;
                StartCoroutine(DoRegularBlink());
                break;
        }
    }


    public IEnumerator DoRegularBlink()
    {
        while (blinking)
        {
            yield return new WaitForSeconds(UnityEngine.Random.Range(minWaitForBlink, maxWaitForBlink));
            thisAnimator.SetTrigger("doBlink");
            // The eyes stay shut for a fresh random span, 0.1 to 1 second by default, before the
            // unBlink trigger.
            yield return new WaitForSeconds(UnityEngine.Random.Range(minDuration, maxDuration));
            thisAnimator.SetTrigger("unBlink");
        }
    }

    public IEnumerator DoReptillyBlink()
    {
        while (blinking)
        {
            //Pick left or right
            // Range with int arguments excludes the max, so this yields only 0 or 1.
            var leftOrRight = UnityEngine.Random.Range(0, 2);

            yield return new WaitForSeconds(UnityEngine.Random.Range(minWaitForBlink, maxWaitForBlink));
            switch (leftOrRight)
            {
                case 0:
                    thisAnimator.SetTrigger("doRightLick");
                    break;
                case 1:
                    thisAnimator.SetTrigger("doLeftLick");
                    break;
            }
        }

    }

    public void SwitchToBlink()
    {
        thisSpriteRenderer.sprite = blinkSprite;
    }

    public void SwitchOutOfBlink()
    {
        switch (mixieType)
        {
            case GameManager.MixiePieces.Reptilly:
                // Reptilly never swaps sprites, so there is nothing to restore.
                break;

            default:
                // The sprite is reassigned only if a blink actually changed it.
                if (thisSpriteRenderer.sprite != origSprite)
                {
                    thisSpriteRenderer.sprite = origSprite;
                }
                break;

        }

    }
}
