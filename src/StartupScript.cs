using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StartupScript : MonoBehaviour {
    public GameObject levelIntroGameObject;

    void Start() {
        if (Utils.tutorialManager.CheckIfObjPopup()) {
            StartCoroutine(DelayedTweenObjectiveTween());
        }
        else {
            Utils.tutorialManager.CheckForAdditionalIntroPopup();
        }
    }

    //I don't normally do this, but the accelerometer has a little lag and this fixes it.
    IEnumerator DelayedTweenObjectiveTween() {
        // Input is blocked before the 0.5 second wait so no swipe lands before the objective popup
        // appears.
        Utils.swipeManager.DisableInputFromPopup();
        yield return new WaitForSeconds(0.5f);
        levelIntroGameObject.SetActive(true);
        ToggleTween toggleTween = levelIntroGameObject.GetComponent<ToggleTween>();
        toggleTween.PlayFowardTweenGroup();
    }
}
