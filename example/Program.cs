// The start: it does the host's part for the game's scripts. It builds each scene in code with
// blank placeholder art, loads the first one and runs frames at 60 a second, driven by commands
// typed on standard input: tap NAME, swipe left|right|up|down, wait SECONDS, leave, look.
// "dotnet run --project example -- Japanese" starts it as a Japanese device.
using System;
using System.Linq;
using UnityEngine;
using NendUnityPlugin.AD;
using Object = UnityEngine.Object;

public static class Program {
	/// <summary>
	/// The centre of the 480 x 800 pixel screen that the camera maps onto, where every swipe
	/// starts.
	/// </summary>
	static readonly Vector3 Middle = new Vector3(240, 400, 0);

	public static void Main(string[] args) {
		if (args.Contains("Japanese")) Application.systemLanguage = SystemLanguage.Japanese;
		Register();
		Application.LoadLevel("Start");
		// LoadLevel only names the next level, so this frame ends by clearing the scene and
		// running the Start builder, and the new scripts get their Start call on the following
		// frame.
		Host.Frame();
		string line;
		while ((line = Console.ReadLine()) != null) Run(line);
	}

	public static void Run(string line) {
		var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		// An empty or blank line leaves verb null, so no branch matches and nothing is printed; a
		// missing argument becomes an empty string, which the checks below reject.
		string verb = words.FirstOrDefault(), what = words.Skip(1).FirstOrDefault() ?? "";
		float seconds;
		if (verb == "tap") {
			// Only an active object whose name matches exactly is found, the earliest built if
			// several share it, so inactive prefabs and hidden panels cannot be tapped.
			var target = GameObject.Find(what);
			if (target == null) {
				Debug.Log("no " + what + " on screen");
				return;
			}
			// The camera maps 80 pixels to a world unit around the screen centre, so a button at
			// world (0, -1) under the camera at (0, 0) lands on pixel (240, 320).
			var point = Camera.main.WorldToScreenPoint(target.transform.position);
			// Pressing and releasing at the same point makes a tap.
			Host.Touch(point, point);
		} else if (verb == "swipe" && "left right up down".Split(' ').Contains(what)) {
			// Each swipe moves 100 pixels, which is 1.25 world units, in its direction.
			var step = what == "left" ? new Vector3(-100, 0, 0) : what == "right" ? new Vector3(100, 0, 0)
				: what == "up" ? new Vector3(0, 100, 0) : new Vector3(0, -100, 0);
			Host.Touch(Middle, Middle + step);
		} else if (verb == "wait" && float.TryParse(what, out seconds)) {
			// Frames are counted, not seconds: wait 0.5 runs 30 frames and wait 0.51 runs 31.
			// Under a Time.timeScale other than 1, the game time that passes differs from the
			// seconds asked.
			for (int i = 0; i < seconds * 60; i++) Host.Frame();
		} else if (verb == "leave") {
			Host.Leave();
		} else if (verb == "look") {
			Debug.Log("level " + Application.loadedLevelName);
			// Every object has one Transform, so grouping by name lists each active object under
			// its name, with a count where several share it (such as clones); objects under an
			// inactive holder do not appear.
			foreach (var same in Object.FindObjectsOfType(typeof(Transform)).Cast<Transform>().GroupBy(t => t.name)) {
				var text = same.First().GetComponent<TextMesh>();
				Debug.Log("  " + same.Key + (same.Count() > 1 ? " x" + same.Count() : "") + " at " + same.First().position
					+ (text == null ? "" : " \"" + text.text + "\""));
			}
		} else if (verb != null) {
			// Unknown verbs and bad arguments, such as swipe sideways or wait soon, end here.
			Debug.Log("commands: tap NAME, swipe left|right|up|down, wait SECONDS, leave, look");
		}
	}

