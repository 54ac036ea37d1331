// Stand-in for the Unity engine's scene components (UnityEngine): box colliders with world bounds,
// rigidbodies with gravity, orthographic cameras, materials, meshes, particle systems and silent
// audio. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>A box of the given size about center, in the object's own space.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center = Vector3.zero;
		public Vector3 size = Vector3.one;

		/// <summary>The world box around the collider's eight corners after all its transforms.</summary>
		public Bounds bounds {
			get {
				Bounds b = new Bounds ();
				for (int i = 0; i < 8; i++) {
					Vector3 corner = center + Vector3.Scale (size, new Vector3 ((i & 1) - 0.5f, (i >> 1 & 1) - 0.5f, (i >> 2 & 1) - 0.5f));
					Vector3 w = transform.TransformPoint (corner);
					b.min = i == 0 ? w : Vector3.Min (b.min, w);
					b.max = i == 0 ? w : Vector3.Max (b.max, w);
				}
				return b;
			}
		}
	}

	public class Rigidbody : Component
	{
		public bool isKinematic, useGravity = true;
		public Vector3 velocity, angularVelocity;

		/// <summary>A force applied to a mass of 1 over one physics step of 0.02 s.</summary>
		public void AddForce (Vector3 force) { velocity = velocity + force * 0.02f; }
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3 (0, -9.81f, 0);

		/// <summary>Moves free bodies, then sends OnTriggerEnter to a body whose collider starts to
		/// overlap a trigger.</summary>
		internal static void Simulate (Rigidbody[] bodies, Collider[] colliders, HashSet<(Collider, Collider)> touching)
		{
			float dt = Time.deltaTime;
			foreach (Rigidbody rb in bodies) {
				if (rb.isKinematic)
					continue;
				if (rb.useGravity)
					rb.velocity = rb.velocity + gravity * dt;
				rb.transform.position = rb.transform.position + rb.velocity * dt;
				Vector3 spin = rb.angularVelocity * (dt * 180f / (float)Math.PI);
				rb.transform.rotation = Quaternion.Euler (spin) * rb.transform.rotation;
			}
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)> ();
			foreach (Rigidbody rb in bodies)
				foreach (Collider own in colliders)
					if (own.gameObject == rb.gameObject && !own.isTrigger)
						foreach (Collider trigger in colliders)
							if (trigger.isTrigger && trigger.gameObject != rb.gameObject && own.bounds.Intersects (trigger.bounds)) {
								now.Add ((own, trigger));
								if (!touching.Contains ((own, trigger)))
									foreach (MonoBehaviour mb in rb.gameObject.components.OfType<MonoBehaviour> ().ToArray ())
										if (!mb.destroyed)
											EngineLoop.Send (mb, "OnTriggerEnter", trigger);
							}
			touching.Clear ();
			touching.UnionWith (now);
		}
	}

	/// <summary>An orthographic camera looking down -z; it maps world points to pixels of the Screen.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;

		public Vector3 WorldToScreenPoint (Vector3 p)
		{
			Vector3 c = transform.position;
			float half = orthographicSize;
			return new Vector3 ((p.x - c.x) / (half * Aspect) * Screen.width / 2f + Screen.width / 2f, (p.y - c.y) / half * Screen.height / 2f + Screen.height / 2f, p.z - c.z);
		}

		public Vector3 ScreenToWorldPoint (Vector3 s)
		{
			Vector3 c = transform.position;
			float half = orthographicSize;
			return new Vector3 (c.x + (s.x - Screen.width / 2f) / (Screen.width / 2f) * half * Aspect, c.y + (s.y - Screen.height / 2f) / (Screen.height / 2f) * half, c.z + s.z);
		}

		static float Aspect { get { return Screen.width / (float)Screen.height; } }
	}

	public class Material
	{
		public Color color = Color.white;
	}

	public class Mesh
	{
		public Vector3[] vertices = new Vector3[0];
		public Color[] colors = new Color[0];
	}

	public class MeshFilter : Component
	{
		public Mesh mesh = new Mesh ();
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play () { isPlaying = true; }
		public void Play (bool withChildren) { Play (); }
	}

	public class AudioClip
	{
		public string name;
		public AudioClip (string name) { this.name = name; }
	}

	/// <summary>A silent player: it keeps what would be heard.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool mute, isPlaying;
		public AudioClip lastPlayed;
		public void Play () { isPlaying = true; lastPlayed = clip; }
		public void Stop () { isPlaying = false; }
		public void PlayOneShot (AudioClip shot) { lastPlayed = shot; }
	}
}
