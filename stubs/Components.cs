// Stand-in for Unity's components and services as the scripts call them: colliders and physics
// (no geometry: a ray hits what the host's pointer is on), drawing that only holds data, audio that
// prints what plays, input set by the host, time, resources (blank placeholders named by their
// path), the application, the screen, PlayerPrefs in the host's file, GUI buttons and Debug.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public class SerializeField : Attribute { }
	public class SpaceAttribute : Attribute { }
	public class RangeAttribute : Attribute {
		public RangeAttribute(float min, float max) { }
	}

	public enum RuntimePlatform { WindowsEditor, OSXEditor, LinuxEditor, Android, IPhonePlayer }
	public enum SystemLanguage { English, Russian, Portuguese, Spanish, German, French, Italian, Polish, Ukrainian, Chinese, Japanese, Unknown }
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class Collider : Component {
		public bool enabled = true;
	}

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		public Vector3 center;
	}

	/// <summary>A 2D collider: it takes taps and drags, but 3D rays pass it by.</summary>
	public class BoxCollider2D : Collider {
	}

	public class Renderer : Component {
		public bool enabled = true;
	}

	public class Sprite : Object {
	}

	public class SpriteRenderer : Renderer {
		Sprite shown;
		public Color color = Color.white;

		/// <summary>On an object whose pictures the host watches, each picture it is given is printed.</summary>
		public Sprite sprite {
			get { return shown; }
			set {
				if(value != null && Engine.pictures.Contains(gameObject)) {
					Engine.Print("sprite " + name + ": " + value.name);
				}
				shown = value;
			}
		}
	}

	public class TextMesh : Component {
		string shown = "";
		public int fontSize;

		/// <summary>Prints each text it is given, as a player sees it shown (an empty one only when it
		/// clears a text).</summary>
		public string text {
			get { return shown; }
			set {
				if(value != shown || !string.IsNullOrEmpty(value)) {
					Engine.Print("text " + name + ": \"" + value + "\"");
				}
				shown = value;
			}
		}
	}

	public class ParticleSystem : Component {
		public bool enableEmission;
		public void Play() { }
	}

	public class Camera : Behaviour {
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		public static Camera main {
			get {
				foreach(GameObject go in Engine.objects) {
					if(go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) {
						return go.GetComponent<Camera>();
					}
				}
				return null;
			}
		}

		/// <summary>Screen and world are the same plane.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(position, Vector3.forward); }
	}

	public class AudioClip : Object {
	}

	/// <summary>Prints each clip it starts; isPlaying holds from Play until Stop.</summary>
	public class AudioSource : Component {
		public AudioClip clip;
		public float volume = 1f;
		public bool isPlaying { get; private set; }

		public void Play() {
			isPlaying = true;
			if(clip != null) {
				Engine.Print(name + ": " + clip.name);
			}
		}

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip oneShot) {
			Engine.Print(name + ": " + (oneShot == null ? "(none)" : oneShot.name));
		}
	}

	/// <summary>No geometry: every ray hits the live 3D collider that the host's pointer is on.</summary>
	public static class Physics {
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance) {
			hit = new RaycastHit();
			Collider c = Engine.Pointer;
			if(ReferenceEquals(c, null) || c.destroyed || !c.enabled || !c.gameObject.activeInHierarchy || c is BoxCollider2D) {
				return false;
			}
			hit.collider = c;
			return true;
		}

		public static bool Raycast(Ray ray, out RaycastHit hit) { return Raycast(ray, out hit, float.PositiveInfinity); }

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance) {
			return Raycast(new Ray(origin, direction), out hit, maxDistance);
		}
	}

	public static class Input {
		static Vector3 last;

		/// <summary>The world position of what the pointer is on, moved by the host's scrub offset.</summary>
		public static Vector3 mousePosition {
			get {
				if(!ReferenceEquals(Engine.Pointer, null) && !Engine.Pointer.destroyed) {
					last = Engine.Pointer.transform.position + Engine.PointerOffset;
				}
				return last;
			}
		}

		public static bool GetMouseButton(int button) { return button == 0 && Engine.Button; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.buttonDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && Engine.buttonUp; }
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	/// <summary>No art or sound files ship: every load gives a blank asset named by its path.</summary>
	public static class Resources {
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object, new() {
			if(!loaded.TryGetValue(typeof(T).Name + ":" + path, out Object asset)) {
				asset = new T { name = path };
				loaded[typeof(T).Name + ":" + path] = asset;
			}
			return (T)asset;
		}
	}

	public static class Application {
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static SystemLanguage systemLanguage { get { return Engine.Language; } }
		public static string version { get { return Engine.Version; } }
		public static string bundleIdentifier { get { return Engine.BundleIdentifier; } }

		public static void OpenURL(string url) { Engine.Print("url: " + url); }

		public static void Quit() {
			Engine.Print("quit");
			Engine.QuitRequested = true;
		}

		/// <summary>At the end of the frame every object but those kept on load is destroyed and the
		/// host builds the scene again.</summary>
		public static void LoadLevel(int index) {
			Engine.Print("load level " + index);
			Engine.loadLevel = true;
		}
	}

	public static class Screen {
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
		public static int sleepTimeout { get; set; }
	}

	/// <summary>Kept in the host's prefs file, one "key=value" a line.</summary>
	public static class PlayerPrefs {
		internal static Dictionary<string, string> loaded;

		static Dictionary<string, string> Prefs {
			get {
				if(loaded == null) {
					loaded = new Dictionary<string, string>();
					if(Engine.PrefsFile != null && File.Exists(Engine.PrefsFile)) {
						foreach(string line in File.ReadAllLines(Engine.PrefsFile)) {
							int at = line.IndexOf('=');
							if(at > 0) {
								loaded[line.Substring(0, at)] = line.Substring(at + 1);
							}
						}
					}
				}
				return loaded;
			}
		}

		public static bool HasKey(string key) { return Prefs.ContainsKey(key); }
		public static string GetString(string key) { return Prefs.TryGetValue(key, out string value) ? value : ""; }

		public static void SetString(string key, string value) {
			Engine.Print("prefs: " + key + " = " + value);
			Prefs[key] = value;
			if(Engine.PrefsFile != null) {
				File.WriteAllLines(Engine.PrefsFile, Prefs.Select(p => p.Key + "=" + p.Value));
			}
		}
	}

	public static class GUI {
		/// <summary>True for the label that the host's input clicks in this frame's OnGUI.</summary>
		public static bool Button(Rect position, string text) {
			return Engine.inGui && Engine.GuiClick == text;
		}
	}

	public static class Debug {
		public static void Log(object message) { Engine.Print("log: " + message); }
	}

	public static partial class Engine {
		/// <summary>Added to the pointer's position, so a drag scrubs about its target.</summary>
		public static Vector3 PointerOffset;
	}
}

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}
}
