// Stand-in for the game engine's assets and media: Resources loading, text, sprites, materials, audio
// (clips, sources, local WAV loading), animation and line renderers. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine {
	public static class Resources {
		static Dictionary<string, Object> prefabs = new Dictionary<string, Object>();
		static Dictionary<string, Object> cache = new Dictionary<string, Object>();

		internal static void Reset() { prefabs.Clear(); cache.Clear(); }

		// The host's call: registers a prefab under its Resources path; it leaves the scene.
		public static void AddPrefab(string path, GameObject prefab) {
			MarkAsset(prefab);
			prefabs[path] = prefab;
		}

		static void MarkAsset(GameObject go) {
			go.isAsset = true;
			foreach (Transform child in go.transform) MarkAsset(child.gameObject);
		}

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

		// Prefabs first, then files under the output's Resources folder; missing art is a blank placeholder.
		public static Object Load(string path, Type type) {
			Object o;
			if (prefabs.TryGetValue(path, out o)) return o;
			string key = path + ":" + type;
			if (cache.TryGetValue(key, out o)) return o;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if ((type == null || type == typeof(TextAsset)) && File.Exists(file + ".txt")) {
				o = new TextAsset { text = File.ReadAllText(file + ".txt"), name = path };
			} else if ((type == null || type == typeof(AudioClip)) && File.Exists(file + ".wav")) {
				o = AudioClip.FromWav(file + ".wav");
			} else if (type == typeof(Sprite)) {
				o = new Sprite { name = path };
			} else if (type == typeof(Material)) {
				o = new Material { name = path };
			}
			if (o != null) cache[key] = o;
			return o;
		}
	}

	public class TextAsset : Object {
		public string text { get; internal set; }
	}

	public class Sprite : Object {
	}

	public class Material : Object {
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		public void SetColor(string name, Color color) { colors[name] = color; }
		public Color GetColor(string name) { Color c; colors.TryGetValue(name, out c); return c; }
	}

	public enum AudioType {
		WAV
	}

	public class AudioClip : Object {
		public float length { get; private set; }

		// Reads the length from a RIFF WAVE header: data bytes over bytes a second.
		internal static AudioClip FromWav(string file) {
			byte[] b = File.ReadAllBytes(file);
			int byteRate = 1, data = 0;
			for (int pos = 12; pos + 8 <= b.Length; ) {
				string id = Encoding.ASCII.GetString(b, pos, 4);
				int size = BitConverter.ToInt32(b, pos + 4);
				if (id == "fmt ") byteRate = BitConverter.ToInt32(b, pos + 16);
				if (id == "data") data = size;
				pos += 8 + size + (size & 1);
			}
			return new AudioClip { name = Path.GetFileNameWithoutExtension(file), length = (float)data / byteRate };
		}
	}

	public class AudioSource : Behaviour {
		double endTime;
		public AudioClip clip { get; set; }
		public bool isPlaying { get { return Time.now < endTime; } }
		public void PlayOneShot(AudioClip clip) {
			this.clip = clip;
			endTime = Time.now + (clip == null ? 0 : clip.length);
		}
		public void Stop() { endTime = 0; }
	}

	public class Animation : Behaviour {
		public string lastPlayed { get; private set; }	// read by the host's screen
		public bool Play(string animation) { lastPlayed = animation; return true; }
	}

	public class LineRenderer : Component {
		Vector3[] positions = new Vector3[2];
		public void SetPosition(int index, Vector3 position) { positions[index] = position; }
		internal override Component Copy() {
			LineRenderer l = (LineRenderer)base.Copy();
			l.positions = (Vector3[])positions.Clone();
			return l;
		}
	}

	// Loads local files only ("file://"), at once.
	public class WWW {
		readonly string path;
		public WWW(string url) { path = url.StartsWith("file://") ? url.Substring(7) : url; }
		public bool isDone { get { return true; } }
		public AudioClip GetAudioClip(bool threeD, bool stream, AudioType audioType) { return AudioClip.FromWav(path); }
	}
}
