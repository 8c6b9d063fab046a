// Stand-in for the Unity engine (see Engine.cs): values, input, camera and physics, the built-in
// components, sound, saved settings, the application and the social platform, each only with the
// members that the game's scripts, the example host and the tests call. Nothing is drawn: sound and
// screenshots are printed as lines.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.SocialPlatforms;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return a + b * -1; }
		public static Vector3 operator *(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
		public override string ToString() { return string.Format("({0:0.##}, {1:0.##}, {2:0.##})", x, y, z); }
	}

	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	/// <summary>Nothing is drawn, so rotations are neither kept nor applied.</summary>
	public struct Quaternion {
		public static Quaternion Euler(float x, float y, float z) { return new Quaternion(); }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
	}

	public static class Mathf {
		public static float Abs(float f) { return Math.Abs(f); }
	}

	public static class Random {
		static System.Random source = new System.Random();
		public static int Range(int min, int max) { return source.Next(min, max); }
	}

	public static class Time {
		public static float deltaTime, time, timeScale = 1;
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("error: " + message); }
	}

	public static class Input {
		internal static bool down, up;
		public static Vector3 mousePosition;
		public static bool GetMouseButtonDown(int button) { return down; }
		public static bool GetMouseButtonUp(int button) { return up; }
	}

	/// <summary>An orthographic camera looking along z onto a 480 x 800 pixel screen.</summary>
	public class Camera : Behaviour {
		const float Width = 480, Height = 800, Size = 5;
		public static Camera main { get { return (Camera)Object.FindObjectOfType(typeof(Camera)); } }
		public Ray ScreenPointToRay(Vector3 point) {
			float k = Size * 2 / Height;
			return new Ray { origin = transform.position + new Vector3((point.x - Width / 2) * k, (point.y - Height / 2) * k, 0) };
		}
		public Vector3 WorldToScreenPoint(Vector3 point) {
			float k = Height / 2 / Size;
			var d = point - transform.position;
			return new Vector3(Width / 2 + d.x * k, Height / 2 + d.y * k, 0);
		}
	}

	public struct Ray {
		public Vector3 origin;
	}

	public struct RaycastHit {
		public Transform transform;
	}

	public static class Physics {
		/// <summary>Finds the front-most (lowest z) enabled collider under the ray.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit) {
			var c = Object.FindObjectsOfType(typeof(Collider)).Cast<Collider>()
				.Where(x => x.enabled && x.Contains(ray.origin)).OrderBy(x => x.transform.position.z).FirstOrDefault();
			hit = new RaycastHit { transform = c == null ? null : c.transform };
			return c != null;
		}
	}

	/// <summary>A box of the given size around its object's position; only x and y are compared.</summary>
	public class Collider : Behaviour {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
		internal bool Contains(Vector3 p) {
			var c = transform.position;
			return Math.Abs(c.x - p.x) <= size.x / 2 && Math.Abs(c.y - p.y) <= size.y / 2;
		}
		internal bool Overlaps(Collider o) {
			Vector3 a = transform.position, b = o.transform.position;
			return Math.Abs(a.x - b.x) < (size.x + o.size.x) / 2 && Math.Abs(a.y - b.y) < (size.y + o.size.y) / 2;
		}
	}

	public class Collision {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
	}

	public class AnimationClip : Object { }

	public class AnimationState {
		public float time;
	}

	/// <summary>Plays its one clip from the start; its time advances in scaled time while playing.</summary>
	public class Animation : MonoBehaviour {
		public AnimationClip clip;
		AnimationState state = new AnimationState();
		bool playing = true;
		public AnimationState this[string name] { get { return state; } }
		public void Play() { playing = true; }
		public void Stop() {
			playing = false;
			state.time = 0;
		}
		void Update() { if (playing) state.time += Time.deltaTime; }
		internal override void Cloned() {
			base.Cloned();
			state = new AnimationState();
		}
	}

	/// <summary>Plays for a second from when its object starts.</summary>
	public class ParticleSystem : MonoBehaviour {
		const float Duration = 1;
		float played;
		public bool isPlaying { get { return played < Duration; } }
		void Update() { played += Time.deltaTime; }
	}

	public class SpriteRenderer : Component {
		public Color color = new Color(1, 1, 1, 1);
	}

	public class TextMesh : Component {
		public string text;
	}

	public class AudioClip : Object { }

	/// <summary>The speaker: prints what it plays and at what volume, and a playing loop's new volume.</summary>
	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop, mute;
		float level = 1;
		bool playing;
		public float volume {
			get { return level; }
			set {
				bool changed = value != level;
				level = value;
				if (changed && playing && loop) Play();
			}
		}
		public void Play() {
			playing = true;
			Say(clip);
		}
		public void Stop() { playing = false; }
		public void PlayOneShot(AudioClip one) { Say(one); }
		void Say(AudioClip one) { Debug.Log("speaker: " + (one == clip && loop ? "loops " : "plays ") + one.name + " at volume " + (mute ? 0 : level)); }
	}

	/// <summary>Saved numbers, kept in memory for the run.</summary>
	public static class PlayerPrefs {
		static Dictionary<string, int> saved = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) {
			int value;
			return saved.TryGetValue(key, out value) ? value : defaultValue;
		}
		public static void SetInt(string key, int value) { saved[key] = value; }
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application {
		/// <summary>There is no device here.</summary>
		public static bool isEditor = true;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string persistentDataPath = Environment.CurrentDirectory;
		public static string loadedLevelName;
		/// <summary>At the end of the frame every object but the kept ones goes and the level's builder runs.</summary>
		public static void LoadLevel(string name) { Host.next = name; }
		public static void CaptureScreenshot(string fileName) { Debug.Log("screenshot: no renderer here; it would be saved as " + persistentDataPath + "/" + fileName); }
	}

	public enum AndroidActivityIndicatorStyle { Small }

	/// <summary>The device's spinner: there is no device here.</summary>
	public static class Handheld {
		public static void StartActivityIndicator() { }
		public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
	}

	/// <summary>Hands every call to the active social platform.</summary>
	public static class Social {
		public static ISocialPlatform Active;
		public static ILocalUser localUser { get { return Active.localUser; } }
		public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
		public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }
		public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }
	}
}

namespace UnityEngine.SocialPlatforms {
	public interface ILocalUser {
		void Authenticate(Action<bool> callback);
	}

	public interface ISocialPlatform {
		ILocalUser localUser { get; }
		void ReportScore(long score, string board, Action<bool> callback);
		void ShowLeaderboardUI();
		void ShowAchievementsUI();
	}
}
