// Stand-in for the game engine's object model (Object, GameObject, Component, Transform, MonoBehaviour):
// a plain re-implementation of the engine behaviour the scripts rely on, not the engine itself.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		public virtual string name { get; set; }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) {
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj) {
			if (obj) SceneManager.pendingDestroy.Add(obj);
		}

		public static Object Instantiate(Object original) {
			// Only GameObjects can be copied here, because a Component argument fails this cast;
			// Unity clones the component's whole GameObject.
			GameObject go = ((GameObject)original).Clone(null);
			go.name = original.name + "(Clone)";
			return go;
		}
		public static T Instantiate<T>(T original) where T : Object { return (T)Instantiate((Object)original); }
	}

	public sealed class GameObject : Object {
		internal List<Component> components = new List<Component>();
		internal bool isAsset;
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject(string name) {
			this.name = name;
			// Every object gets a RectTransform here; in Unity a plain GameObject gets a
			// Transform.
			transform = new RectTransform();
			Attach(transform);
			SceneManager.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only sets the flag, whereas Unity also calls OnEnable or OnDisable on the object's
		/// behaviours.
		/// </summary>
		public void SetActive(bool value) { active = value; }

		void Attach(Component c) { c.gameObject = this; components.Add(c); }

		public T AddComponent<T>() where T : Component {
			T c = Activator.CreateInstance<T>();
			Attach(c);
			SceneManager.Awake(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		// Looks at this object first, then its children depth first.
		public T GetComponentInChildren<T>() {
			T c = GetComponent<T>();
			if (c != null) return c;
			// Inactive children are searched too, while Unity's GetComponentInChildren() skips
			// inactive objects unless includeInactive is true.
			foreach (Transform child in transform) {
				c = child.gameObject.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return default(T);
		}

		// Deep copy with children and components; run-time listeners are not copied.
		internal GameObject Clone(Transform parent) {
			GameObject go = new GameObject(name);
			go.active = active;
			Transform t = go.transform;
			t.localPosition = transform.localPosition;
			t.localEulerAngles = transform.localEulerAngles;
			t.localRotation = transform.localRotation;
			t.localScale = transform.localScale;
			if (parent != null) t.SetParent(parent, false);
			foreach (Component c in components.Where(c => !(c is Transform))) {
				Component copy = c.Copy();
				go.Attach(copy);
				SceneManager.Awake(copy);
			}
			foreach (Transform child in transform) child.gameObject.Clone(t);
			return go;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }

		internal virtual Component Copy() {
			Component c = (Component)MemberwiseClone();
			c.destroyed = false;
			return c;
		}
	}

	public class Behaviour : Component {
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		internal override Component Copy() {
			MonoBehaviour m = (MonoBehaviour)base.Copy();
			m.awoken = m.started = false;
			return m;
		}

		// Runs to the first yield at once, then continues in the frame loop.
		public Coroutine StartCoroutine(IEnumerator routine) {
			Coroutine co = new Coroutine(routine);
			SceneManager.Step(co);
			if (!co.done) SceneManager.coroutines.Add(co);
			return co;
		}

		public Coroutine StartCoroutine(string methodName) {
			MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			return StartCoroutine((IEnumerator)m.Invoke(this, null));
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localEulerAngles { get; set; }
		public Quaternion localRotation { get; set; } = Quaternion.identity;
		public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

		// Positions are plain values: a world position is the sum of the local ones.
		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public void SetParent(Transform p) { SetParent(p, true); }
		public void SetParent(Transform p, bool worldPositionStays) {
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays) position = world;
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
		public void SetSiblingIndex(int index) {
			List<Transform> list = parentTransform.children;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform {
		public Vector2 anchoredPosition { get; set; }
		/// <summary>
		/// A fixed default size in this stub; Unity derives rect from the anchors, the size delta
		/// and the parent's rect.
		/// </summary>
		public Rect rect { get; set; } = new Rect(0, 0, 300, 600);
	}

	public sealed class Coroutine {
		internal IEnumerator routine;
		internal bool done;
		internal double resumeAt;
		internal Coroutine waitFor;
		internal Coroutine(IEnumerator routine) { this.routine = routine; }
	}

	public sealed class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}
}
