// Stand-in for Unity's components, physics, audio and input: only the members the game's scripts
// call. Nothing is drawn or heard; clips are silent and only keep their length.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView = 60, nearClipPlane = 0.3f;
		public static Camera main { get { GameObject g = GameObject.FindWithTag("MainCamera"); return g == null ? null : g.GetComponent<Camera>(); } }
	}

	public class Animator : Behaviour
	{
		Dictionary<string, float> Floats = new Dictionary<string, float>();
		// There are no animation clips: a trigger starts nothing.
		public void SetTrigger (string name) { }
		public void SetFloat (string name, float value) { Floats[name] = value; }
		public float GetFloat (string name) { float v; return Floats.TryGetValue(name, out v) ? v : 0; }
	}

	public class SkinnedMeshRenderer : Behaviour { }
	public class MeshRenderer : Behaviour { }

	public class RectTransform : Component
	{
		public Vector2 anchoredPosition, sizeDelta;
	}

	public class AudioClip : Object
	{
		public float length;
		public AudioClip (string name, float length) { this.name = name; this.length = length; }
	}

	public enum AudioRolloffMode { Custom }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, panLevel = 1;
		public bool loop;
		public AudioRolloffMode rolloffMode;
		float Started = -1;
		public void Play () { Started = Time.time; }
		public bool isPlaying { get { return Started >= 0 && !gameObject.Destroyed && (loop || Time.time - Started < clip.length); } }
	}

	public enum TouchPhase { Began, Moved, Ended }

	public struct Touch
	{
		public Vector2 position, deltaPosition;
		public TouchPhase phase;
	}

	public static class Input
	{
		// Set each frame by the start, which plays the touch screen.
		public static Touch[] touches = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch (int index) { return touches[index]; }
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray (Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction * (1f / direction.magnitude); }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public BoxCollider collider;
		public Transform transform { get { return collider.transform; } }
	}

	// An axis-aligned box of the given size around its object's position.
	public class BoxCollider : Component
	{
		public Vector3 size = new Vector3(1, 1, 1);
	}

	public static class LayerMask
	{
		// Named by the project's settings.
		public static string[] Names = new string[32];
		public static int NameToLayer (string layerName) { return Array.IndexOf(Names, layerName); }
	}

	public static class Physics
	{
		// The nearest box that the ray enters ahead of its origin; a box holding the origin is not hit.
		public static bool Raycast (Ray ray, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			float best = float.MaxValue;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			foreach (GameObject g in Engine.Objects) {
				BoxCollider box = g.GetComponent<BoxCollider>();
				if (box == null || g.Destroyed || !g.activeInHierarchy) continue;
				Vector3 p = g.transform.position;
				float[] c = { p.x, p.y, p.z }, h = { box.size.x / 2, box.size.y / 2, box.size.z / 2 };
				float near = float.MinValue, far = float.MaxValue;
				int axis = 0;
				for (int i = 0; i < 3; i++) {
					if (d[i] == 0) {
						if (Math.Abs(o[i] - c[i]) > h[i]) near = float.MaxValue;
						continue;
					}
					float t1 = (c[i] - h[i] - o[i]) / d[i], t2 = (c[i] + h[i] - o[i]) / d[i];
					if (Math.Min(t1, t2) > near) { near = Math.Min(t1, t2); axis = i; }
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near > 0 && near <= far && near < best) {
					best = near;
					float[] n = new float[3];
					n[axis] = -Math.Sign(d[axis]);
					hitInfo.point = ray.origin + ray.direction * near;
					hitInfo.normal = new Vector3(n[0], n[1], n[2]);
					hitInfo.collider = box;
				}
			}
			return hitInfo.collider != null;
		}
	}

	// A bullet: the frame after it is made it casts along its forward and reports what it meets.
	public class ParticleSystem : Component
	{
		bool Cast;
		void Update ()
		{
			RaycastHit hit;
			if (Cast) return;
			Cast = true;
			if (Physics.Raycast(new Ray(transform.position, transform.forward), out hit)) gameObject.SendMessage("OnParticleCollision", hit.collider.gameObject);
		}
	}
}
