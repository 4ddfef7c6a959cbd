/*
 * Pulses a scale tween on the page-return button of the current theme while any mixie in the
 * shared list is earned but not yet viewed, and stops it once none is. A theme change disables the
 * old tween, clears notifying and picks the new theme's tween so the check restarts on it.
 */
using UnityEngine;
using System.Collections.Generic;

public class MixieStatusUpdater : MonoBehaviour {
    private bool notifying = false;
    private TweenScale tweenToUse;
    private List<MixieInfo> theMixieInfoList; 

    public GameObject page2ToPage1ButtonDarkTheme;

    public GameObject page2ToPage1ButtonLightTheme;

    private ThemeManager.Themes currentTheme;

    void Start() {
        currentTheme = ThemeManager.theme;
        // Same list object MasterMixieManager loads in Awake, so earned flags set there are seen
        // here; that Awake must have run first.
        theMixieInfoList = MasterMixieManager.thisMixieManager.mixieList;
        GetTweenToUse();
    }

    // Update is called once per frame
    void Update() {
        if (currentTheme != ThemeManager.theme) {
            if (tweenToUse != null) {
                tweenToUse.enabled = false;
            }
            notifying = false;
            currentTheme = ThemeManager.theme;
            GetTweenToUse();
        }

        if (tweenToUse != null) {
            if (!notifying) {
                if (CheckIfMixieNotificationNeeded()) {
                    tweenToUse.PlayForward();
                    notifying = true;
                }
            }
            else if (notifying) {
                if (!CheckIfMixieNotificationNeeded()) {
                    tweenToUse.enabled = false;
                    notifying = false;
                }
            }
        }
    }

    /// <summary>
    /// Returns at the first earned, unviewed mixie; an empty list gives false.
    /// </summary>
    public bool CheckIfMixieNotificationNeeded() {
        for(int i =0; i< theMixieInfoList.Count; i++ ) {
            if(theMixieInfoList[i].mixieEarned && !theMixieInfoList[i].mixieViewed){
                return true;
            }
        }
        return false;
    }

    private void GetTweenToUse() {
        if (currentTheme == ThemeManager.Themes.Dark) {
            tweenToUse = page2ToPage1ButtonDarkTheme.GetComponentInChildren<TweenScale>();
        }
        else {
            tweenToUse = page2ToPage1ButtonLightTheme.GetComponentInChildren<TweenScale>();
        }
    }
}
