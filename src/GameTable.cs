/*
 * Holds static values shared across scenes: leaderboard and feature IDs, ad settings, and the
 * PlayerPrefs keys that store the best score for each mode.
 */
using UnityEngine;

public class GameTable : MonoBehaviour {
	public static string GameEndresId = "jp.lorrono.chuuni_scoreboard1";
	public static string GameNightMare = "jp.lorrono.chuuni_scoreboard2";
	public static string GameNormalId = "YOUR_LEADERBOARD_ID_NORMAL"; 
	public static string GameHardId = "YOUR_LEADERBOARD_ID_HARD";
	
	public static string[] RankingId = new string[2] {"YOUR_LEADERBOARD_ID_NORMAL","YOUR_LEADERBOARD_ID_HARD"};

	public static string[] LocalGameScore = new string[2] {"BestScore1.3","CrimaxScore1.0"};
	
	public static string AidId = "YOUR_AID_MEDIA_CODE";
	
	/// <summary>
	/// GameDateNew and CrimaxDateNew are read in PlayerStatus.Start and written in
	/// GameResultScript, and they match the two LocalGameScore entries.
	/// </summary>
	public static string GameDateNew = "BestScore1.3";
	public static string CrimaxDateNew = "CrimaxScore1.0";
	public static string GameDateOld = "BestScore";
	
	public static string NendId = "YOUR_NEND_API_KEY";
	public static int NendKey = 0;
	
	public static string GameFeatId = "jp.jaousingan.endles";
	public static string GameFeatNightMareId = "jp.jaoushingan.nightmare";

}
