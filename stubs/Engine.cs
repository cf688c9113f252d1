// Stand-in for the Unity engine's player loop: the scene's objects, frames of a fixed step, the
// messages Unity sends by name (Start, Update, OnGUI, OnMouse*, OnTrigger*), coroutines, Invoke,
// scene reload, and the input that the host sets. Nothing is drawn; what a player would see or
// hear is printed through Print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
	public static partial class Engine {
		/// <summary>Where printed lines go; the host points it at its output.</summary>
		public static Action<string> Output = Console.WriteLine;
		public static float FrameStep = 0.02f;
		public static int FrameCount;
		public static System.Random Random = new System.Random(0);

		// Input, set by the host.
		public static Collider Pointer;
		public static bool Button;
		public static string GuiClick;
		public static readonly List<KeyValuePair<Collider, Collider>> Touching = new List<KeyValuePair<Collider, Collider>>();
		public static GameObject Pressed { get; private set; }
		public static Collider PressedCollider { get; private set; }

		// Application settings, set by the host.
		public static SystemLanguage Language = SystemLanguage.English;
		public static string Version = "1.0";
		public static string BundleIdentifier = "com.example.airport";
		public static string PrefsFile;
		public static bool QuitRequested;
		/// <summary>Builds the scene again after Application.LoadLevel.</summary>
		public static Action Reload;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Routine> invokes = new List<Routine>();
		internal static readonly HashSet<GameObject> watched = new HashSet<GameObject>();
		internal static readonly HashSet<GameObject> pictures = new HashSet<GameObject>();
		internal static readonly List<Object> toDestroy = new List<Object>();
		internal static bool loadLevel;
		internal static bool buttonDown, buttonUp, inGui;
		static bool buttonPrev;
		static Dictionary<KeyValuePair<Collider, Collider>, bool> contacts = new Dictionary<KeyValuePair<Collider, Collider>, bool>();
		static readonly Dictionary<Type, Dictionary<string, MethodInfo>> methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

		public static void Print(string line) {
			Output?.Invoke(line);
		}

		public static IEnumerable<GameObject> Objects { get { return objects.ToArray(); } }

		/// <summary>Prints "shown NAME" whenever this object is switched on.</summary>
		public static void Watch(GameObject go) {
			watched.Add(go);
		}

		/// <summary>Prints "sprite NAME: PICTURE" whenever this object's SpriteRenderer is given one.</summary>
		public static void WatchPictures(GameObject go) {
			pictures.Add(go);
		}

		/// <summary>Takes an object out of the scene, as a prefab asset: only its clones play.</summary>
		public static void MakePrefab(GameObject go) {
			foreach(GameObject child in go.Hierarchy()) {
				objects.Remove(child);
				foreach(Component c in child.components) {
					if(c is MonoBehaviour b) {
						behaviours.Remove(b);
					}
				}
				child.isAsset = true;
			}
		}

		/// <summary>Clears the whole scene and the input, as at a new start of the program.</summary>
		public static void Reset() {
			foreach(GameObject go in objects) {
				go.destroyed = true;
				foreach(Component c in go.components) {
					c.destroyed = true;
				}
			}
			objects.Clear();
			behaviours.Clear();
			routines.Clear();
			invokes.Clear();
			watched.Clear();
			pictures.Clear();
			toDestroy.Clear();
			Touching.Clear();
			contacts.Clear();
			Pointer = null;
			Pressed = null;
			PressedCollider = null;
			Button = buttonPrev = false;
			GuiClick = null;
			loadLevel = QuitRequested = false;
			Time.time = 0f;
			FrameCount = 0;
			PlayerPrefs.loaded = null;
		}

		internal static MethodInfo Method(Type type, string name) {
			if(!methods.TryGetValue(type, out Dictionary<string, MethodInfo> byName)) {
				byName = new Dictionary<string, MethodInfo>();
				methods[type] = byName;
			}
			if(!byName.TryGetValue(name, out MethodInfo method)) {
				for(Type t = type; t != null && method == null; t = t.BaseType) {
					foreach(MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						if(m.Name == name) {
							method = m;
							break;
						}
					}
				}
				byName[name] = method;
			}
			return method;
		}

		/// <summary>Calls the named method, if the behaviour has one, as Unity sends a message.</summary>
		internal static bool Send(MonoBehaviour b, string name, object arg) {
			MethodInfo m = Method(b.GetType(), name);
			if(m == null) {
				return false;
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { arg };
			try {
				object result = m.Invoke(b, args);
				if(result is IEnumerator routine) {
					b.StartRoutine(routine, null);
				}
			} catch(TargetInvocationException e) {
				LogException(e.InnerException);
			}
			return true;
		}

		internal static void LogException(Exception e) {
			Print("exception: " + e.GetType().Name + ": " + e.Message + " " + FirstFrame(e));
		}

		static string FirstFrame(Exception e) {
			string trace = e.StackTrace ?? "";
			int end = trace.IndexOf('\n');
			return (end < 0 ? trace : trace.Substring(0, end)).Trim();
		}

		/// <summary>Sends a message to every live behaviour of the object, as SendMessage does.</summary>
		public static bool SendMessage(GameObject go, string name, object arg) {
			bool found = false;
			if(go == null) {
				return false;
			}
			foreach(Component c in go.components.ToArray()) {
				if(c is MonoBehaviour b && b.enabled && go.activeInHierarchy) {
					found |= Send(b, name, arg);
				}
			}
			return found;
		}

		static bool Live(Collider c) {
			return !ReferenceEquals(c, null) && !c.destroyed && c.enabled && c.gameObject.activeInHierarchy;
		}

		/// <summary>One frame of the player loop.</summary>
		public static void Frame() {
			FrameCount++;
			Time.deltaTime = FrameStep;
			Time.time += FrameStep;

			foreach(MonoBehaviour b in behaviours.ToArray()) {
				if(!b.started && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy) {
					b.started = true;
					Send(b, "Start", null);
				}
			}

			Triggers();

			buttonDown = Button && !buttonPrev;
			buttonUp = !Button && buttonPrev;
			buttonPrev = Button;
			if(buttonDown) {
				Pressed = null;
				PressedCollider = null;
				if(Live(Pointer)) {
					Pressed = Pointer.gameObject;
					PressedCollider = Pointer;
					SendMessage(Pressed, "OnMouseDown", null);
				}
			} else if(Button && Pressed != null) {
				SendMessage(Pressed, "OnMouseDrag", null);
			}
			if(buttonUp && Pressed != null) {
				SendMessage(Pressed, "OnMouseUp", null);
				Pressed = null;
				PressedCollider = null;
			}

			foreach(MonoBehaviour b in behaviours.ToArray()) {
				if(b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && Method(b.GetType(), "Update") != null) {
					Send(b, "Update", null);
				}
			}

			foreach(Routine r in routines.ToArray()) {
				if(r.done || r.frame == FrameCount || Time.time < r.until) {
					continue;
				}
				r.Step();
			}
			routines.RemoveAll(r => r.done);

			foreach(Routine r in invokes.ToArray()) {
				if(!r.done && Time.time >= r.until) {
					r.done = true;
					Send(r.owner, r.name, null);
				}
			}
			invokes.RemoveAll(r => r.done);

			inGui = true;
			foreach(MonoBehaviour b in behaviours.ToArray()) {
				if(b.enabled && !b.destroyed && b.gameObject.activeInHierarchy && Method(b.GetType(), "OnGUI") != null) {
					Send(b, "OnGUI", null);
				}
			}
			inGui = false;
			GuiClick = null;

			foreach(Object o in toDestroy.ToArray()) {
				o.DestroyNow();
			}
			toDestroy.Clear();

			if(loadLevel) {
				loadLevel = false;
				foreach(GameObject go in objects.ToArray()) {
					if(go.transform.parent == null && !go.dontDestroy) {
						go.DestroyNow();
					}
				}
				Reload?.Invoke();
			}
		}

		/// <summary>Trigger messages between the dragged collider and the one under the pointer, and
		/// between the pairs the input names as touching, while both are live.</summary>
		static void Triggers() {
			var now = new Dictionary<KeyValuePair<Collider, Collider>, bool>();
			if(Button && Live(PressedCollider) && Live(Pointer) && !ReferenceEquals(PressedCollider, Pointer)) {
				now[new KeyValuePair<Collider, Collider>(PressedCollider, Pointer)] = true;
			}
			foreach(KeyValuePair<Collider, Collider> pair in Touching) {
				if(Live(pair.Key) && Live(pair.Value)) {
					now[pair] = true;
				}
			}
			foreach(KeyValuePair<Collider, Collider> pair in contacts.Keys) {
				if(!now.ContainsKey(pair)) {
					Contact(pair, "OnTriggerExit");
				}
			}
			foreach(KeyValuePair<Collider, Collider> pair in now.Keys) {
				if(Live(pair.Key) && Live(pair.Value)) {
					Contact(pair, contacts.ContainsKey(pair) ? "OnTriggerStay" : "OnTriggerEnter");
				}
			}
			contacts = now;
		}

		static void Contact(KeyValuePair<Collider, Collider> pair, string message) {
			SendMessage(pair.Key.gameObject, message, pair.Value);
			SendMessage(pair.Value.gameObject, message, pair.Key);
		}
	}

	/// <summary>A running coroutine or a pending Invoke.</summary>
	internal class Routine {
		public MonoBehaviour owner;
		public string name;
		public IEnumerator body;
		public float until;
		public int frame;
		public bool done;

		public void Step() {
			try {
				if(!body.MoveNext()) {
					done = true;
					return;
				}
			} catch(Exception e) {
				done = true;
				Engine.LogException(e);
				return;
			}
			until = body.Current is WaitForSeconds wait ? Time.time + wait.seconds - 0.0001f : 0f;
		}
	}
}
