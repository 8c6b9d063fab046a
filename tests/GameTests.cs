/*
 * Drives the Unity game through a text-command host and checks what it does, one test at a time.
 * Boot clears the scene, resets shared static state and loads the Start scene. Play and Finish
 * build on Boot to reach a run or the result screen. Each test then sends commands through
 * Program.Run or steps single frames with Host.Frame. It checks scene names, object counts,
 * PlayerStatus fields, PlayerPrefs and console text, where sound, ad, sign-in and leaderboard
 * calls show up as lines.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

// The game keeps static state, so its tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the game afresh from the start's first scene and drives it with the start's commands.</summary>
public class GameTests {
	/// <summary>
	/// Collects all console output for the test; xUnit builds a new instance per test, but repeated
	/// Boot calls within one test keep adding to it, so a Contains check can match text from an
	/// earlier boot.
	/// </summary>
	StringWriter said = new StringWriter();

	/// <summary>
	/// Output is redirected first so messages printed while the Start scene loads are captured; the
	/// optional level is loaded only after Start has run one frame.
	/// </summary>
	void Boot(string level = null, SystemLanguage language = SystemLanguage.English) {
		Console.SetOut(said);
		// Removes every object left by the previous test, since scenes and static state outlive a
		// test.
		foreach (Transform t in Object.FindObjectsOfType(typeof(Transform))) Object.Destroy(t.gameObject);
		// A test that stops during slow motion would otherwise leave the next one running at 0.2
		// speed.
		Time.timeScale = 1;
		PlayerStatus.LogIn = false;
		Application.systemLanguage = language;
		Program.Register();
		Application.LoadLevel("Start");
		// One frame lets the freshly loaded scene run its startup code before any command arrives.
		Host.Frame();
		if (level != null) {
			Application.LoadLevel(level);
			Host.Frame();
		}
	}

	/// <summary>
	/// Commands run strictly in the order given, so "tap" after "wait" sees the state the wait
	/// produced.
	/// </summary>
	void Run(params string[] commands) { foreach (var command in commands) Program.Run(command); }

	/// <summary>From the title into a run of the given mode ("Start" or "NightMare").</summary>
	void Play(string mode = "Start") {
		Boot("GameTitleEn");
		Run("tap " + mode);
	}

	/// <summary>A run of the given mode ended with the given score, through the count-up to the result screen.</summary>
	void Finish(string mode, int score, SystemLanguage language = SystemLanguage.English) {
		// Japanese picks the Japanese title scene, whose run and result scenes lack the "En"
		// suffix.
		Boot(language == SystemLanguage.Japanese ? "GameTitle" : "GameTitleEn", language);
		// The short wait lets the main scene start before its status is overwritten.
		Run("tap " + mode, "wait 0.1");
		// Score and game over are set directly instead of waiting for a hit; the first ResultPanel
		// tap skips the count-up and the second opens the result scene.
		PlayerStatus.score = score;
		PlayerStatus.GameOverFlg = true;
		Run("wait 0.1", "tap ResultPanel", "tap ResultPanel");
	}

	static bool WaitFor(Func<bool> condition, float seconds) {
		// Steps at most seconds × 60 frames, taking 60 frames per second, and stops early once the
		// condition holds; 5 seconds allows up to 300 frames. The final check means false only on
		// timeout.
		for (int i = 0; i < seconds * 60 && !condition(); i++) Host.Frame();
		return condition();
	}

	/// <summary>
	/// Names are matched exactly, so copies made at run time must be counted with Unity's "(Clone)"
	/// suffix.
	/// </summary>
	static int Count(string name) { return Object.FindObjectsOfType(typeof(Transform)).Count(t => t.name == name); }
	static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }
	/// <summary>
	/// Tests disable this collider so projectiles pass through the player and the run goes on.
	/// </summary>
	static Collider PlayerBox() { return GameObject.Find("Player").collider; }
	static float X(string name) { return GameObject.Find(name).transform.position.x; }

	[Fact]
	public void SplashSignsInAndGoesToTheTitle() {
		Boot();
		// The splash stays up past 1.9 seconds and has moved on by 2.1.
		Run("wait 1.9");
		Assert.Equal("Start", Application.loadedLevelName);
		Run("wait 0.2");
		Assert.Equal("GameTitleEn", Application.loadedLevelName);
		Assert.Contains("login: True", said.ToString());
		Assert.Contains("appC: started", said.ToString());
		Assert.Contains("GameFeat: started", said.ToString());
		Boot(null, SystemLanguage.Japanese);
		// A tap skips the splash wait, and Japanese leads to the title scene without the "En"
		// suffix.
		Run("tap Splash");
		Assert.Equal("GameTitle", Application.loadedLevelName);
	}

	[Fact]
	public void TitleStartsEitherModeAndShowsTheBoards() {
		// A stored climax best shows up as the value sent to the hard leaderboard.
		PlayerPrefs.SetInt(GameTable.CrimaxDateNew, 4200);
		Boot("GameTitleEn");
		Run("wait 0.1", "tap Ranking");
		Assert.Contains("loops title at volume 0.2", said.ToString());
		Assert.Contains("nend: banner shown", said.ToString());
		Assert.Contains("YOUR_LEADERBOARD_ID_HARD: 4200", said.ToString());
		Run("tap Start");
		Assert.Contains("nend: banner hidden", said.ToString());
		Assert.Equal("GameMainEn", Application.loadedLevelName);
		// CrimaxFlg marks climax mode: false for "Start", true for "NightMare".
		Assert.False(PlayerStatus.CrimaxFlg);
		Play("NightMare");
		Assert.Equal("GameMainEn", Application.loadedLevelName);
		Assert.True(PlayerStatus.CrimaxFlg);
	}

	[Fact]
	public void SwipesMoveThePlayerOneLaneAndJumpsComeBack() {
		Play();
		Run("swipe right", "wait 0.2");
		// One lane is 1.5 units wide; the last argument compares to three decimals.
		Assert.Equal(1.5, X("Player"), 3);
		// The second swipe comes while the first move runs, and follows it.
		Run("swipe left", "swipe left", "wait 0.3");
		// Right then left twice ends one lane left of centre, so the queued swipe was not lost.
		Assert.Equal(-1.5, X("Player"), 3);
		var root = GameObject.Find("PlayerRoot").transform;
		Run("swipe up", "wait 0.2");
		// A jump lifts PlayerRoot above 0.5, and by about 0.7 seconds it is back at 0; a down
		// swipe drops it below -0.5.
		Assert.True(root.position.y > 0.5);
		Run("wait 0.5");
		Assert.Equal(0, root.position.y, 3);
		Run("swipe down", "wait 0.2");
		Assert.True(root.position.y < -0.5);
	}

	[Fact]
	public void ShortSwipesAndMovesPastTheEdgeAreDropped() {
		Play();
		var middle = new Vector3(240, 400, 0);
		// A drag of 30 pixels is too short to count, while 31 moves one lane.
		Host.Touch(middle, middle + new Vector3(30, 0, 0));
		Run("wait 0.2");
		Assert.Equal(0, X("Player"), 3);
		Host.Touch(middle, middle + new Vector3(31, 0, 0));
		// At the right lane, a further swipe right is dropped, so one swipe left returns to the
		// middle.
		Run("wait 0.2", "swipe right", "wait 0.2");
		Assert.Equal(1.5, X("Player"), 3);
		Run("swipe left", "wait 0.2");
		Assert.Equal(0, X("Player"), 3);
	}

	[Fact]
	public void ProjectilesComeOnTimeAndScoreWhenTheyLeave() {
		Play();
		PlayerBox().enabled = false;
		// The first projectile comes between 1.9 and 2.1 seconds, with an alert and speed 4; a
		// point is scored once it leaves, and climax sends two at once.
		Run("wait 1.9");
		Assert.Equal(0, Count("AttackObj(Clone)"));
		Run("wait 0.2");
		Assert.Equal(1, Count("AttackObj(Clone)"));
		Assert.Equal(1, Count("Alert(Clone)"));
		Assert.Contains("plays alert", said.ToString());
		Assert.Equal(4, ((AttackSAcript)Object.FindObjectOfType(typeof(AttackSAcript))).speed);
		Assert.True(WaitFor(() => PlayerStatus.score == 1, 5));
		Assert.Equal("1", Text("Score"));
		Play("NightMare");
		Run("wait 2.1");
		Assert.Equal(2, Count("AttackObj(Clone)"));
	}

	[Fact]
	public void SpawnIntervalShrinksEveryTenSpawnsDownToAFloor() {
		Play();
		PlayerBox().enabled = false;
		var main = (GameMainScript)Object.FindObjectOfType(typeof(GameMainScript));
		// Setting count to 9 makes the next spawn the tenth, which cuts the interval by 0.2: from
		// 0.6 to 0.4, and a further tenth spawn leaves 0.4 unchanged, the floor.
		main.count = 9;
		Run("wait 2.1");
		Assert.Equal(1.8, main.AttackTime, 3);
		main.count = 9;
		main.AttackTime = 0.6f;
		Run("wait 0.7");
		Assert.Equal(0.4, main.AttackTime, 3);
		main.count = 9;
		Run("wait 0.5");
		Assert.Equal(0.4, main.AttackTime, 3);
	}

	[Fact]
	public void AFullGaugeGivesSlowMotionThatDrainsIt() {
		Play();
		PlayerBox().enabled = false;
		var gage = (GageScript)Object.FindObjectOfType(typeof(GageScript));
		// When full, the gauge draws 360 segments and the slow button turns fully opaque; a tap
		// sets time scale to 0.2 until the gauge drains.
		Assert.True(WaitFor(() => PlayerStatus.SlowButton, 40));
		Run("wait 0.1");
		Assert.Contains("plays gauge full", said.ToString());
		Assert.Equal(1, GameObject.Find("SlowButton").GetComponent<SpriteRenderer>().color.a);
		Assert.Equal(360, Count("GageSegment(Clone)"));
		Run("tap SlowButton");
		Assert.Contains("plays slow", said.ToString());
		Assert.Equal(0.2f, Time.timeScale);
		Assert.NotNull(GameObject.Find("SlowObj"));
		Run("wait 2");
		Assert.Null(GameObject.Find("SlowObj"));
		Assert.True(WaitFor(() => Time.timeScale == 1, 15));
		// Once drained, the gauge shows only the points scored since.
		Run("wait 0.2");
		// Segments scale with NowGage over MaxGage; for example 3 of 10 allows at most 108 of 360.
		Assert.True(Count("GageSegment(Clone)") <= (int)(PlayerStatus.NowGage / gage.MaxGage * 360));
		// Leaving slow motion through the pause menu starts the next game at full speed.
		Assert.True(WaitFor(() => PlayerStatus.SlowButton, 40));
		// Restarting from the pause menu while slowed must put time scale back to 1.
		Run("tap SlowButton", "tap PauseButton", "tap Return", "wait 0.1");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void TheGaugeIsFullAtFivePointsInClimaxAndTenOtherwise() {
		foreach (var mode in new[] { "Start", "NightMare" }) {
			Play(mode);
			// Adds one point less than full, stepping a frame after each so the gauge updates: 9
			// points in normal mode, 4 in climax; the next point fills it.
			for (int i = 1; i < (mode == "Start" ? 10 : 5); i++) {
				PlayerStatus.ScorePluce();
				Host.Frame();
			}
			Assert.False(PlayerStatus.SlowButton);
			PlayerStatus.ScorePluce();
			Host.Frame();
			Assert.True(PlayerStatus.SlowButton);
		}
	}

	[Fact]
	public void AProjectilePassingCloseGivesABonusAndAGoodMark() {
		Play();
		PlayerBox().enabled = false;
		// A close pass raises the bonus count and puts a Good mark under Bonus at local height 1,
		// removed within 1.1 seconds.
		Assert.True(WaitFor(() => PlayerStatus.bonus == 1, 8));
		var good = GameObject.Find("Good(Clone)").transform;
		Assert.Equal("Bonus", good.parent.name);
		Assert.Equal(1, good.localPosition.y);
		Run("wait 1.1");
		Assert.Null(GameObject.Find("Good(Clone)"));
	}

	[Fact]
	public void AHitEndsTheRunAndTheCountUpLeadsToTheResult() {
		Play();
		PlayerBox().enabled = false;
		Assert.True(WaitFor(() => PlayerStatus.score == 1, 8));
		// With one point scored, the collider is switched back on so a later projectile hits.
		PlayerBox().enabled = true;
		Assert.True(WaitFor(() => PlayerStatus.GameOverFlg, 40));
		Run("wait 0.2");
		Assert.Contains("loops game over", said.ToString());
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Count("GageSegment(Clone)"));
		Assert.True(WaitFor(() => PlayerStatus.NextFLg, 10));
		// The count-up total gives 100 per point and 300 per bonus.
		Assert.Equal((PlayerStatus.score * 100 + PlayerStatus.bonus * 300).ToString(), Text("ResultTotal"));
		Run("tap ResultPanel");
		Assert.Equal("GameResultEn", Application.loadedLevelName);
	}

	[Fact]
	public void TheCountUpTotalsScoreThenBonusAndATapSkipsIt() {
		foreach (var skip in new[] { false, true }) {
			Play();
			Run("wait 0.1");
			// 3 × 100 + 2 × 300 = 900, reached either by waiting out the count-up or by skipping
			// it with a tap.
			PlayerStatus.score = 3;
			PlayerStatus.bonus = 2;
			PlayerStatus.GameOverFlg = true;
			Run("wait 0.4");
			// After 0.4 seconds the count-up is still running.
			Assert.False(PlayerStatus.NextFLg);
			Run(skip ? "tap ResultPanel" : "wait 0.6");
			Assert.True(PlayerStatus.NextFLg);
			Assert.Equal(900, PlayerStatus.SocreTotal);
			Assert.Equal("900", Text("ResultTotal"));
		}
	}

	[Fact]
	public void PauseFreezesPlayAndItsButtonsWork() {
		Play();
		// Waits until a projectile is on screen so its movement and spin can be checked across the
		// pause.
		Run("wait 2.5");
		var shot = GameObject.Find("AttackObj(Clone)").transform;
		float time = shot.animation["Spin"].time;
		Run("tap PauseButton");
		var piece = ((ObjScrool)Object.FindObjectOfType(typeof(ObjScrool))).transform;
		var at = shot.position;
		var pieceAt = piece.position;
		int pieces = Object.FindObjectsOfType(typeof(ObjScrool)).Length;
		Assert.True(PlayerStatus.PauseFlg);
		Assert.NotNull(GameObject.Find("Pause"));
		// While paused, projectiles, background pieces and spawning all stand still, and PauseBack
		// keeps the game paused.
		Run("wait 1", "tap PauseBack");
		Assert.True(PlayerStatus.PauseFlg);
		Assert.Equal(at, shot.position);
		Assert.Equal(pieceAt, piece.position);
		Assert.Equal(pieces, Object.FindObjectsOfType(typeof(ObjScrool)).Length);
		Run("tap Back");
		Assert.False(PlayerStatus.PauseFlg);
		Assert.NotEqual(at, shot.position);
		// After resuming, the spin animation has moved on by no more than 0.1 seconds, so it was
		// frozen too.
		Assert.InRange(shot.animation["Spin"].time, time, time + 0.1f);
		// Leaving the app pauses the game; Return restarts the run and clears projectiles.
		Run("leave");
		Assert.True(PlayerStatus.PauseFlg);
		Run("tap Return");
		Assert.False(PlayerStatus.PauseFlg);
		Assert.Null(GameObject.Find("AttackObj(Clone)"));
		Run("tap PauseButton", "tap Title");
		Assert.Equal("GameTitleEn", Application.loadedLevelName);
	}

	[Fact]
	public void ANewBestIsSavedAndReportedAndTheResultButtonsWork() {
		PlayerPrefs.SetInt(GameTable.GameDateNew, 0);
		PlayerPrefs.SetInt(GameTable.CrimaxDateNew, 100);
		// A climax score of 5 gives 500, beating 100, so it is saved under the climax key only.
		Finish("NightMare", 5);
		Assert.Equal("GameResultEn", Application.loadedLevelName);
		Assert.Equal(500, PlayerPrefs.GetInt(GameTable.CrimaxDateNew));
		Assert.Equal(0, PlayerPrefs.GetInt(GameTable.GameDateNew));
		Assert.NotNull(GameObject.Find("NewRecord"));
		Assert.Equal("500", Text("BestScore"));
		Assert.Equal("500", Text("NowScore"));
		// Sharing takes a screenshot and posts the score text; MoreGame opens the GameFeat offer.
		Run("tap TwitterButton", "tap MoreGame");
		Assert.Contains("screenshot", said.ToString());
		Assert.Contains("post to TWITTER: 500scores were recorded", said.ToString());
		Assert.Contains("GameFeat: shows", said.ToString());
		Run("tap TitleButton", "tap Ranking");
		Assert.Equal("GameTitleEn", Application.loadedLevelName);
		Assert.Contains("YOUR_LEADERBOARD_ID_HARD: 500", said.ToString());
	}

	[Fact]
	public void EachModeKeepsItsOwnBest() {
		PlayerPrefs.SetInt(GameTable.GameDateNew, 0);
		// A climax best of 100000 is not beaten, so no new-record mark and the stored best stays.
		PlayerPrefs.SetInt(GameTable.CrimaxDateNew, 100000);
		Finish("NightMare", 5, SystemLanguage.Japanese);
		Assert.Equal("GameResult", Application.loadedLevelName);
		Assert.Null(GameObject.Find("NewRecord"));
		Assert.Equal("100000", Text("BestScore"));
		Run("tap TwitterButton", "tap ReturnButton");
		Assert.Contains("邪王真眼は最強にて500魔力を出力しました。", said.ToString());
		// ReturnButton starts a new Japanese run.
		Assert.Equal("GameMain", Application.loadedLevelName);
		Finish("Start", 3);
		// A normal run of 3 points saves 300 under the normal key and leaves the climax best
		// alone.
		Assert.Equal(300, PlayerPrefs.GetInt(GameTable.GameDateNew));
		Assert.Equal(100000, PlayerPrefs.GetInt(GameTable.CrimaxDateNew));
	}

	[Fact]
	public void BackgroundPiecesScrollDownAndGo() {
		Play();
		Run("wait 1.1");
		var piece = (ObjScrool)Object.FindObjectOfType(typeof(ObjScrool));
		Run("wait 4.8");
		// After about 5.9 seconds the piece is below y -9, and within 0.2 more it is destroyed; a
		// destroyed Unity object compares equal to null.
		Assert.True(piece.transform.position.y < -9);
		Run("wait 0.2");
		Assert.True(piece == null);
	}

	[Fact]
	public void EachScreenHasItsMusicAndSoundsFollowTheVolume() {
		Play();
		Run("wait 0.1", "tap PauseButton", "tap Return");
		// [^$]* matches any text without a dollar sign, including line breaks, so this checks the
		// order: title music, button sound, main music.
		Assert.Matches("loops title at volume 0.2[^$]*plays button at volume 1[^$]*loops main at volume 0.2", said.ToString());
		// The same track keeps playing on a restart.
		Assert.Single(said.ToString().Split('\n'), l => l.Contains("loops main"));
		// Sound effects play at the SE volume, and at 0 when muted.
		SoundManager.Instance.volume.SE = 0.5f;
		Run("tap PauseButton");
		Assert.Contains("plays button at volume 0.5", said.ToString());
		SoundManager.Instance.volume.Mute = true;
		Run("tap Back");
		Assert.Contains("plays button at volume 0", said.ToString());
	}

	[Fact]
	public void SignInOpensTheBoardsOnceAndUploadsTheSavedBests() {
		PlayerPrefs.SetInt(GameTable.GameDateNew, 300);
		PlayerPrefs.SetInt(GameTable.CrimaxDateNew, 700);
		Boot();
		PlayerStatus.LogIn = false;
		// Argument 2 shows achievements and marks the player signed in; argument 1 posts both
		// stored bests, and after sendScore(1) the newer climax best 900 is posted.
		SceneController.Instance.LogIn(2);
		Assert.Contains("achievements", said.ToString());
		Assert.True(PlayerStatus.LogIn);
		SceneController.Instance.LogIn(1);
		Assert.Contains("YOUR_LEADERBOARD_ID_NORMAL: 300", said.ToString());
		Assert.Contains("YOUR_LEADERBOARD_ID_HARD: 700", said.ToString());
		PlayerPrefs.SetInt(GameTable.CrimaxDateNew, 900);
		SceneController.Instance.sendScore(1);
		SceneController.Instance.LogIn(1);
		Assert.Contains("YOUR_LEADERBOARD_ID_HARD: 900", said.ToString());
	}

	[Fact]
	public void ClimaxNeverSendsTwoProjectilesInARowDownOneLane() {
		Play("NightMare");
		PlayerBox().enabled = false;
		var shots = new List<Object>();
		// 1800 frames is about 30 seconds at 60 per second; Except adds each projectile only the
		// first time it is seen, keeping spawn order.
		for (int i = 0; i < 1800; i++) {
			Host.Frame();
			shots.AddRange(Object.FindObjectsOfType(typeof(AttackSAcript)).Except(shots));
		}
		// attackPoint is private, so it is read by reflection.
		var lane = typeof(AttackSAcript).GetField("attackPoint", BindingFlags.NonPublic | BindingFlags.Instance);
		var lanes = shots.Select(s => (int)lane.GetValue(s)).ToList();
		Assert.True(lanes.Count >= 30);
		Assert.All(lanes, l => Assert.InRange(l, 0, 6));
		// No two projectiles in a row share a lane, and every lane lies from 0 to 6.
		for (int i = 1; i < lanes.Count; i++) Assert.NotEqual(lanes[i - 1], lanes[i]);
		// Lane 0 does not come back every other time.
		Assert.Contains(lanes.Zip(lanes.Skip(1)), pair => pair.First != 0 && pair.Second != 0);
	}
}