	/// <summary>The builder of every level; a screen's Japanese and English levels share one.</summary>
	public static void Register() {
		// Builders must be registered before the first load takes effect, because loading looks
		// the name up and an unknown name throws.
		Host.Level("Start", BuildStart);
		foreach (var end in new[] { "", "En" }) {
			Host.Level("GameTitle" + end, BuildTitle);
			Host.Level("GameMain" + end, BuildMain);
			Host.Level("GameResult" + end, BuildResult);
		}
	}

	/// <summary>
	/// A width of 0, the default, means no collider; otherwise a box of width by height is added.
	/// The parent is set before localPosition, so x, y and z are relative to the parent.
	/// </summary>
	static GameObject Make(string name, float x, float y, float width = 0, float height = 0, GameObject parent = null, float z = 0) {
		var made = new GameObject(name);
		if (parent != null) made.transform.parent = parent.transform;
		made.transform.localPosition = new Vector3(x, y, z);
		if (width > 0) made.AddComponent<Collider>().size = new Vector3(width, height, 1);
		return made;
	}

	static GameObject Text(string name, float x, float y, string text, GameObject parent = null) {
		var made = Make(name, x, y, parent: parent);
		made.AddComponent<TextMesh>().text = text;
		return made;
	}

	/// <summary>
	/// A square trigger centred on its parent; its overlaps bring OnTriggerEnter and OnTriggerExit
	/// rather than collisions.
	/// </summary>
	static GameObject Trigger(string name, float size, GameObject parent) {
		var made = Make(name, 0, 0, size, size, parent);
		made.collider.isTrigger = true;
		return made;
	}

	/// <summary>
	/// Stacks 3 by 0.8 buttons one unit apart going down: a top of 3 puts Back at 3, Return at 2
	/// and Title at 1. z decides which collider a tap hits, lowest first.
	/// </summary>
	static void Buttons(float top, GameObject parent, float z, params string[] names) {
		for (int i = 0; i < names.Length; i++) Make(names[i], 0, top - i, 3, 0.8f, parent, z);
	}

	/// <summary>
	/// Clips carry only a name, and their order gives the index that PlayBGM and PlaySE take.
	/// </summary>
	static AudioClip[] Clips(params string[] names) { return names.Select(n => new AudioClip { name = n }).ToArray(); }

	static void BuildStart() {
		Make("Main Camera", 0, 0, z: -10).AddComponent<Camera>();
		Make("SceneController", 0, 0).AddComponent<SceneController>();
		// This object outlasts later loads, because SoundManager's Awake calls DontDestroyOnLoad
		// on it.
		var sound = Make("SoundManager", 0, 0).AddComponent<SoundManager>();
		sound.BGM = Clips("title", "main", "game over");
		sound.SE = Clips("button", "gauge full", "slow", "alert");
		Make("Splash", 0, 0).AddComponent<StartSceneScript>().RikkaPause = Make("RikkaPause", 0, 8);
	}

	static void BuildTitle() {
		Make("Main Camera", 0, 0, z: -10).AddComponent<Camera>();
		Make("NendAdBaner", 0, -4.5f).AddComponent<NendAdBanner>();
		Make("Title", 0, 3).AddComponent<GameTitleScript>();
		Buttons(0, null, 0, "Start", "NightMare", "Ranking");
	}

