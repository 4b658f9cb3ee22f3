// Stand-in for the Unity engine's objects, scene and frame loop: only the members the game's
// scripts call. Engine.Frame runs one frame in Unity's order; the start and the tests call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		public virtual string name { get; set; }

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			// A prefab is its builder, run again; its Awake calls wait until the whole copy is built.
			GameObject prefab = (GameObject)original;
			// The copy comes from running the prefab's builder again rather than from cloning it,
			// so a change made to the prefab object after registration never reaches the copies;
			// Unity copies the prefab as it stands. Only a GameObject can be passed here.
			Engine.Building++;
			GameObject copy = prefab.Build();
			Engine.Building--;
			copy.name = prefab.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			if (Engine.Building == 0) {
				List<Component> awake = new List<Component>(Engine.Unawake);
				Engine.Unawake.Clear();
				foreach (Component c in awake) Engine.Call(c, "Awake");
			}
			return copy;
		}

		/// <summary>
		/// Takes only a GameObject, marks it and all its children at once and sends no OnDestroy,
		/// and Frame drops them at its end; Unity also accepts a component and calls OnDestroy.
		/// </summary>
		public static void Destroy (Object obj)
		{
			((GameObject)obj).transform.ForEach(t => t.gameObject.Destroyed = true);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public int layer;
		public Transform transform;
		public bool activeSelf = true;
		internal bool Destroyed;
		internal Func<GameObject> Build;
		internal List<Component> Components = new List<Component>();

		public GameObject () : this("New Game Object") { }
		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			Components.Add(transform);
			Engine.Objects.Add(this);
		}
		// A prefab: outside the scene, copied by Instantiate.
		internal GameObject (string name, Func<GameObject> build) { this.name = name; Build = build; }

		internal bool activeInHierarchy { get { return activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		/// <summary>
		/// Only the flag changes; no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T { gameObject = this };
			Components.Add(c);
			if (Engine.Building > 0) Engine.Unawake.Add(c);
			else Engine.Call(c, "Awake");
			return c;
		}

		public T GetComponent<T> () where T : Component
		{
			foreach (Component c in Components) if (c is T) return (T)c;
			return null;
		}

		public void SendMessage (string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage (string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in Components.ToArray()) received |= Engine.Call(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver) Debug.Log("SendMessage " + methodName + " has no receiver!");
		}

		static GameObject Search (Predicate<GameObject> match)
		{
			foreach (GameObject g in Engine.Objects) if (!g.Destroyed && g.activeInHierarchy && match(g)) return g;
			return null;
		}

		// A path matches when its last names are the object's own and its parents' names.
		public static GameObject Find (string name)
		{
			string[] parts = name.Split('/');
			return Search(g => {
				Transform t = g.transform;
				for (int i = parts.Length - 1; i >= 0; i--, t = t.parent) if (t == null || t.name != parts[i]) return false;
				return true;
			});
		}

		/// <summary>
		/// Any tag is accepted and an unknown one just gives null; Unity throws for a tag the
		/// project does not define.
		/// </summary>
		public static GameObject FindWithTag (string tag) { return Search(g => g.tag == tag); }
	}

	public class Component : Object
	{
		public GameObject gameObject;
		internal bool Started;
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage (string methodName, SendMessageOptions options) { gameObject.SendMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Nothing reads enabled here: a disabled script still gets Start and Update, which Unity
		/// would withhold.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine (IEnumerator routine) { Engine.Resume(new Engine.Routine { Owner = this, Body = routine }); }
		public void StopAllCoroutines () { Engine.Routines.RemoveAll(r => r.Owner == this); }
		public void Invoke (string methodName, float time) { Engine.Invokes.Add(Tuple.Create((Component)this, methodName, Time.time + time)); }
		public static void print (object message) { Debug.Log(message); }
	}

	public class WaitForSeconds
	{
		public float Seconds;
		public WaitForSeconds (float seconds) { Seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform Parent;
		List<Transform> Children = new List<Transform>();
		public Vector3 localPosition;
		Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return Parent; }
			set {
				// The world position and rotation stay as they were.
				Vector3 p = position;
				Quaternion r = rotation;
				if (Parent != null) Parent.Children.Remove(this);
				Parent = value;
				if (value != null) value.Children.Add(this);
				position = p;
				rotation = r;
			}
		}
		public Transform root { get { return Parent == null ? this : Parent.root; } }

		public Vector3 position
		{
			get { return Parent == null ? localPosition : Parent.rotation * localPosition + Parent.position; }
			set { localPosition = Parent == null ? value : Quaternion.Inverse(Parent.rotation) * (value - Parent.position); }
		}
		public Quaternion rotation
		{
			get { return Parent == null ? localRotation : Parent.rotation * localRotation; }
			set { localRotation = Parent == null ? value : Quaternion.Inverse(Parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform Find (string name) { return FindChild(name); }
		public Transform FindChild (string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				t = t.Children.Find(c => c.name == part);
				if (t == null) return null;
			}
			return t;
		}

		public void LookAt (Vector3 worldPosition)
		{
			Vector3 d = worldPosition - position;
			float m = d.magnitude;
			if (m == 0) return;
			rotation = Quaternion.Euler(-(float)Math.Asin(d.y / m) * Mathf.Rad2Deg, (float)Math.Atan2(d.x, d.z) * Mathf.Rad2Deg, 0);
		}

		public void Translate (float x, float y, float z) { position = position + rotation * new Vector3(x, y, z); }

		internal void ForEach (Action<Transform> action)
		{
			action(this);
			foreach (Transform c in Children.ToArray()) c.ForEach(action);
		}
	}

	public static class Time
	{
		/// <summary>
		/// Every frame is a fixed sixtieth of a second, so time is FrameCount / 60, which is 1.5 at
		/// frame 90; Unity takes both from the real clock.
		/// </summary>
		public static float deltaTime = 1f / 60f;
		public static float time { get { return Engine.FrameCount * deltaTime; } }
	}

	public static class Debug
	{
		public static void Log (object message) { Console.WriteLine(message); }
		// There is no renderer, so rays are not drawn.
		public static void DrawRay (Vector3 start, Vector3 dir, Color color = default(Color)) { }
	}

	public struct Color { public static Color red; }

	public static class Application
	{
		// There is no store here: the address is written instead of opened.
		public static void OpenURL (string url) { Console.WriteLine("OpenURL " + url); }
	}

	public static class Resources
	{
		static Dictionary<string, Object> Assets = new Dictionary<string, Object>();
		public static void Add (string path, Object asset) { Assets[path] = asset; }
		public static void Add (string path, Func<GameObject> build) { Assets[path] = new GameObject(path.Substring(path.LastIndexOf('/') + 1), build); }
		public static Object Load (string path) { Object asset; return Assets.TryGetValue(path, out asset) ? asset : null; }
	}

	public static class Engine
	{
		public class Routine { public MonoBehaviour Owner; public IEnumerator Body; public int Frame; public float Until; }

		public static List<GameObject> Objects = new List<GameObject>();
		internal static List<Component> Unawake = new List<Component>();
		internal static List<Routine> Routines = new List<Routine>();
		internal static List<Tuple<Component, string, float>> Invokes = new List<Tuple<Component, string, float>>();
		internal static int Building;
		public static int FrameCount;

		public static void Reset ()
		{
			Objects.Clear();
			Routines.Clear();
			Invokes.Clear();
			FrameCount = 0;
			Input.touches = new Touch[0];
		}

		// Calls a method found by name, private or public; an exception is printed and play goes on.
		internal static bool Call (Component target, string method, object value = null)
		{
			MethodInfo m = target.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m == null) return false;
			try {
				m.Invoke(target, m.GetParameters().Length == 0 ? null : new object[] { value });
			} catch (TargetInvocationException e) {
				Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + target.GetType().Name + "." + method + ")");
			}
			return true;
		}

		internal static void Resume (Routine r)
		{
			try {
				if (!r.Body.MoveNext()) { Routines.Remove(r); return; }
			} catch (Exception e) {
				Console.WriteLine(e.GetType().Name + ": " + e.Message + " (" + r.Owner.GetType().Name + " coroutine)");
				Routines.Remove(r);
				return;
			}
			WaitForSeconds wait = r.Body.Current as WaitForSeconds;
			r.Frame = FrameCount + 1;
			r.Until = wait == null ? 0 : Time.time + wait.Seconds;
			if (!Routines.Contains(r)) Routines.Add(r);
		}

		static List<Component> Active ()
		{
			List<Component> list = new List<Component>();
			foreach (GameObject g in Objects.ToArray()) if (!g.Destroyed && g.activeInHierarchy) list.AddRange(g.Components);
			return list;
		}

		public static void Frame ()
		{
			FrameCount++;
			// What a Start makes starts in the same frame.
			for (List<Component> s; (s = Active().FindAll(c => !c.Started)).Count > 0; ) foreach (Component c in s) if (!c.gameObject.Destroyed) { c.Started = true; Call(c, "Start"); }
			foreach (Component c in Active()) if (c.Started && !c.gameObject.Destroyed && c.gameObject.activeInHierarchy) Call(c, "Update");
			foreach (Routine r in Routines.ToArray()) {
				if (!Routines.Contains(r)) continue;
				if (r.Owner.gameObject.Destroyed) Routines.Remove(r);
				else if (FrameCount >= r.Frame && Time.time >= r.Until) Resume(r);
			}
			foreach (Tuple<Component, string, float> i in Invokes.ToArray()) {
				if (i.Item1.gameObject.Destroyed) Invokes.Remove(i);
				else if (Time.time >= i.Item3) { Invokes.Remove(i); Call(i.Item1, i.Item2); }
			}
			foreach (GameObject g in Objects) if (g.Destroyed) g.transform.parent = null;
			Objects.RemoveAll(g => g.Destroyed);
		}
	}
}
