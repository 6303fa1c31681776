// Stand-in for Unity (UnityEngine): objects, components and the transform hierarchy,
// with only the members that the game's scripts and the example's scene call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public class Object {
		public string name;
		internal bool destroyed;

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b){
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b){ return !(a == b); }
		public static implicit operator bool(Object o){ return o != null; }
		public override bool Equals(object o){ return base.Equals(o); }
		public override int GetHashCode(){ return base.GetHashCode(); }

		public static T FindObjectOfType<T>() where T : Object {
			return FindObjectsOfType(typeof(T)).FirstOrDefault() as T;
		}

		// Active objects only; prefabs are not in the scene.
		public static Object[] FindObjectsOfType(Type type){
			return Engine.scene.Where(go => go.activeInHierarchy).SelectMany(go => go.components).Where(type.IsInstanceOfType).ToArray<Object>();
		}

		/// <summary>
		/// The object goes at once, not at the end of the frame as in Unity. It equals null right
		/// after this call.
		/// </summary>
		public static void Destroy(Object obj){
			if (obj is GameObject go && go){
				if (go.activeInHierarchy) Engine.Report("hidden " + go.name);
				go.transform.SetParent(null);
				go.Remove();
			} else if (obj is Component c && c){
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
		}

		public static void DestroyImmediate(Object obj){
			Destroy(obj);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object {
			T clone = Instantiate(original);
			((GameObject)(Object)clone).transform.localPosition = position;
			((GameObject)(Object)clone).transform.localRotation = rotation;
			return clone;
		}

		// Clones a GameObject with its children and components; references inside the original point at the clone's own parts.
		public static T Instantiate<T>(T original) where T : Object {
			var map = new Dictionary<Object, Object>();
			GameObject clone = ((GameObject)(Object)original).Clone(map);
			Component[] parts = map.Values.OfType<Component>().ToArray();
			foreach (Component c in parts)
				foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (f.GetValue(c) is Object o && map.TryGetValue(o, out Object own)) f.SetValue(c, own);
			foreach (Component c in parts) Engine.Send(c, "Awake");
			Engine.fresh.Add(clone);
			return (T)(Object)clone;
		}
	}

	public class GameObject : Object {
		public readonly Transform transform;
		internal List<Component> components = new List<Component>();
		public bool activeSelf { get; private set; } = true;

		public GameObject() : this("New Game Object"){}

		public GameObject(string name, params Type[] components){
			this.name = name;
			transform = components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform();
			transform.gameObject = this;
			this.components.Add(transform);
			Engine.scene.Add(this);
			foreach (Type t in components.Where(t => t != typeof(RectTransform))) AddComponent(t);
		}

		public bool activeInHierarchy {
			get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value){
			if (activeSelf == value) return;
			activeSelf = value;
			if (transform.parent == null || transform.parent.gameObject.activeInHierarchy) Engine.Report((value ? "shown " : "hidden ") + name);
		}

		public T GetComponent<T>(){
			return components.OfType<T>().FirstOrDefault();
		}

		public Component GetComponent(Type type){
			return components.FirstOrDefault(type.IsInstanceOfType);
		}

		/// <summary>
		/// This search includes inactive children, unlike Unity's GetComponentInChildren without
		/// includeInactive, which skips them.
		/// </summary>
		public T GetComponentInChildren<T>(){
			T found = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (found == null) found = child.gameObject.GetComponentInChildren<T>();
			return found;
		}

		public T AddComponent<T>() where T : Component {
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type){
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.loading) Engine.Send(c, "Awake");
			return c;
		}

		internal GameObject Clone(Dictionary<Object, Object> map){
			GameObject go = new GameObject(name);
			go.activeSelf = activeSelf;
			map[this] = go;
			map[transform] = go.transform;
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			foreach (Component c in components.Where(c => c != transform)){
				Component copy = c.Copy();
				copy.gameObject = go;
				go.components.Add(copy);
				map[c] = copy;
			}
			foreach (Transform child in transform.children) child.gameObject.Clone(map).transform.SetParent(go.transform);
			return go;
		}

		internal void Remove(){
			destroyed = true;
			foreach (Component c in components) c.destroyed = true;
			Engine.scene.Remove(this);
			foreach (Transform child in transform.children) child.gameObject.Remove();
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public T GetComponent<T>(){ return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>(){ return gameObject.GetComponentInChildren<T>(); }
		/// <summary>
		/// A shallow copy, so a list or array field is shared between original and clone. Unity's
		/// Instantiate copies serialized lists.
		/// </summary>
		internal Component Copy(){ return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void Invoke(string methodName, float time){
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate){
			Engine.timers.Add(new Engine.Timer { owner = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName){
			Engine.timers.RemoveAll(t => t.owner == this && t.method == methodName);
		}

		// Runs at once up to the first yield.
		public void StartCoroutine(IEnumerator routine){
			// Returns nothing, where Unity's StartCoroutine returns a Coroutine handle.
			Engine.Resume(new Engine.Timer { owner = this, routine = routine });
		}
	}

	public class Transform : Component {
		Transform m_parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent {
			get { return m_parent; }
			set { SetParent(value); }
		}

		/// <summary>
		/// This keeps local position and rotation, so the world place follows the new parent.
		/// Unity's SetParent keeps the world place by default.
		/// </summary>
		public void SetParent(Transform p){
			if (m_parent != null) m_parent.children.Remove(this);
			m_parent = p;
			if (p != null) p.children.Add(this);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index){ return children[index]; }

		public Vector3 position {
			get { return m_parent == null ? localPosition : m_parent.ToWorld(localPosition); }
			set { localPosition = m_parent == null ? value : m_parent.ToLocal(value); }
		}

		public Quaternion rotation {
			get { return m_parent == null ? localRotation : m_parent.rotation * localRotation; }
			set { localRotation = m_parent == null ? value : Quaternion.Inverse(m_parent.rotation) * value; }
		}

		/// <summary>
		/// This property is set-only here; Unity's eulerAngles can also be read.
		/// </summary>
		public Vector3 eulerAngles {
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 up { get { return rotation * new Vector3(0, 1, 0); } }
		public Vector3 forward { get { return rotation * new Vector3(0, 0, 1); } }

		// Turns the forward axis to the target, keeping the world's up.
		public void LookAt(Transform target){
			Vector3 d = target.position - position;
			rotation = Quaternion.Euler((float)(-Math.Asin(d.y / d.magnitude) * 180 / Math.PI), (float)(Math.Atan2(d.x, d.z) * 180 / Math.PI), 0);
		}

		Vector3 ToWorld(Vector3 p){
			p = localRotation * new Vector3(p.x * localScale.x, p.y * localScale.y, p.z * localScale.z) + localPosition;
			return m_parent == null ? p : m_parent.ToWorld(p);
		}

		Vector3 ToLocal(Vector3 p){
			if (m_parent != null) p = m_parent.ToLocal(p);
			p = Quaternion.Inverse(localRotation) * (p - localPosition);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
	}

	public class RectTransform : Transform {}
}