	static void BuildMain() {
		Make("Main Camera", 0, 0, z: -10).AddComponent<Camera>();
		// Prefabs wait under an inactive holder: only their clones are live.
		var prefabs = Make("Prefabs", 0, 0);
		prefabs.SetActive(false);
		// The score text is a separate top-level object at (-1.5, 4.5), linked to the status only
		// through this field.
		Make("Status", 0, 0).AddComponent<PlayerStatus>().Text = Text("Score", -1.5f, 4.5f, "0");

		// AttackObj is tagged Enemy and its clones keep the tag; its Alert is a second prefab
		// under the same holder.
		var attack = Trigger("AttackObj", 0.6f, prefabs);
		attack.tag = "Enemy";
		attack.AddComponent<AttackSAcript>().Alert = Trigger("Alert", 0.6f, prefabs);
		attack.AddComponent<Animation>().clip = new AnimationClip { name = "Spin" };
		var good = Make("Good", 0, 0, parent: prefabs);
		good.AddComponent<ParticleSystem>();
		good.AddComponent<ParticleDestroy>();

		// PlayerRoot is a plain holder, and the player's 0.8 x 1.6 box sits 2 units below its
		// origin.
		var player = Make("Player", 0, -2, 0.8f, 1.6f, Make("PlayerRoot", 0, 0));
		player.AddComponent<CharacterScript>();
		// The 3 x 3 Bonus trigger moves with the player as its child and reaches well past the
		// player's own box.
		Trigger("Bonus", 3, player).AddComponent<BonusScript>().Good = good;

		var main = Make("GameMain", 0, 0).AddComponent<GameMainScript>();
		main.Speed = 1.5f;
		main.Player = player;
		main.AttackObj = attack;

		var gage = Make("Gage", 2, 4).AddComponent<GageScript>();
		gage.Gage = Make("GageSegment", 0, 0, parent: prefabs);
		gage.SlowButton = Make("SlowButton", 2, 3, 1, 1);
		gage.SlowButton.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0.5f);
		gage.SlowObj = Make("SlowObj", 0, 0);
		gage.SlowObj.AddComponent<ActivityCloseScript>().time = 0.3f;
		// SlowObj starts hidden, so its scripts get Awake and OnEnable only when it is later
		// shown.
		gage.SlowObj.SetActive(false);
		main.GageObj = gage.gameObject;

		Make("PauseButton", -2.5f, 4.5f, 0.8f, 0.8f);
		main.Pause = Make("Pause", 0, 0);
		// At z -1, the 6 x 10 backing lies in front of the game's z 0 colliders, so while paused
		// it takes every tap that misses Back, Return and Title at z -2.
		Make("PauseBack", 0, 0, 6, 10, main.Pause, -1);
		Buttons(3, main.Pause, -2, "Back", "Return", "Title");
		// The pause screen is deactivated only after its children are built, so the whole screen
		// is hidden at once.
		main.Pause.SetActive(false);

		var result = Make("ResultPanel", 0, 0).AddComponent<ScoreResultScript>();
		result.ScoreText = Text("ResultScore", 0, 1, "", result.gameObject);
		result.BonusText = Text("ResultBonus", 0, 0, "", result.gameObject);
		result.TotalText = Text("ResultTotal", 0, -1, "", result.gameObject);
		result.SkipText = Text("TapToSkip", 0, -2, "Tap", result.gameObject);
		result.gameObject.SetActive(false);
		main.ResultPanel = result.gameObject;

		var background = Make("Background", 0, 0).AddComponent<BgScrool>();
		background.createTIme = 1;
		// Star and Cloud wait under the inactive holder at y 10, above the view's half-height of
		// 5, and at z 5.
		background.ScroolObj = new[] { Make("Star", -2, 10, parent: prefabs, z: 5), Make("Cloud", 2, 10, parent: prefabs, z: 5) };
		foreach (var piece in background.ScroolObj) piece.AddComponent<ObjScrool>().speed = 5;
	}

	static void BuildResult() {
		Make("Main Camera", 0, 0, z: -10).AddComponent<Camera>();
		var result = Make("Result", 0, 4).AddComponent<GameResultScript>();
		result.NewRecord = Text("NewRecord", 0, 3, "New Record!");
		result.BestScore = Text("BestScore", 0, 2, "");
		result.NowScore = Text("NowScore", 0, 1, "");
		// Buttons sit at y 0, -1, -2 and -3, below the score lines.
		Buttons(0, null, 0, "ReturnButton", "TitleButton", "MoreGame", "TwitterButton");
	}
}
