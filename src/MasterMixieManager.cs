/*
 * Queues mixies unlocked through achievement events and shows them one at a time in a popup. Awake
 * subscribes to AchievementManager.MixieEarnedEvent and loads the MixieManager asset into a static
 * field other scripts read. OnMixieEarned queues matching unearned mixies; Update takes the head
 * when no popup runs, marks and saves it as earned, and DoMixieEarned fills the popup and starts a
 * coroutine that shows, hides, dequeues and pauses before freeing Update for the next one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MasterMixieManager : MonoBehaviour {
    public static MixieManager thisMixieManager;
    /// <summary>
    /// Mixies waiting to be shown, oldest first; index 0 is the one Update shows next, and it stays
    /// in the list until its popup has closed.
    /// </summary>
    public List<MixieInfo> mixieEarnedQueue = new List<MixieInfo>();

    // these variable are filled in from the prefab
    public GameObject unlockPopup;
    public GameObject unlockImage;
    public GameObject unlockLabel;
    public GameObject unlockSubLabel;
    public float ShowNotificationTime;
    public float TimeBetweenNotifications;

    /// <summary>
    /// Stays true from DoMixieEarned until the popup has closed and the gap wait has ended, so
    /// Update starts no new mixie meanwhile.
    /// </summary>
    [HideInInspector]
    public bool doingMixieEarned = false;


    private MixieInfo mixieBeingDone;
    public static string MixiesAssetPath = "UI/MixieManagerBase";

    void Awake() {
        AchievementManager.MixieEarnedEvent += OnMixieEarned;
        // If the asset is not found an empty instance is made, so the static field is set after
        // Awake either way.
        thisMixieManager = Resources.Load<MixieManager>(MixiesAssetPath);
        if (thisMixieManager == null) {
            thisMixieManager = ScriptableObject.CreateInstance<MixieManager>();
        }
    }

    // A destroyed manager (the scene was left) would otherwise still queue, sound and report.
    void OnDestroy() {
        AchievementManager.MixieEarnedEvent -= OnMixieEarned;
    }

    private void OnMixieEarned(AchievementManager.MixieAchievements earnedAchievement) {
        foreach (MixieInfo thisMixie in thisMixieManager.mixieList) {
            if (thisMixie.achievementEarned == earnedAchievement) {

                // The queue check stops a repeated event from queuing the same mixie twice, since
                // mixieEarned is only set once the mixie reaches the head of the queue in Update.
                if ((!thisMixie.mixieEarned)&&(!mixieEarnedQueue.Contains(thisMixie))) {    
                    Debug.Log(string.Format("Adding Mixie: {0} to queue for unlock.", thisMixie.mixieName));
                    MonoBehaviourSingleton<SoundManager>.Instance.PlaySound(SoundManager.SoundTypes.GS_AchievementEarned, 0);
                    AnalyticsManager.UnlockMixie(thisMixie.mixieType); 
                    mixieEarnedQueue.Add(thisMixie);
                }
            }
        }
    }

    private void DoMixieEarned(MixieInfo thisMixie) {
        doingMixieEarned = true;
        Debug.Log(string.Format("DoMixieEarned Mixie: {0}.",thisMixie.mixieName));
        mixieBeingDone = thisMixie;

        UI2DSprite sprite = unlockImage.GetComponent<UI2DSprite>();
        if (sprite != null) {
            SpriteRenderer thisSpriteRenderer = thisMixie.inGameMixieGameObject.GetComponent<SpriteRenderer>();
            if (thisSpriteRenderer != null) {
                sprite.sprite2D = thisSpriteRenderer.sprite;
            }
        }

        UILabel label = unlockLabel.GetComponent<UILabel>();
        if (label != null) {
            label.text = string.Format("{0} Mixie Unlocked!",thisMixie.mixieName);
        }

        UILabel subLabel = unlockSubLabel.GetComponent<UILabel>();
        if (subLabel != null) {
            subLabel.text = thisMixie.lockedText;
        }


        MonoBehaviourSingleton<SoundManager>.Instance.PlaySoundRandomClip(SoundManager.SoundTypes.GS_AchievementEarned);

        ToggleTween toggleTween = unlockPopup.GetComponent<ToggleTween>();
        if (toggleTween!=null) {
            StartCoroutine(PlayMixieNotification(toggleTween));
        }
    }

    IEnumerator PlayMixieNotification(ToggleTween toggleTween) {

        toggleTween.PlayFowardTweenGroup();
        Debug.Log("PlayFowardTweenGroup.");
        yield return new WaitForSeconds(ShowNotificationTime);
        
        toggleTween.PlayReverseTweenGroup();
        Debug.Log("PlayReverseTweenGroup.");

        bool stillTweening = true;
        while (stillTweening) {

            if (!toggleTween.IsTweening()) {
                // This coroutine removes the finished mixie before its first yield, so it is off
                // the queue before doingMixieEarned is cleared.
                // Waited for, so the next mixie starts only after TimeBetweenNotifications.
                yield return StartCoroutine(PlayMixieNotificationFinished());
                stillTweening = false;
            }
            yield return new WaitForEndOfFrame();
        }
        // Clearing this lets Update take the next queued mixie on its next frame.
        doingMixieEarned = false;
    }

    // this can be called by external code
    public void MixieEarnedDone() {
        StartCoroutine(PlayMixieNotificationFinished());
    }

    IEnumerator PlayMixieNotificationFinished() {
        if (mixieEarnedQueue.Count > 0) {
            // Removes the mixie last passed to DoMixieEarned; the count check skips the call on an
            // empty queue.
            mixieEarnedQueue.Remove(mixieBeingDone);
        }
        Debug.Log(string.Format("Remove from queue Mixie: {0}.",mixieBeingDone.mixieName));

        yield return new WaitForSeconds(TimeBetweenNotifications);
        Debug.Log("doingMixieEarned = false");
    }

    void Update() {
        if (mixieEarnedQueue.Count > 0 && !doingMixieEarned) {
            // Runs once per mixie because DoMixieEarned sets doingMixieEarned in this same frame.
            mixieEarnedQueue[0].mixieEarned = true;
            SaveManager.Instance.SetMixieEarned(mixieEarnedQueue[0].mixieType, true);
            DoMixieEarned(mixieEarnedQueue[0]);
        }
    }
}
