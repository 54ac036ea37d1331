// Stand-in for the Unity player's loop (UnityEngine): loads a scene built in code and steps its
// frames. Awake for every object before any Start, Start before a behaviour's first Update, then
// Invokes, coroutines, physics (gravity, trigger enter) and each camera's OnPostRender.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		class Invocation { public MonoBehaviour target; public string method; public float time, repeat; }
		class Routine { public MonoBehaviour owner; public IEnumerator body; }

		static List<GameObject> objects = new List<GameObject> ();
		static List<Invocation> invokes = new List<Invocation> ();
		static List<Routine> routines = new List<Routine> ();
		static List<Object> doomed = new List<Object> ();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)> ();
		static bool loaded;
		public const float frameTime = 1f / 60f;

		/// <summary>Ends the last scene and starts an empty one whose saved data lives in dataPath.</summary>
		public static void NewScene (string dataPath)
		{
			foreach (GameObject go in objects.ToArray ())
				MarkDestroyed (go);
			objects.Clear ();
			invokes.Clear ();
			routines.Clear ();
			doomed.Clear ();
			touching.Clear ();
			loaded = false;
			Time.Reset ();
			Input.touchHeld = false;
			Input.NextFrame ();
			Application.persistentDataPath = dataPath;
			PlayerPrefs.Reload ();
		}

		/// <summary>Every inspector field is set by now: wakes each active object in creation order.</summary>
		public static void LoadScene ()
		{
			loaded = true;
			foreach (GameObject go in objects.ToArray ())
				Wake (go);
		}

		internal static void Register (GameObject go) { objects.Add (go); }

		internal static void Wake (GameObject go)
		{
			if (!loaded || !go.activeInHierarchy)
				return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().ToArray ())
				if (!mb.awoken && !mb.destroyed) {
					mb.awoken = true;
					Send (mb, "Awake");
				}
			foreach (Transform child in go.transform.children.ToArray ())
				Wake (child.gameObject);
		}

		public static void Run (float seconds)
		{
			for (int i = (int)Math.Round (seconds / frameTime); i > 0; i--)
				Step ();
		}

		public static void Step ()
		{
			Time.Advance (frameTime);
			Input.NextFrame ();
			MonoBehaviour[] live = Live<MonoBehaviour> ();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Alive (mb)) {
					mb.started = true;
					Send (mb, "Start");
				}
			foreach (MonoBehaviour mb in live)
				if (mb.started && Alive (mb))
					Send (mb, "Update");
			RunInvokes ();
			RunRoutines ();
			// Physics steps once per frame here, after Update, invokes and coroutines, using the
			// frame's own delta time. Unity instead steps it on a fixed timestep, with FixedUpdate
			// and trigger messages, before Update.
			Physics.Simulate (Live<Rigidbody> (), Live<Collider> (), touching);
			foreach (Camera cam in Live<Camera> ())
				foreach (MonoBehaviour mb in cam.gameObject.components.OfType<MonoBehaviour> ().ToArray ())
					if (Alive (mb))
						Send (mb, "OnPostRender");
			foreach (Object o in doomed.ToArray ())
				DestroyNow (o);
			doomed.Clear ();
		}

		static T[] Live<T> () where T : Component
		{
			return objects.Where (go => go.activeInHierarchy).SelectMany (go => go.components.OfType<T> ()).Where (c => Alive (c)).ToArray ();
		}

		static bool Alive (Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy && (!(c is Behaviour) || ((Behaviour)c).enabled);
		}

		internal static void AddInvoke (MonoBehaviour target, string method, float delay, float repeat)
		{
			invokes.Add (new Invocation { target = target, method = method, time = Time.time + delay, repeat = repeat });
		}

		internal static void CancelInvoke (MonoBehaviour target, string method)
		{
			invokes.RemoveAll (i => i.target == target && i.method == method);
		}

		static void RunInvokes ()
		{
			foreach (Invocation inv in invokes.OrderBy (i => i.time).ToArray ()) {
				if (inv.time > Time.time || !invokes.Contains (inv))
					continue;
				if (inv.repeat >= 0)
					inv.time += Math.Max (inv.repeat, frameTime);
				else
					invokes.Remove (inv);
				if (!inv.target.destroyed)
					Send (inv.target, inv.method);
			}
		}

		internal static void AddRoutine (MonoBehaviour owner, IEnumerator body) { routines.Add (new Routine { owner = owner, body = body }); }

		static void RunRoutines ()
		{
			foreach (Routine r in routines.ToArray ()) {
				WWW wait = r.body.Current as WWW;
				// Only an unfinished WWW holds a routine back here. Any other yielded value, such
				// as a WaitForSeconds that Unity would wait out, resumes the routine on the next
				// frame.
				if (r.owner.destroyed || (wait == null || wait.isDone) && !r.body.MoveNext ())
					routines.Remove (r);
			}
		}

		internal static void DestroyLater (Object obj) { doomed.Add (obj); }

		/// <summary>
		/// Unlike Unity, destruction here sends no OnDisable or OnDestroy message; components and
		/// objects are only flagged and unlinked.
		/// </summary>
		internal static void DestroyNow (Object obj)
		{
			Component c = obj as Component;
			if (c != null) {
				c.gameObject.components.Remove (c);
				c.destroyed = true;
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				obj.destroyed = true;
				return;
			}
			if (go.transform.parent != null)
				go.transform.parent.children.Remove (go.transform);
			MarkDestroyed (go);
		}

		static void MarkDestroyed (GameObject go)
		{
			go.destroyed = true;
			objects.Remove (go);
			invokes.RemoveAll (i => ReferenceEquals (i.target.gameObject, go));
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children.ToArray ())
				MarkDestroyed (child.gameObject);
		}

		/// <summary>Calls the named method of any access on the target, as the engine's messages do.</summary>
		internal static object Send (object target, string method, params object[] args)
		{
			Type[] types = args.Select (a => a.GetType ()).ToArray ();
			for (Type t = target.GetType (); t != null; t = t.BaseType) {
				MethodInfo m = t.GetMethod (method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, types, null);
				if (m != null)
					return m.Invoke (target, args);
			}
			return null;
		}
	}
}
