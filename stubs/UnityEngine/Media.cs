// Stand-in for the Unity engine (not Unity's code): camera, input, time, animation events, and a
// renderer and audio device that print what a player would see or hear.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	// a blank placeholder: a name and a size
	public class Sprite : Object {
		public Vector2 size;
		public Sprite(string name, float width, float height) { this.name = name; size = new Vector2(width, height); }
	}

	public class Renderer : Behaviour {
		public Bounds bounds { get { return new Bounds { size = (this as SpriteRenderer)?.sprite?.size ?? new Vector2(0, 0) }; } }
	}

	public class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	// its clip is a list of animation events, sent while the animator is enabled
	public class Animator : Behaviour {
		public List<(float time, string function, string parameter)> events = new List<(float, string, string)>();
		public float length;	// when above 0, the clip repeats after it
		float time;
		int next;

		/// <summary>
		/// Empty here; in Unity it sets a bool parameter of the animator's controller.
		/// </summary>
		public void SetBool(string name, bool value) {
		}

		internal void Advance(float dt) {
			time += dt;
			while (next < events.Count && events[next].time <= time && !destroyed)
				gameObject.SendMessage(events[next].function, events[next++].parameter);
			if (length > 0 && time >= length) {
				time -= length;
				next = 0;
			}
		}
	}

	public class AudioClip : Object {
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public float volume = 1;
		public void Play() { Console.WriteLine("[music] " + clip.name); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Console.WriteLine("[sound] " + clip.name); }
	}

	public class Texture : Object {
	}

	public enum FilterMode { Point }

	public class Texture2D : Texture {
		public FilterMode filterMode;
		public Texture2D(int width, int height) {
		}
		public void SetPixel(int x, int y, Color color) {
		}
		public void Apply() {
		}
	}

	public class GUIStyleState {
		public Texture2D background;
		public Color textColor;
	}

	public class GUIStyle {
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
	}

	public static class GUI {
		static string shown;
		public static int depth;
		public static void Label(Rect position, Texture image, GUIStyle style) {
		}
		public static void Label(Rect position, string text, GUIStyle style) {
			if (text != shown)
				Console.WriteLine("[gui] " + text);
			shown = text;
		}
	}

	public static class Screen {
		public static int width = 800, height = 600;
	}

	// orthographic, looking from its transform
	public class Camera : Behaviour {
		public float orthographicSize = 5;
		public static Camera main { get { return Engine.All<Camera>().FirstOrDefault(); } }
		public Rect rect { get { return new Rect(0, 0, 1, 1); } }
		public Rect pixelRect { get { return new Rect(0, 0, Screen.width, Screen.height); } }
		public Vector3 ScreenToWorldPoint(Vector3 p) {
			float unit = orthographicSize * 2 / Screen.height;
			return transform.position + new Vector3((p.x - Screen.width / 2f) * unit, (p.y - Screen.height / 2f) * unit, p.z);
		}
	}

	public enum KeyCode { Return }

	// the host sets the mouse and the Return key
	public static class Input {
		public static Vector3 mousePosition;
		public static bool mouseHeld, enterPressed;
		static bool wasHeld, down;

		internal static void NextFrame() {
			down = mouseHeld && !wasHeld;
			wasHeld = mouseHeld;
		}
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		/// <summary>
		/// The key is ignored: any KeyCode answers with enterPressed, unlike Unity, which tests the
		/// named key.
		/// </summary>
		public static bool GetKeyDown(KeyCode key) { return enterPressed; }
	}

	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
	}

	public static class Resources {
		/// <summary>
		/// Every file under the folder becomes an AudioClip named after it, whatever T is, so any
		/// other T throws InvalidCastException; Unity loads real assets of type T.
		/// </summary>
		public static T[] LoadAll<T>(string path) where T : Object {
			return Directory.GetFiles(Path.Combine(AppContext.BaseDirectory, "Resources", path))
				.Select(f => (T) (Object) new AudioClip { name = Path.GetFileNameWithoutExtension(f) }).ToArray();
		}
	}

	public static class Application {
		public static void LoadLevel(string name) { Engine.levelToLoad = name; }
	}

	public static class LayerMask {
		public static string[] names = new string[32];	// the project's settings, named by the host
		public static string LayerToName(int layer) { return names[layer] ?? ""; }
	}

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}
}
