// Stand-in for Unity's player: loads the scene that the example builds, runs the frames
// (Start, physics, Update, invokes and coroutines) and keeps what the stand-ins report.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public static class Engine {
		public static Action build;
		public static Action<string> onReport;
		public static List<string> log = new List<string>();
		public static Dictionary<string, Object> resources = new Dictionary<string, Object>();
		public static string prefsFile;
		public static bool quit;
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<GameObject> fresh = new List<GameObject>();
		internal static List<Timer> timers = new List<Timer>();
		internal static bool loading;

		internal class Timer {
			public MonoBehaviour owner;
			public string method;
			public IEnumerator routine;
			public float due, repeat;
		}

		public static void Report(string message){
			if (loading) return;
			string line = string.Format(CultureInfo.InvariantCulture, "{0:0.00} {1}", Time.time, message);
			log.Add(line);
			if (onReport != null) onReport(line);
		}

		// Throws the scene away and builds it anew; its references are set before Awake.
		public static void Load(){
			loading = true;
			foreach (GameObject go in scene.ToArray()) Object.Destroy(go);
			timers.Clear();
			resources.Clear();
			build();
			loading = false;
			// Awake goes to every component, those of inactive objects too. Unity instead waits to
			// wake an inactive object until it is first activated.
			foreach (GameObject go in scene.ToArray())
				foreach (Component c in go.components.ToArray()) Send(c, "Awake");
		}

		// A prefab: it doesn't run and isn't found until it is instantiated.
		public static GameObject Asset(GameObject go){
			scene.Remove(go);
			foreach (Transform child in go.transform.children) Asset(child.gameObject);
			return go;
		}

		public static void Frame(){
			Time.deltaTime = Application.targetFrameRate > 0 ? 1.0f / Application.targetFrameRate : 1.0f / 30;
			Time.time += Time.deltaTime;
			MonoBehaviour[] live = Object.FindObjectsOfType(typeof(MonoBehaviour)).Cast<MonoBehaviour>().ToArray();
			foreach (MonoBehaviour b in live)
				if (!b.started && b.enabled && b.gameObject.activeInHierarchy){
					b.started = true;
					Send(b, "Start");
				}
			Physics();
			foreach (MonoBehaviour b in live)
				if (b.started && b.enabled && b.gameObject.activeInHierarchy) Send(b, "Update");
			foreach (Timer t in timers.ToArray())
				if (t.due <= Time.time && timers.Contains(t)) Run(t);
			foreach (GameObject go in fresh)
				if (go && go.activeInHierarchy) Report("shown " + go.name);
			fresh.Clear();
		}

		static IEnumerable<T> Active<T>(){
			return Object.FindObjectsOfType(typeof(T)).Cast<T>();
		}

		// Plain physics: free bodies turn by their angular velocity; a trigger meets the nearest collider;
		// a body lands once its box collider is enabled.
		static void Physics(){
			foreach (Rigidbody2D body in Active<Rigidbody2D>())
				if (!body.isKinematic){
					body.rotation += body.angularVelocity * Time.deltaTime;
					body.transform.localRotation = Quaternion.Euler(0, 0, body.rotation);
				}
			foreach (Collider2D trigger in Active<Collider2D>().Where(c => c.isTrigger).ToArray()){
				// Unity fires OnTriggerEnter2D only when shapes overlap. Here the trigger meets
				// the nearest active non-trigger collider at any distance, and fires again only
				// when that nearest one changes.
				Collider2D nearest = Active<Collider2D>().Where(c => !c.isTrigger).OrderBy(c => (c.transform.position - trigger.transform.position).magnitude).FirstOrDefault();
				if (nearest && nearest != trigger.touching){
					trigger.touching = nearest;
					SendAll(trigger.gameObject, "OnTriggerEnter2D", nearest);
				}
			}
			foreach (Rigidbody body in Active<Rigidbody>().ToArray()){
				BoxCollider box = body.GetComponent<BoxCollider>();
				if (!body.landed && box && box.enabled){
					body.landed = true;
					SendAll(body.gameObject, "OnCollisionEnter", new Collision());
				}
			}
		}

		static void Run(Timer t){
			if (t.owner.destroyed){
				timers.Remove(t);
			} else if (t.routine != null){
				Resume(t);
			} else {
				if (t.repeat > 0) t.due += t.repeat;
				else timers.Remove(t);
				Send(t.owner, t.method);
			}
		}

		internal static void Resume(Timer t){
			if (t.routine.MoveNext()){
				WaitForSeconds wait = t.routine.Current as WaitForSeconds;
				t.due = Time.time + (wait != null ? wait.seconds : 0);
				if (!timers.Contains(t)) timers.Add(t);
			} else {
				timers.Remove(t);
			}
		}

		// Messages reach private methods, as in Unity.
		internal static void Send(Component c, string method, params object[] args){
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null && !c.destroyed) m.Invoke(c, args);
		}

		static void SendAll(GameObject go, string method, object arg){
			foreach (Component c in go.components.ToArray()) Send(c, method, arg);
		}
	}
}
