// Stand-in for the iTween tweening plug-in (outside code that no registry serves): a small working
// replacement with only what the game's scripts call, linear moves in scaled time and their end
// messages.
using System;
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour {
	public enum EaseType { linear }

	Hashtable args;
	float time, spent;
	bool local, held;
	Vector3 from, to;

	public static Hashtable Hash(params object[] args) {
		var hash = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) hash[args[i]] = args[i + 1];
		return hash;
	}

	/// <summary>Moves the target to the given x, y and z (the others stay), then sends oncomplete.</summary>
	public static void MoveTo(GameObject target, Hashtable args) { target.AddComponent<iTween>().args = args; }

	public static void Pause() { foreach (iTween t in FindObjectsOfType(typeof(iTween))) t.held = true; }
	public static void Resume() { foreach (iTween t in FindObjectsOfType(typeof(iTween))) t.held = false; }
	public static void Stop() { foreach (iTween t in FindObjectsOfType(typeof(iTween))) Destroy(t); }

	float Get(string key, float otherwise) { return args.ContainsKey(key) ? Convert.ToSingle(args[key]) : otherwise; }

	void Start() {
		local = args.ContainsKey("islocal") && (bool)args["islocal"];
		from = local ? transform.localPosition : transform.position;
		to = new Vector3(Get("x", from.x), Get("y", from.y), Get("z", from.z));
		time = Get("time", 1);
	}

	void Update() {
		if (held) return;
		spent += Time.deltaTime;
		var p = from + (to - from) * Math.Min(1, spent / time);
		if (local) transform.localPosition = p;
		else transform.position = p;
		if (spent < time) return;
		Destroy(this);
		var target = args.ContainsKey("oncompletetarget") ? (GameObject)args["oncompletetarget"] : gameObject;
		if (args.ContainsKey("oncomplete")) target.SendMessage((string)args["oncomplete"], args["oncompleteparams"]);
	}
}
