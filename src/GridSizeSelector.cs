/*
 * Runs the menu where the player picks a 4x4 or 5x5 grid and starts a game. The gridSize field
 * holds the current choice, is read from and written to SaveManager, and is used by every action
 * below. SetGridSize greys out the button for the current size, enables the other, and shows
 * Resume only when a saved game exists for that size. Starting a 5x5 game needs the grid to be
 * unlocked or a saved 5x5 game; otherwise the unlock popup opens, and a successful purchase
 * reported through the static ProductGrid5x5Updated event hides it.
 */
using UnityEngine;
using ChartboostSDK;

public class GridSizeSelector : MonoBehaviour
{
    public UIButton Grid4x4Button;
    public UIButton Grid5x5Button;
    public UIButton ShowVideoButton;

    public Color ButtonLabelColorDisabled;
    public Color ButtonLabelColorEnabled;

    public UILabel Grid4x4HighScoreLabel;
    public UILabel Grid5x5HighScoreLabel;

    public LoadScene Grid4x4Scene;
    public LoadScene Grid5x5Scene;
    public LoadScene TutorialScene;

    public GameObject GridPopup;

    public UIButton ResumeButton;

    /// <summary>
    /// The current selection, set by InitGrid and by the toggle and select methods.
    /// CheckResumeButton, LoadScene and LoadSceneNewGame all read it, so it must be set before they
    /// run.
    /// </summary>
    private LeaderboardManager.GridSize gridSize;

    private static bool isVideoCached = false;

    private void Awake()
    {
        // The event is static, so it outlives this object; the matching removal in OnDestroy keeps
        // a destroyed selector from being called.
        InAppPurchaseManager.ProductGrid5x5Updated += InAppPurchaseManager_ProductGrid5x5Updated;
        InitRewardVideoButton();
        InitGrid();
    }

    private void OnEnable()
    {
        // Reloads the saved size and both high scores every time the object is re-enabled, so the
        // menu reflects changes made while it was hidden.
        InitGrid();
    }

    private void OnDestroy()
    {
        InAppPurchaseManager.ProductGrid5x5Updated -= InAppPurchaseManager_ProductGrid5x5Updated;
    }

    private void InitRewardVideoButton()
    {
        if (ShowVideoButton != null)
        {
            // The button is enabled only when Chartboost reports a rewarded video ready at the
            // default location.
            ShowVideoButton.isEnabled = ChartboostSDK.Chartboost.hasRewardedVideo(CBLocation.Default);

            if (ShowVideoButton.isEnabled)
            {
                Debug.Log("Reward Button Enabled!");
            }
            else
            {
                Debug.Log("Reward Button Disabled!");
            }
        }
    }

    private void InitGrid()
    {
        gridSize = SaveManager.Instance.LoadGridSize();
        SetGridSize(gridSize);

        Grid4x4HighScoreLabel.text = SaveManager.Instance.LoadHighScore(LeaderboardManager.GridSize.leaderboard_4x4_grid).ToString();
        Grid5x5HighScoreLabel.text = SaveManager.Instance.LoadHighScore(LeaderboardManager.GridSize.leaderboard_5x5_grid).ToString();

        AnalyticsManager.GridInitialized(gridSize);
    }

    public void ToggleGrid()
    {
        // Flips between the two sizes. Any other value hits default and is saved and reapplied
        // unchanged.
        switch (gridSize)
        {
            case LeaderboardManager.GridSize.leaderboard_4x4_grid:
                gridSize = LeaderboardManager.GridSize.leaderboard_5x5_grid;
                break;

            case LeaderboardManager.GridSize.leaderboard_5x5_grid:      
                gridSize = LeaderboardManager.GridSize.leaderboard_4x4_grid;
                break;

            default:
                break;
        }

        // Saving the size here is what lets InitGrid restore the same choice on the next load.
        SaveManager.Instance.SaveGridSize(gridSize);
        SetGridSize(gridSize);

    }

    public void SelectGrid4x4() {
        gridSize = LeaderboardManager.GridSize.leaderboard_4x4_grid;
        SaveManager.Instance.SaveGridSize(gridSize);
        SetGridSize(gridSize);
    }

    public void SelectGrid5x5() {
        gridSize = LeaderboardManager.GridSize.leaderboard_5x5_grid;
        SaveManager.Instance.SaveGridSize(gridSize);
        SetGridSize(gridSize);
    }

