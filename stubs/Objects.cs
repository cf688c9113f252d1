// Stand-in for Unity's object model: Object, GameObject, Component, Transform, Behaviour and
// MonoBehaviour with its coroutines and Invoke, as the game's scripts call them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		internal bool destroyed;
		string objectName;

		public string name {
			get { return this is Component c ? c.gameObject.objectName : objectName; }
			set { if(this is Component c) { c.gameObject.name = value; } else { objectName = value; } }
		}

		public override string ToString() { return name; }

		public static bool operator ==(Object a, Object b) {
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Reference equality only, so a destroyed object never Equals null here; Unity's Equals
		/// treats a destroyed object as equal to null.
		/// </summary>
		public override bool Equals(object other) { return ReferenceEquals(this, other); }
		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		internal virtual void DestroyNow() { destroyed = true; }

		public static void Destroy(Object o) {
			if(!ReferenceEquals(o, null)) {
				Engine.toDestroy.Add(o);
			}
		}

		public static void DontDestroyOnLoad(Object o) {
			GameObject go = o as GameObject ?? (o as Component)?.gameObject;
			go.transform.root.gameObject.dontDestroy = true;
		}

		/// <summary>
		/// Only components are searched, so asking for a GameObject gives null here; Unity's
		/// FindObjectOfType finds GameObjects too.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object {
			foreach(GameObject go in Engine.objects) {
				if(go.activeInHierarchy) {
					foreach(Component c in go.components) {
						if(c is T t) {
							return t;
						}
					}
				}
			}
			return null;
		}

		/// <summary>Clones the object's GameObject with its children; references inside the clone are
		/// pointed at the cloned parts, curves and arrays copied, as Unity's serialization does.</summary>
		public static T Instantiate<T>(T original) where T : Object {
			GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject clone = source.CloneInto(map, null);
			clone.name = source.name + "(Clone)";
			foreach(Component c in clone.Hierarchy().SelectMany(g => g.components).ToArray()) {
				if(c is MonoBehaviour) {
					for(Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType) {
						foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
							f.SetValue(c, Remap(f.GetValue(c), map));
						}
					}
				}
			}
			return (T)map[original];
		}

		static object Remap(object value, Dictionary<object, object> map) {
			if(value == null) {
				return null;
			}
			if(map.TryGetValue(value, out object mapped)) {
				return mapped;
			}
			if(value is AnimationCurve curve) {
				return new AnimationCurve(curve.keys);
			}
			if(value is Array array) {
				Array copy = (Array)array.Clone();
				for(int i = 0; i < copy.Length; i++) {
					copy.SetValue(Remap(copy.GetValue(i), map), i);
				}
				return copy;
			}
			if(value is IList list && value.GetType().IsGenericType) {
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach(object item in list) {
					copy.Add(Remap(item, map));
				}
				return copy;
			}
			return value;
		}
	}

	public class GameObject : Object {
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, dontDestroy, isAsset;
		/// <summary>
		/// Any string is accepted; Unity throws when a tag is not defined in the project's tag
		/// list.
		/// </summary>
		public string tag = "Untagged";

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) {
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy {
			get {
				for(Transform t = transform; t != null; t = t.parent) {
					if(!t.gameObject.active) {
						return false;
					}
				}
				return !destroyed;
			}
		}

		public void SetActive(bool value) {
			if(active == value) {
				return;
			}
			active = value;
			if(value && Engine.watched.Contains(this)) {
				Engine.Print("shown " + name);
			}
			if(!value) {
				// Coroutines and Invokes of objects switched off stop, as in Unity.
				foreach(GameObject go in Hierarchy()) {
					foreach(Component c in go.components) {
						if(c is MonoBehaviour b) {
							b.StopAllCoroutines();
							b.CancelInvoke();
						}
					}
				}
			}
		}

		public bool CompareTag(string value) { return tag == value; }

		public T AddComponent<T>() where T : Component, new() {
			var c = new T();
			Attach(c);
			return c;
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
			if(c is MonoBehaviour b && !isAsset) {
				Engine.behaviours.Add(b);
			}
		}

		public T GetComponent<T>() {
			foreach(Component c in components) {
				if(c is T t) {
					return t;
				}
			}
			return default(T);
		}

		public T[] GetComponents<T>() {
			return components.OfType<T>().ToArray();
		}

		public T GetComponentInChildren<T>() {
			foreach(GameObject go in Hierarchy()) {
				if(go.activeInHierarchy) {
					T t = go.GetComponent<T>();
					if(t != null) {
						return t;
					}
				}
			}
			return default(T);
		}

		/// <summary>The object and all below it, parents first.</summary>
		public IEnumerable<GameObject> Hierarchy() {
			yield return this;
			foreach(Transform child in transform.children.ToArray()) {
				foreach(GameObject go in child.gameObject.Hierarchy()) {
					yield return go;
				}
			}
		}

		/// <summary>
		/// Matches the whole name only; Unity's Find also reads a name containing '/' as a path
		/// through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) {
			foreach(GameObject go in Engine.objects) {
				if(go.name == name && go.activeInHierarchy) {
					return go;
				}
			}
			return null;
		}

		internal GameObject CloneInto(Dictionary<object, object> map, Transform parent) {
			var clone = new GameObject(name) { tag = tag, active = active };
			map[this] = clone;
			map[transform] = clone.transform;
			clone.transform.parent = parent;
			clone.transform.localPosition = transform.localPosition;
			clone.transform.localRotation = transform.localRotation;
			clone.transform.localScale = transform.localScale;
			foreach(Component c in components) {
				if(c is Transform) {
					continue;
				}
				Component copy = c.Copy();
				map[c] = copy;
				clone.Attach(copy);
			}
			foreach(Transform child in transform.children) {
				child.gameObject.CloneInto(map, clone.transform);
			}
			return clone;
		}

		internal override void DestroyNow() {
			foreach(GameObject go in Hierarchy().ToArray()) {
				go.destroyed = true;
				foreach(Component c in go.components) {
					c.destroyed = true;
					if(c is MonoBehaviour b) {
						b.StopAllCoroutines();
						b.CancelInvoke();
						Engine.behaviours.Remove(b);
					}
				}
				Engine.objects.Remove(go);
			}
			transform.parent = null;
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }

		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return gameObject.GetComponentInChildren<T>(); }
		public bool CompareTag(string value) { return gameObject.CompareTag(value); }

		internal virtual Component Copy() {
			var copy = (Component)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}

		internal override void DestroyNow() {
			destroyed = true;
			gameObject.components.Remove(this);
			if(this is MonoBehaviour b) {
				b.StopAllCoroutines();
				Engine.behaviours.Remove(b);
			}
		}
	}

	public class Behaviour : Component {
		/// <summary>
		/// A plain field: setting it calls no OnEnable or OnDisable here, as Unity's property does.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine : YieldInstruction {
	}

	public class YieldInstruction {
	}

	public class WaitForSeconds : YieldInstruction {
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		internal override Component Copy() {
			var copy = (MonoBehaviour)base.Copy();
			copy.started = false;
			return copy;
		}

		internal Coroutine StartRoutine(IEnumerator body, string routineName) {
			if(!gameObject.activeInHierarchy) {
				Engine.Print("log: Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
				return null;
			}
			var r = new Routine { owner = this, name = routineName, body = body, frame = Engine.FrameCount };
			Engine.routines.Add(r);
			r.Step();
			return new Coroutine();
		}

		public Coroutine StartCoroutine(IEnumerator routine) {
			return StartRoutine(routine, null);
		}

		public Coroutine StartCoroutine(string methodName) {
			return StartCoroutine(methodName, null);
		}

		public Coroutine StartCoroutine(string methodName, object value) {
			MethodInfo m = Engine.Method(GetType(), methodName);
			if(m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType)) {
				Engine.Print("log: Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			if(!gameObject.activeInHierarchy) {
				return StartRoutine(null, methodName);
			}
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { value };
			return StartRoutine((IEnumerator)m.Invoke(this, args), methodName);
		}

		/// <summary>Stops only the coroutines started under that name.</summary>
		public void StopCoroutine(string methodName) {
			foreach(Routine r in Engine.routines) {
				if(r.owner == this && r.name == methodName) {
					r.done = true;
				}
			}
		}

		public void StopAllCoroutines() {
			foreach(Routine r in Engine.routines) {
				if(ReferenceEquals(r.owner, this)) {
					r.done = true;
				}
			}
		}

		public void Invoke(string methodName, float time) {
			if(gameObject.activeInHierarchy) {
				Engine.invokes.Add(new Routine { owner = this, name = methodName, until = Time.time + time - 0.0001f });
			}
		}

		internal void CancelInvoke() {
			foreach(Routine r in Engine.invokes) {
				if(ReferenceEquals(r.owner, this)) {
					r.done = true;
				}
			}
		}

		public static void print(object message) {
			Debug.Log(message);
		}
	}

	public class Transform : Component {
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;
		Quaternion rotationLocal = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation {
			get { return rotationLocal; }
			set { rotationLocal = value.Normalized(); }
		}

		public Transform root {
			get {
				Transform t = this;
				while(t.parentTransform != null) {
					t = t.parentTransform;
				}
				return t;
			}
		}

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return parentTransform; }
			set {
				Vector3 worldPosition = position;
				Quaternion worldRotation = rotation;
				Vector3 worldScale = lossyScale;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				rotation = worldRotation;
				position = worldPosition;
				Vector3 parentScale = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(Divide(worldScale.x, parentScale.x), Divide(worldScale.y, parentScale.y), Divide(worldScale.z, parentScale.z));
			}
		}

		static float Divide(float a, float b) { return b == 0f ? a : a / b; }

		/// <summary>
		/// Multiplies the local scales straight up the chain and ignores rotation; Unity's
		/// lossyScale folds rotated parents in, so under non-uniform scale with rotation the two
		/// differ.
		/// </summary>
		public Vector3 lossyScale {
			get {
				Vector3 s = localScale;
				for(Transform t = parentTransform; t != null; t = t.parentTransform) {
					s = new Vector3(s.x * t.localScale.x, s.y * t.localScale.y, s.z * t.localScale.z);
				}
				return s;
			}
		}

		public Quaternion rotation {
			get { return parentTransform == null ? rotationLocal : parentTransform.rotation * rotationLocal; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Vector3 TransformPoint(Vector3 point) {
			Vector3 s = lossyScale;
			return position + rotation * new Vector3(point.x * s.x, point.y * s.y, point.z * s.z);
		}

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 s = lossyScale;
			Vector3 p = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(Divide(p.x, s.x), Divide(p.y, s.y), Divide(p.z, s.z));
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Translate(Vector3 translation) {
			position += rotation * translation;
		}

		public void Translate(float x, float y, float z) {
			Translate(new Vector3(x, y, z));
		}

		public void Rotate(Vector3 eulers) {
			localRotation = rotationLocal * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		internal override Component Copy() {
			throw new InvalidOperationException("a Transform is cloned with its GameObject");
		}
	}
}
