/*
 * Keeps run state in static fields so other scripts and later scenes can read it without a
 * reference. Awake caches the score label. Start loads the best score for the mode chosen by
 * CrimaxFlg and resets the per-run counters.
 */
using UnityEngine;

public class PlayerStatus : MonoBehaviour {
	public GameObject Text;
	public static bool GameOverFlg;
	private static TextMesh ScoreText;
	public static bool PauseFlg;
	public static int score = 0;
	
	public static int bonus;
	public static int bestScore;
	public static float NowGage;
	public static bool CountGageFlg;
	public static bool NextFLg;
	public static int SocreTotal;
	
	public static bool SlowMode;
	public static bool SlowButton;
	public static float SlowTime;
	
	public static string DeviceLangage;
	public static bool CrimaxFlg;
	
	public static bool LogIn;
	
	public void Awake() {
		ScoreText = Text.GetComponent<TextMesh>();
	}
	public void Start() {
		if(CrimaxFlg) {
			bestScore = PlayerPrefs.GetInt(GameTable.CrimaxDateNew,0);
		} else {
			bestScore = PlayerPrefs.GetInt(GameTable.GameDateNew,0);
		}
		SlowMode = false;
		SlowButton = false;
		SocreTotal = 0;
		NextFLg = false;
		bonus = 0;
		score = 0;
		NowGage = 0f;
		SlowTime = 2f;
		GameOverFlg = false;
		PauseFlg = false;
		SlowMode = false;
		SlowButton = false;
	}
	/// <summary>
	/// Relies on Awake having set the static ScoreText. In slow mode the score still rises but the
	/// gauge does not fill.
	/// </summary>
	public static void ScorePluce() {
		if(!SlowMode) {
			NowGage++;
			CountGageFlg = true;
		}
		score++;
		ScoreText.text = score.ToString();
		
		
		
	}
}
