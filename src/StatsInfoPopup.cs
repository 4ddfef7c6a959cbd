/*
 * Refills the stats labels from SaveManager each time the popup is enabled, including the high
 * scores for both grid sizes.
 */
using UnityEngine;

public class StatsInfoPopup : MonoBehaviour 
{
	public UILabel GamesPlayedLabel;
	public UILabel HoursPlayedLabel;
	public UILabel LongestComboLabel;
	public UILabel TotalMergesLabel;
	public UILabel MovesMadeLabel;
	public UILabel Highscore4x4Label;
	public UILabel Highscore5x5Label;

	void OnEnable()
	{
		GetStats();
	}

	public void GetStats()
	{
		SaveManager saveManager = SaveManager.Instance;
		int gamesPlayed = saveManager.GetNumberOfGamesPlayed();
		// Divides the stored total by 60 to show hours: 90 becomes 1.5.
		float hoursPlayed =saveManager.GetToTotalTimePlayed() / 60f;
		int longestCombo = saveManager.GetLongestCombo();
		int totalMerges = saveManager.GetTotalMerges();
		int movesMade = saveManager.GetTotalMoves();

		long highscore_4x4 = saveManager.LoadHighScore( LeaderboardManager.GridSize.leaderboard_4x4_grid );
		long highscore_5x5 = saveManager.LoadHighScore( LeaderboardManager.GridSize.leaderboard_5x5_grid );

		GamesPlayedLabel.text = gamesPlayed.ToString();
		// n1 gives one decimal place with culture group separators, e.g. 1234.56 shows as 1,234.6
		// in an English culture.
		HoursPlayedLabel.text = hoursPlayed.ToString( "n1" );
		LongestComboLabel.text = longestCombo.ToString();
		TotalMergesLabel.text = totalMerges.ToString();
		MovesMadeLabel.text = movesMade.ToString();
		Highscore4x4Label.text = highscore_4x4.ToString();
		Highscore5x5Label.text = highscore_5x5.ToString();

	}
}
