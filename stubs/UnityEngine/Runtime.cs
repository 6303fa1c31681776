// Stand-in for Unity (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement): time, input, prefs, resources,
// UI and media; what the player would see or hear is reported through Engine.Report.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine {

	/// <summary>
	/// Imitates Unity's time, input, prefs, resource, UI, audio and scene calls, with its static
	/// state set by Engine and the example rather than by a running engine; prefs alone can outlast
	/// a run, as tab-separated lines in a file.
	/// </summary>
	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds){ this.seconds = seconds; }
	}

	public static class Application {
		public static int targetFrameRate = -1;
		public static void Quit(){ Engine.quit = true; }
		public static void OpenURL(string url){ Engine.Report("address " + url); }
	}

	public enum KeyCode { None, Escape }

	public struct Touch {
		public Vector2 position, deltaPosition;
	}

	// Fed by the example.
	public static class Input {
		public static KeyCode keyDown;
		public static Vector3 mousePosition;
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index){ return touches[index]; }
		public static bool GetKeyDown(KeyCode key){ return key == keyDown; }
	}

	public static class Debug {
		public static void Log(object message){ Engine.Report("log " + message); }
	}

	public class HideInInspector : Attribute {}

	public static class Resources {
		public static Object Load(string path, Type type){
			Object found;
			return Engine.resources.TryGetValue(path, out found) && type.IsInstanceOfType(found) ? found : null;
		}
	}

	// Each key keeps its type; kept in Engine.prefsFile when it is set, else in memory.
	public static class PlayerPrefs {
		static Dictionary<string, object> prefs;

		static Dictionary<string, object> Prefs {
			get {
				if (prefs == null){
					prefs = new Dictionary<string, object>();
					if (Engine.prefsFile != null && File.Exists(Engine.prefsFile))
						foreach (string[] p in File.ReadAllLines(Engine.prefsFile).Select(l => l.Split('\t')))
							prefs[p[0]] = p[1] == "i" ? int.Parse(p[2]) : p[1] == "f" ? float.Parse(p[2], CultureInfo.InvariantCulture) : (object)p[2];
				}
				return prefs;
			}
		}

		static void Set(string key, object value){
			Prefs[key] = value;
			// Every set rewrites the whole file at once, whereas Unity writes prefs to disk on
			// quit or on an explicit PlayerPrefs.Save.
			Save();
		}

		static void Save(){
			if (Engine.prefsFile != null)
				File.WriteAllLines(Engine.prefsFile, prefs.Select(p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));
		}

		static T Get<T>(string key, T none){
			object value;
			return Prefs.TryGetValue(key, out value) && value is T ? (T)value : none;
		}

		public static int GetInt(string key){ return Get(key, 0); }
		public static float GetFloat(string key){ return Get(key, 0.0f); }
		public static string GetString(string key){ return Get(key, ""); }
		public static void SetInt(string key, int value){ Set(key, value); }
		public static void SetFloat(string key, float value){ Set(key, value); }
		public static void SetString(string key, string value){ Set(key, value); }

		public static void DeleteAll(){
			Prefs.Clear();
			Save();
		}
	}

	public class Sprite : Object {}

	// A named blank placeholder.
	public class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public float volume = 1;
		public void PlayOneShot(AudioClip clip){ Engine.Report(string.Format(CultureInfo.InvariantCulture, "sound {0} {1}", clip.name, volume)); }
	}

	public class TextMesh : Component {
		public string text = "";
	}

	public class Camera : Behaviour {
		public bool orthographic;
		public float orthographicSize = 5, fieldOfView = 60;
	}

	public class Animator : Behaviour {}
}

namespace UnityEngine.UI {

	public class Text : Behaviour {
		public string text = "";
	}

	public class Slider : Behaviour {
		public float value, maxValue = 1;
	}

	public class Dropdown : Behaviour {
		public int value;
	}

	public class Image : Behaviour {
		public Color color;
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		/// <summary>
		/// The build index is ignored and every call goes to Engine.Load, whereas Unity loads the
		/// scene with that index.
		/// </summary>
		public static void LoadScene(int sceneBuildIndex){ Engine.Load(); }
	}
}
