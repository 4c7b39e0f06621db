// Stand-in for the game engine's player loop: scene start (Awake, Start), frames (Update, coroutines,
// OnGUI, destroys) on simulated time. Load and RunFrame are the host's calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine.SceneManagement {
	public static class SceneManager {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static bool loading;

		// The host's call: builds a new scene, then runs Awake and Start on it.
		public static void Load(Action build) {
			objects.Clear();
			pendingDestroy.Clear();
			coroutines.Clear();
			Resources.Reset();
			Time.Reset();
			loading = true;
			build();
			loading = false;
			foreach (MonoBehaviour m in Behaviours()) Awake(m);
			foreach (MonoBehaviour m in Behaviours()) Begin(m);
		}

		// The host's call: one frame of the player loop.
		public static void RunFrame() {
			// Unlike Unity's loop, a frame here runs no FixedUpdate, LateUpdate or OnEnable, and
			// OnGUI is called once a frame, not once for each GUI event.
			Time.Advance();
			foreach (MonoBehaviour m in Behaviours()) {
				Begin(m);
				Call(m, "Update");
			}
			foreach (Coroutine co in coroutines.ToList()) {
				if (co.done || (co.waitFor != null && !co.waitFor.done) || Time.now < co.resumeAt) continue;
				Step(co);
			}
			coroutines.RemoveAll(co => co.done);
			GUI.labels.Clear();
			foreach (MonoBehaviour m in Behaviours()) Call(m, "OnGUI");
			foreach (Object o in pendingDestroy.ToList()) Remove(o);
			pendingDestroy.Clear();
		}

		static List<MonoBehaviour> Behaviours() {
			return objects.Where(g => !g.isAsset && g.activeInHierarchy).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(m => m.enabled).ToList();
		}

		internal static void Awake(Component c) {
			MonoBehaviour m = c as MonoBehaviour;
			if (m == null || loading || m.awoken || m.gameObject.isAsset) return;
			m.awoken = true;
			Call(m, "Awake");
		}

		static void Begin(MonoBehaviour m) {
			if (m.started) return;
			m.started = true;
			Call(m, "Start");
		}

		static void Call(MonoBehaviour m, string method) {
			MethodInfo info = m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
			if (info == null || m.destroyed) return;
			try {
				info.Invoke(m, null);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			}
		}

		internal static void Step(Coroutine co) {
			try {
				co.waitFor = null;
				if (!co.routine.MoveNext()) {
					co.done = true;
					return;
				}
			} catch (Exception e) {
				co.done = true;
				Debug.LogException(e);
				return;
			}
			object y = co.routine.Current;
			if (y is WaitForSeconds) co.resumeAt = Time.now + ((WaitForSeconds)y).seconds - 1e-6;
			else if (y is Coroutine) co.waitFor = (Coroutine)y;
			else co.resumeAt = Time.now + Time.deltaTime / 2;
		}

		static void Remove(Object o) {
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				c.destroyed = true;
				return;
			}
			go.transform.SetParent(null, false);
			MarkDestroyed(go);
		}

		static void MarkDestroyed(GameObject go) {
			go.destroyed = true;
			objects.Remove(go);
			foreach (Component c in go.components) c.destroyed = true;
			foreach (Transform child in go.transform) MarkDestroyed(child.gameObject);
		}
	}
}
