/*
 * Sets up a fresh run of the game and drives it from text commands. The constructor clears Engine
 * and every captured static field, then applies the seed, language, prefs file and a timestamping
 * output hook before building the Scene; Engine.Reload is pointed at Build, so a reload replaces
 * the scene. Run trims and splits a line, echoes it and hands it to Command. Pointer commands aim
 * Engine.Pointer at a collider found through Find, toggle Engine.Button and advance frames through
 * Wait. ArgumentExceptions from name lookups and argument checks are printed as "error:" lines and
 * make Run return false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Does Unity's part: builds the scene, starts it, runs frames, and turns commands into a player's
/// taps and drags. Every line the game prints goes to the writer with the game time before it.
/// </summary>
public class Game {
	/// <summary>
	/// Receives echoed commands, listings, error lines and the game's own timestamped output, all
	/// in one stream.
	/// </summary>
	readonly TextWriter writer;
	/// <summary>
	/// Replaced by every Build, including the ones Engine.Reload triggers, so a held reference can
	/// go stale after a reload.
	/// </summary>
	public Scene scene;
	/// <summary>
	/// Mirrors Engine.QuitRequested; the "quit" command sets it, and Wait stops its frame loop once
	/// it is true.
	/// </summary>
	public bool Ended { get { return Engine.QuitRequested; } }

	/// <summary>
	/// The settings are applied after both resets and before Build, so the scene is built with this
	/// seed, language and prefs file.
	/// </summary>
	public Game(TextWriter writer, int seed = 0, SystemLanguage language = SystemLanguage.English, string prefs = null) {
		this.writer = writer;
		Engine.Reset();
		ResetStatics();
		Engine.Random = new System.Random(seed);
		Engine.Language = language;
		Engine.PrefsFile = prefs;
		// The time is formatted with the invariant culture and padded to seven characters; for
		// example, Time.time 3.5 gives "   3.50 " before the line.
		Engine.Output = line => writer.WriteLine(Time.time.ToString("0.00", CultureInfo.InvariantCulture).PadLeft(7) + " " + line);
		Engine.Reload = Build;
		Build();
	}

	/// <summary>
	/// Filled once per process on the first Game, then reused by every later Game as the set of
	/// values to restore.
	/// </summary>
	static Dictionary<FieldInfo, object> initialStatics;

	/// <summary>A new Game is a new start of the program: the game's static fields, and those of the
	/// plugins' stand-ins, start over from the values their types began with.</summary>
	static void ResetStatics() {
		if(initialStatics == null) {
			initialStatics = new Dictionary<FieldInfo, object>();
			// Scans the assembly that declares C_Audio and the one that declares
			// RewardBasedVideoAd.
			foreach(Type type in typeof(C_Audio).Assembly.GetTypes().Concat(typeof(RewardBasedVideoAd).Assembly.GetTypes())) {
				// Open generic definitions are skipped because their static fields cannot be read
				// without type arguments.
				if(type.Namespace != "UnityEngine" && !type.IsGenericTypeDefinition) {
					// Forces the static constructor first, so the captured values are the ones
					// after type initialisation rather than bare defaults.
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach(FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						// Const and readonly fields are neither captured nor restored, so a
						// readonly static keeps whatever object it holds across games.
						if(!field.IsLiteral && !field.IsInitOnly) {
							initialStatics[field] = field.GetValue(null);
						}
					}
				}
			}
		}
		foreach(KeyValuePair<FieldInfo, object> initial in initialStatics) {
			object value = initial.Value;
			// Each Game gets its own shallow copy of an array, so writes into it never reach the
			// captured original; the elements themselves are shared.
			if(value is Array array) {
				value = array.Clone();
			} else if(value != null && value.GetType() == initial.Key.DeclaringType) {
				// A field holding an instance of its own declaring type gets a brand-new instance,
				// created even through a non-public constructor. Any other reference is restored
				// as the same object.
				value = Activator.CreateInstance(value.GetType(), true);
			}
			initial.Key.SetValue(null, value);
		}
	}

	void Build() {
		scene = new Scene();
		scene.Build();
	}

	/// <summary>Runs frames for that many game seconds; the pointer scrubs about its target while
	/// scrub is set.</summary>
	public void Wait(float seconds, bool scrub = false) {
		// Rounds to whole frames, with at least one. If FrameStep were 0.02, then 0.5 s gives 25
		// frames, and 0.001 s rounds to 0 and is raised to 1.
		int frames = Math.Max(1, (int)Math.Round(seconds / Engine.FrameStep));
		for(int i = 0; i < frames && !Ended; i++) {
			// While scrubbing, the offset circles the target at radius 0.05, moving 0.9 radians
			// per frame count.
			Engine.PointerOffset = scrub ? new Vector3(0.05f * Mathf.Cos(Engine.FrameCount * 0.9f), 0.05f * Mathf.Sin(Engine.FrameCount * 0.9f), 0f) : Vector3.zero;
			Engine.Frame();
		}
		// Cleared so that later frames, and non-scrub waits, aim exactly at the target.
		Engine.PointerOffset = Vector3.zero;
	}

	/// <summary>Runs one command line; false when it could not be understood.</summary>
	public bool Run(string line) {
		string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Blank lines and lines starting with "#" succeed without being echoed or run.
		if(words.Length == 0 || words[0].StartsWith("#")) {
			return true;
		}
		// The echo comes first, so everything the command prints appears under its own "> " line.
		writer.WriteLine("> " + line.Trim());
		try {
			return Command(words[0], words.Skip(1).ToArray(), line.Trim());
		} catch(ArgumentException e) {
			writer.WriteLine("error: " + e.Message);
			return false;
		}
	}

	bool Command(string verb, string[] args, string line) {
		switch(verb) {
			case "tap":
				Press(Need(args, 1)[0]);
				Release();
				return true;
			case "press":
				Press(Need(args, 1)[0]);
				return true;
			case "move":
				// "move" with no name, or with "-", clears the pointer. The button is left as it
				// is, so a held press can be dragged across objects; the default wait is one
				// frame.
				Engine.Pointer = args.Length == 0 || args[0] == "-" ? null : ColliderOf(args[0]);
				Wait(Seconds(args, 1, Engine.FrameStep), true);
				return true;
			case "release":
				Release();
				return true;
			case "drag":
				// The argument count is checked before anything is pressed, so a short "drag"
				// leaves the pointer untouched.
				Need(args, 2);
				Press(args[0]);
				Engine.Pointer = ColliderOf(args[1]);
				// Scrubs on the second object for the given seconds, 0.5 by default, then releases
				// there.
				Wait(Seconds(args, 2, 0.5f), true);
				Release();
				return true;
			case "hold":
				Press(Need(args, 1)[0]);
				Wait(Seconds(args, 1, 1f));
				Release();
				return true;
			case "touch": {
				Need(args, 2);
				var pair = new KeyValuePair<Collider, Collider>(ColliderOf(args[0]), ColliderOf(args[1]));
				// The pair exists only for the length of the wait. Remove finds it by value,
				// because KeyValuePair compares its two colliders.
				Engine.Touching.Add(pair);
				Wait(Seconds(args, 2, Engine.FrameStep));
				Engine.Touching.Remove(pair);
				return true;
			}
			case "wait":
				Wait(Seconds(args, 0, 1f));
				return true;
			case "list":
				List();
				return true;
			case "gui":
				// Uses the raw line rather than the split words, so inner spaces are kept; "gui
				// Watch video" yields "Watch video".
				Engine.GuiClick = line.Substring(3).Trim();
				Wait(Engine.FrameStep);
				return true;
			case "send":
				Send(Need(args, 2));
				Wait(Engine.FrameStep);
				return true;
			case "quit":
				Engine.QuitRequested = true;
				return true;
		}
		writer.WriteLine("error: unknown command " + verb + " (tap, press, move, release, drag, hold, touch, wait, list, gui, send, quit)");
		return false;
	}

	/// <summary>
	/// Returns the same array so a call can be indexed directly; the exception it throws is caught
	/// by Run.
	/// </summary>
	static string[] Need(string[] args, int count) {
		if(args.Length < count) {
			throw new ArgumentException("this command needs " + count + " name(s)");
		}
		return args;
	}

	/// <summary>
	/// Parsed with the invariant culture, so "0.5" is read the same way on every machine.
	/// </summary>
	static float Seconds(string[] args, int index, float fallback) {
		return args.Length > index ? float.Parse(args[index], CultureInfo.InvariantCulture) : fallback;
	}

	void Press(string name) {
		Engine.Pointer = ColliderOf(name);
		Engine.Button = true;
		Wait(Engine.FrameStep);
	}

	void Release() {
		Engine.Button = false;
		Wait(Engine.FrameStep);
	}

	/// <summary>Finds a live object by its name, or by its path or the end of it (parent/child).</summary>
	public static GameObject Find(string name) {
		// Prefixing "/" makes a name match whole path segments only: "Bag0" matches "Bagage/Bag0"
		// but not "XBag0". Names with "/" match path tails.
		GameObject[] found = Engine.Objects.Where(go => ("/" + Path(go)).EndsWith("/" + name)).ToArray();
		GameObject[] active = found.Where(go => go.activeInHierarchy).ToArray();
		// A single active match wins even when inactive matches share the name. With no active
		// match, exactly one inactive match is accepted; anything else throws, listing the active
		// matches if there are any, otherwise all of them.
		if(active.Length == 1 || (active.Length == 0 && found.Length == 1)) {
			return active.Length == 1 ? active[0] : found[0];
		}
		throw new ArgumentException(found.Length == 0 ? "no object named " + name
			: name + " names several objects: " + string.Join(", ", (active.Length > 0 ? active : found).Select(Path)));
	}

	static Collider ColliderOf(string name) {
		GameObject go = Find(name);
		Collider collider = go.GetComponent<Collider>();
		if(collider == null) {
			throw new ArgumentException(name + " has no collider");
		}
		return collider;
	}

	public static string Path(GameObject go) {
		string path = go.name;
		// Walks up to the root, prepending each parent's name with "/".
		for(Transform t = go.transform.parent; t != null; t = t.parent) {
			path = t.gameObject.name + "/" + path;
		}
		return path;
	}

	/// <summary>The active objects that can be tapped or are targets: name, tag and state.</summary>
	void List() {
		foreach(GameObject go in Engine.Objects) {
			Collider collider = go.GetComponent<Collider>();
			// Lists only active objects whose collider exists and is enabled.
			if(!go.activeInHierarchy || collider == null || !collider.enabled) {
				continue;
			}
			// A name shared by another active object is replaced by its full path, so the printed
			// text can be passed back to Find.
			bool unique = Engine.Objects.Count(other => other.name == go.name && other.activeInHierarchy) == 1;
			string text = "  " + (unique ? go.name : Path(go));
			if(go.tag != "Untagged") {
				text += " [" + go.tag + "]";
			}
			SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
			if(sprite != null && sprite.sprite != null) {
				text += " sprite=" + sprite.sprite.name;
			}
			// Searches the children as well, so a label on a child object is shown with its
			// parent.
			TextMesh mesh = go.GetComponentInChildren<TextMesh>();
			if(mesh != null && mesh.text != "") {
				text += " text=\"" + mesh.text + "\"";
			}
			writer.WriteLine(text);
		}
	}

	/// <summary>Sends a message by name to the object's behaviours, as the Java side does.</summary>
	void Send(string[] args) {
		GameObject go = Find(args[0]);
		// Words from the third onward are joined with single spaces into one argument, which is
		// null when there are none.
		string arg = args.Length > 2 ? string.Join(" ", args.Skip(2)) : null;
		foreach(MonoBehaviour b in go.GetComponents<MonoBehaviour>()) {
			MethodInfo method = b.GetType().GetMethod(args[1], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(method != null) {
				ParameterInfo[] parameters = method.GetParameters();
				// The first behaviour declaring the method decides the conversion; for example,
				// "3" becomes the int 3 when the first parameter is an int.
				object value = parameters.Length == 0 ? null : Convert.ChangeType(arg, parameters[0].ParameterType, CultureInfo.InvariantCulture);
				Engine.SendMessage(go, args[1], value);
				return;
			}
		}
		throw new ArgumentException(args[0] + " has no method " + args[1]);
	}
}
