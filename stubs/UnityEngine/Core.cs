// Stand-in for the game engine's core value types and services (maths, time, screen, camera, logging, GUI).
using System;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) {
			t = Math.Max(0f, Math.Min(1f, t));
			return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
		}
	}

	public struct Quaternion {
		public float x, y, z, w;
		public static Quaternion identity { get { return new Quaternion { w = 1 }; } }
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public struct Color {
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color black { get { return new Color(0, 0, 0, 1); } }
		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color red { get { return new Color(1, 0, 0, 1); } }
		public static Color green { get { return new Color(0, 1, 0, 1); } }
	}

	public struct Color32 {
		public byte r, g, b, a;
		public Color32(byte r, byte g, byte b, byte a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static implicit operator Color(Color32 c) { return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f); }
		/// <summary>
		/// Unity clamps each channel to 0..1 before scaling; this stub does not, so a channel
		/// outside that range is cast to byte unclamped.
		/// </summary>
		public static implicit operator Color32(Color c) {
			return new Color32((byte)Math.Round(c.r * 255), (byte)Math.Round(c.g * 255), (byte)Math.Round(c.b * 255), (byte)Math.Round(c.a * 255));
		}
	}

	public static class Time {
		internal static double now;
		/// <summary>
		/// Fixed at 0.05 seconds in this stub, so every frame adds the same step to simulated time;
		/// Unity measures each frame.
		/// </summary>
		public static float deltaTime { get { return 0.05f; } }
		public static float time { get { return (float)now; } }
		internal static void Reset() { now = 0; }
		internal static void Advance() { now += deltaTime; }
	}

	public struct Resolution {
		public int width, height;
	}

	public static class Screen {
		public static int width { get; private set; } = 1366;
		public static int height { get; private set; } = 768;
		public static bool fullScreen { get; set; } = true;
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}

	public static class Application {
		public static bool quitRequested;	// read by the host
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static void Quit() { quitRequested = true; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogException(Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
	}

	// An orthographic view: 100 screen pixels a world unit, the camera at the screen's centre.
	public class Camera : Behaviour {
		/// <summary>
		/// Takes the first active object that has a Camera; Unity's Camera.main looks for an
		/// enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return SceneManagement.SceneManager.objects.Find(g => g.activeInHierarchy && g.GetComponent<Camera>() != null)?.GetComponent<Camera>(); } }

		public Vector3 WorldToScreenPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) * 100 + Screen.width / 2f, (p.y - c.y) * 100 + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 p) {
			Vector3 c = transform.position;
			return new Vector3((p.x - Screen.width / 2f) / 100 + c.x, (p.y - Screen.height / 2f) / 100 + c.y, p.z + c.z);
		}
	}

	public class Canvas : Behaviour {
		/// <summary>
		/// Always 1 here, while in Unity it follows the canvas scaler and the screen.
		/// </summary>
		public float scaleFactor { get { return 1f; } }
	}

	public class GUIStyleState {
		public Color textColor;
	}

	public class GUIStyle {
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
	}

	public static class GUI {
		public static readonly List<string> labels = new List<string>();	// read by the host's screen
		public static Color color;
		public static void Label(Rect position, string text) { labels.Add(text); }
		public static void Label(Rect position, string text, GUIStyle style) { labels.Add(text); }
	}

	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent {
		readonly List<UnityAction> calls = new List<UnityAction>();
		public void AddListener(UnityAction call) { calls.Add(call); }
		public void Invoke() { foreach (UnityAction a in calls.ToArray()) a(); }
	}

	public class UnityEvent<T0> {
		readonly List<UnityAction<T0>> calls = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { calls.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in calls.ToArray()) a(arg0); }
	}
}
