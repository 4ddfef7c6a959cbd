using UnityEngine;

public class ReturnToLevelSelect : MonoBehaviour
{
    //the return to lvl select method is called in the prefab on end game - return to lvl select or main
    //menu button.
    public void ReturnToLevelSelection()
    {
        // Mode2048 saves its board and returns to scene 0 without any heart check. Other modes may
        // lose a heart before level select.
        if (Utils.gameManager.Mode2048)
        {
            Utils.gameManager.SaveGameState();
            //send analytics that it is the same level
            AnalyticsManager.GoToLandingScreen(Application.loadedLevelName);
            Application.LoadLevel(0);
        } else{
            LoseHeartCheck();
            Application.LoadLevel("Level_Selection");
        }
    }

    //the to load the current level without updating score in save file
    //when the player does not get a high score but still wants to try again
    public void ClearBoardReloadLevel()
    {
        //destroy all the nodes in the board no fancy animations this is used when the player fails to complete a game
        //and the game needs to be reset.
        Utils.swipeManager.DisableAllInput();
        // The input is disabled first so no swipe reaches the board while it is being cleared.
        Utils.gameManager.GetComponent<EndGameAnimation>().GameBoardClearAnim(false);
        
    }
    //reloads current level when player clicks "try again" on endgame windows
    public void ReloadCurrentLevel()
    {
        Utils.swipeManager.DisableAllInput();
        if (!Utils.gameManager.Mode2048)
        {
            LoseHeartCheck();
        }
        //send analytics event that they restarted
        AnalyticsManager.RestartGame(Application.loadedLevelName);
        Application.LoadLevel(Application.loadedLevelName);
        // This call comes after LoadLevel, and it still runs in this frame because the load
        // happens later.
        Utils.gameManager.RestartLevelRemoveSavedState();
    }

    private void LoseHeartCheck()
    {
        //check if you won or lost
        if (!Utils.gameManager.HasPlayerWon)
        {
            HeartManager.Instance.PlayerLosesHeart();
        }
    }

}
