/*
 * Prompts for an app rating on some game starts. Start reads the saved games-played count, and if
 * the reminder is enabled it opens an Android rate dialog. The dialog's result either opens the
 * rating page, keeps reminders on, or turns them off.
 */
using UnityEngine;

public class RateAppPopup : MonoBehaviour
{
    public string rateText;
    public string rateUrl;

    public int numberOfGamesPlayedPerReminder;
    private AndroidRateUsPopUp rate;

	void Start()
    {
        int gamesPlayed = SaveManager.Instance.GetNumberOfGamesPlayed();
        // With an interval of 5, games 5, 10 and 15 prompt, and a count of 0 never does. The
        // interval must be nonzero, since % by zero throws.
        if (gamesPlayed != 0 && gamesPlayed % numberOfGamesPlayedPerReminder == 0)
        {
            bool isAppRateReminderEnabled = SaveManager.Instance.IsAppRateReminderEnabled();
            if (isAppRateReminderEnabled)
            {
                Debug.Log("Reminding player to rate the game!");
                RateApp();
            }
            else
            {
                Debug.Log("Play has declined to rate the game!");
            }
        }
    }

    public void RateApp()
    {
        rate = AndroidRateUsPopUp.Create("Rate Us", rateText, rateUrl);
        rate.OnComplete += onRatePopUpClose;
    }

    void onRatePopUpClose(AndroidDialogResult result)
    {
        // Unsubscribing first means the handler runs once for each popup.
        rate.OnComplete -= onRatePopUpClose;

        switch (result)
        {
            case AndroidDialogResult.RATED:
                Debug.Log("Rate button pressed");
                AndroidNativeUtility.OpenAppRatingPage(rateUrl);
                break;
            case AndroidDialogResult.REMIND:
                Debug.Log("Remind button pressed");
                SaveManager.Instance.EnableAppRateReminder();
                break;
            case AndroidDialogResult.DECLINED:
                Debug.Log("Decline button pressed");
                SaveManager.Instance.DisableAppRateReminder();
                break;
        }
    }
}