    public void BuyGrid5x5() {
        AnalyticsManager.ClickedOnBuyGrid5x5();
        InAppPurchaseManager.purchase(InAppPurchaseManager.Products.grid_5x5.ToString());
    }

    private void InAppPurchaseManager_ProductGrid5x5Updated(bool isPurchased)
    {
        Debug.Log(string.Format("Grid 5x5 Purchased = {0}!", isPurchased));

        if (Grid5x5HighScoreLabel != null)
        {
            if (isPurchased)
            {
                Debug.Log("Remove grid popup.");
                GridPopup.gameObject.SetActive(false);
            }
            else {
                Debug.Log("Set back to buy because purchase canceled!");
            }
        }
    }

    /// <summary>
    /// The parameter hides the field, but CheckResumeButton reads the field. Every caller passes
    /// the field, so both always agree.
    /// </summary>
    void SetGridSize(LeaderboardManager.GridSize gridSize)
    {
        // The active size's button is disabled so it can't be chosen again. For example, with a
        // saved 4x4 choice, the 4x4 label takes ButtonLabelColorDisabled and the 5x5 button is
        // clickable.
        switch (gridSize)
        {
            case LeaderboardManager.GridSize.leaderboard_4x4_grid:
                DisableButton(Grid4x4Button);
                EnableButton(Grid5x5Button);
                break;

            case LeaderboardManager.GridSize.leaderboard_5x5_grid:
                DisableButton(Grid5x5Button);
                EnableButton(Grid4x4Button);
                break;

            default:
                break;
        }

        AnalyticsManager.GridToggled(gridSize);

        CheckResumeButton();
    }

    private void DisableButton(UIButton button)
    {
        // Searches the button's own object and its children. A button with no label only has
        // isEnabled changed.
        UILabel buttonLabel = button.gameObject.GetComponentInChildren<UILabel>();

        if (buttonLabel != null)
        {
            buttonLabel.color = ButtonLabelColorDisabled;
        }

        button.isEnabled = false;
    }

    private void EnableButton(UIButton button)
    {
        UILabel buttonLabel = button.gameObject.GetComponentInChildren<UILabel>();

        if (buttonLabel != null)
        {
            buttonLabel.color = ButtonLabelColorEnabled;
        }

        button.isEnabled = true;
    }

    public void CheckResumeButton()
    {
        if (ResumeButton != null)
        {
            bool gameStateSaved = SaveManager.Instance.IsSavedStateExists(gridSize);
            ResumeButton.gameObject.SetActive(gameStateSaved);
        }
    }

    public void LoadSceneNewGame()
    {
        // Drops the saved-state marker for the current size, then loads through the same path as
        // LoadScene.
        SaveManager.Instance.RemoveSavedStateMarker(gridSize);
        LoadScene();
    }

    public void LoadScene()
    {
        switch (gridSize)
        {
            case LeaderboardManager.GridSize.leaderboard_4x4_grid:

                // Until the tutorial is marked complete, the tutorial scene loads with the 4x4
                // scene name as its follow-up; after that, the game loads directly.
                if (!SaveManager.Instance.GetTutorialStatus2048())
                {
                    Grid4x4Scene.LoadTutorialWithReferenceToGameScene(TutorialScene.SceneToLoadName);
                }
                else
                {
                    Grid4x4Scene.Load();
                }

                break;

            case LeaderboardManager.GridSize.leaderboard_5x5_grid:

                // An existing 5x5 save opens even when the grid isn't unlocked.
                if (SaveManager.Instance.Is5x5GridEnabled() || SaveManager.Instance.IsSavedStateExists(LeaderboardManager.GridSize.leaderboard_5x5_grid))
                {
                    Load5x5GridScene();
                }
                else
                {
                    // Rechecks video availability just before the unlock popup is shown.
                    InitRewardVideoButton();

                    ToggleTween questionPanelTween = GridPopup.GetComponent<ToggleTween>();

                    if (questionPanelTween != null)
                    {
                        questionPanelTween.PlayFowardTweenGroup();
                    }
                }

                break;

            default:
                break;
        }
    }

    public void Load5x5GridScene()
    {
        // Skips the unlock check in LoadScene; only the tutorial status decides which scene loads.
        if (!SaveManager.Instance.GetTutorialStatus2048())
        {
            Grid5x5Scene.LoadTutorialWithReferenceToGameScene(TutorialScene.SceneToLoadName);
        }
        else
        {
            Grid5x5Scene.Load();
        }
    }
}
