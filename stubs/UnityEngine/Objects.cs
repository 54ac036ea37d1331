// Stand-in for the Unity engine's object model (UnityEngine): objects, GameObjects, components,
// behaviours and the transform hierarchy. Only the members the game calls, plus what the start needs
// to build a scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public virtual string name { get; set; }
		internal bool destroyed;

		public static bool operator == (Object a, Object b)
		{
			bool aNull = ReferenceEquals (a, null) || a.destroyed, bNull = ReferenceEquals (b, null) || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public static implicit operator bool (Object o) { return o != null; }
		public override bool Equals (object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode () { return base.GetHashCode (); }

		/// <summary>Removed at the end of the frame, as the engine does.</summary>
		public static void Destroy (Object obj) { EngineLoop.DestroyLater (obj); }
		public static void DestroyImmediate (Object obj) { EngineLoop.DestroyNow (obj); }
		/// <summary>
		/// Empty here, unlike Unity, which keeps the object through a scene load; NewScene destroys
		/// every object, this one included.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) { }

		/// <summary>Copies a GameObject with its components and children.</summary>
		public static Object Instantiate (Object original)
		{
			// Only a GameObject can be copied here, since a component throws InvalidCastException
			// at this cast, whereas Unity clones that component's GameObject and returns the
			// copied component.
			GameObject copy = ((GameObject)original).CloneTree (null);
			EngineLoop.Wake (copy);
			return copy;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		bool active = true;
		public Transform transform { get; private set; }

		public GameObject (string name)
		{
			this.name = name;
			transform = new Transform ();
			transform.gameObject = this;
			components.Add (transform);
			EngineLoop.Register (this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy {
			get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive (bool value)
		{
			active = value;
			// No OnEnable or OnDisable message is sent here, unlike Unity; activating only wakes
			// behaviours that have not yet had Awake.
			if (value)
				EngineLoop.Wake (this);
		}

		public T AddComponent<T> () where T : Component, new()
		{
			T c = new T ();
			c.gameObject = this;
			components.Add (c);
			EngineLoop.Wake (this);
			return c;
		}

		public T GetComponent<T> () where T : class
		{
			return components.FirstOrDefault (c => c is T && !c.destroyed) as T;
		}

		internal GameObject CloneTree (Transform parent)
		{
			GameObject go = new GameObject (name + "(Clone)");
			go.active = active;
			go.transform.SetParent (parent, false);
			go.transform.localPosition = transform.localPosition;
			go.transform.localRotation = transform.localRotation;
			go.transform.localScale = transform.localScale;
			foreach (Component c in components)
				if (!(c is Transform))
					go.components.Add (c.CloneFor (go));
			foreach (Transform child in transform.children.ToArray ())
				child.gameObject.CloneTree (go.transform);
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name {
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}
		public T GetComponent<T> () where T : class { return gameObject.GetComponent<T> (); }

		/// <summary>This object's components of type T and those of its active children, depth first.</summary>
		public T[] GetComponentsInChildren<T> () where T : class
		{
			List<T> found = new List<T> ();
			Collect (transform, found);
			return found.ToArray ();
		}

		static void Collect<T> (Transform t, List<T> found) where T : class
		{
			if (!t.gameObject.activeInHierarchy)
				return;
			found.AddRange (t.gameObject.components.OfType<T> ());
			foreach (Transform child in t.children)
				Collect (child, found);
		}

		internal Component CloneFor (GameObject go)
		{
			Component c = (Component)MemberwiseClone ();
			c.gameObject = go;
			if (c is MonoBehaviour)
				((MonoBehaviour)c).awoken = ((MonoBehaviour)c).started = false;
			return c;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public void Invoke (string methodName, float time) { EngineLoop.AddInvoke (this, methodName, time, -1); }
		public void InvokeRepeating (string methodName, float time, float repeatRate) { EngineLoop.AddInvoke (this, methodName, time, repeatRate); }
		public void CancelInvoke (string methodName) { EngineLoop.CancelInvoke (this, methodName); }
		/// <summary>
		/// The routine's body does not run until the next Step, whereas Unity runs it at once up to
		/// its first yield; nor is a Coroutine returned to stop it with.
		/// </summary>
		public void StartCoroutine (string methodName) { EngineLoop.AddRoutine (this, (IEnumerator)EngineLoop.Send (this, methodName)); }
	}

	/// <summary>Position, rotation and scale relative to the parent; world values are derived.</summary>
	public class Transform : Component
	{
		Transform mParent;
		internal readonly List<Transform> children = new List<Transform> ();
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position, rotation and scale.</summary>
		public Transform parent {
			get { return mParent; }
			set { SetParent (value, true); }
		}

		public void SetParent (Transform newParent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			if (mParent != null)
				mParent.children.Remove (this);
			mParent = newParent;
			if (newParent != null)
				newParent.children.Add (this);
			if (worldPositionStays) {
				position = pos;
				rotation = rot;
				localScale = Divide (scale, newParent == null ? Vector3.one : newParent.lossyScale);
			}
		}

		public Vector3 position {
			get { return mParent == null ? localPosition : mParent.TransformPoint (localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint (value); }
		}

		public Quaternion rotation {
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse (mParent.rotation) * value; }
		}

		public Vector3 lossyScale {
			get { return mParent == null ? localScale : Vector3.Scale (mParent.lossyScale, localScale); }
		}

		public Vector3 TransformPoint (Vector3 p)
		{
			Vector3 inParent = localPosition + localRotation * Vector3.Scale (localScale, p);
			return mParent == null ? inParent : mParent.TransformPoint (inParent);
		}

		public Vector3 InverseTransformPoint (Vector3 p)
		{
			Vector3 inParent = mParent == null ? p : mParent.InverseTransformPoint (p);
			return Divide (Quaternion.Inverse (localRotation) * (inParent - localPosition), localScale);
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate (Vector3 translation) { position = position + rotation * translation; }

		static Vector3 Divide (Vector3 a, Vector3 b)
		{
			return new Vector3 (b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}

	[AttributeUsage (AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	[AttributeUsage (AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }
}
