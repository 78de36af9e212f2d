// Stand-in for the Unity engine (UnityEngine.dll): Object, GameObject, Component, Transform,
// Behaviour and MonoBehaviour with the hierarchy, life cycle, coroutines, Invoke and SendMessage
// the game relies on. World (World.cs) runs the frames in place of the engine's player loop.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		/// <summary>
		/// Members of a destroyed object still work in this stub, while in Unity most of them throw
		/// MissingReferenceException; == null is true in both.
		/// </summary>
		internal bool mDestroyed;
		string mName;

		public virtual string name { get { return mName; } set { mName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.mDestroyed;
			bool bNull = (object)b == null || b.mDestroyed;
			if (aNull || bNull) {
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static void Destroy(Object obj) { World.Destroy(obj); }

		public static Object Instantiate(Object original) { return World.Instantiate(original, null); }

		/// <summary>
		/// The rotation is ignored here, while Unity applies it to the clone's transform.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return World.Instantiate(original, position); }

		public static Object FindObjectOfType(Type type) { return World.FindObjectOfType(type); }

		/// <summary>
		/// Gives only the name here; Unity's Object.ToString also appends the type in parentheses,
		/// as in name (UnityEngine.GameObject).
		/// </summary>
		public override string ToString() { return name; }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mPrefab;
		readonly Transform mTransform;

		public GameObject()
		{
			name = "New Game Object";
			mTransform = new Transform();
			mTransform.mGameObject = this;
			mComponents.Add(mTransform);
			World.mRoots.Add(this);
		}

		internal GameObject(string name) : this() { this.name = name; }

		public Transform transform { get { return mTransform; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy {
			get {
				if (!mActiveSelf || mDestroyed) {
					return false;
				}
				Transform parent = mTransform.mParent;
				return parent == null ? !mPrefab : parent.mGameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value)
		{
			if (mActiveSelf == value) {
				return;
			}
			bool was = activeInHierarchy;
			mActiveSelf = value;
			World.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		internal Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(require.mType) == null) {
					AddComponent(require.mType);
				}
			}
			Component component = (Component)Activator.CreateInstance(type, true);
			component.mGameObject = this;
			mComponents.Add(component);
			World.Added(component);
			return component;
		}

		internal Component GetComponent(Type type)
		{
			foreach (Component component in mComponents) {
				if (type.IsInstanceOfType(component) && !component.mDestroyed) {
					return component;
				}
			}
			return null;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>()
		{
			List<T> found = World.InChildren<T>(this, true);
			return found.Count > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return World.InChildren<T>(this, false).ToArray(); }

		public T GetComponentInParent<T>()
		{
			for (Transform t = mTransform; t != null; t = t.mParent) {
				object component = t.mGameObject.GetComponent(typeof(T));
				if (component != null) {
					return (T)component;
				}
			}
			return default(T);
		}

		public void SendMessage(string methodName) { World.SendMessage(this, methodName, null, false); }

		public void SendMessage(string methodName, object value) { World.SendMessage(this, methodName, value, true); }

		/// <summary>
		/// A name that holds slashes is matched whole against object names here, while Unity reads
		/// it as a path through the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return World.Find(name); }
	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }
		public Transform transform { get { return mGameObject.transform; } }
		public override string name { get { return mGameObject.name; } set { mGameObject.name = value; } }

		public T GetComponent<T>() { return mGameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return mGameObject.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() { return mGameObject.GetComponentInParent<T>(); }
		public T[] GetComponentsInChildren<T>() { return mGameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { mGameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { mGameObject.SendMessage(methodName, value); }
	}

	/// <summary>Position and scale of an object within its parent; rotation is kept but not applied.</summary>
	public class Transform : Component
	{
		internal Transform mParent;
		internal readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
		public Vector3 localEulerAngles { get; set; }

		internal Vector3 lossyScale { get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); } }

		public Vector3 position {
			get { return mParent == null ? localPosition : mParent.position + Vector3.Scale(mParent.lossyScale, localPosition); }
			internal set { localPosition = mParent == null ? value : Vector3.Divide(value - mParent.position, mParent.lossyScale); }
		}

		/// <summary>Setting the parent keeps the world position and scale, as the engine does.</summary>
		public Transform parent {
			get { return mParent; }
			set {
				Vector3 world = position;
				Vector3 scale = lossyScale;
				bool was = mGameObject.activeInHierarchy;
				if (mParent != null) {
					mParent.mChildren.Remove(this);
				} else {
					World.mRoots.Remove(mGameObject);
				}
				mParent = value;
				if (value != null) {
					value.mChildren.Add(this);
				} else {
					World.mRoots.Add(mGameObject);
				}
				position = world;
				localScale = mParent == null ? scale : Vector3.Divide(scale, mParent.lossyScale);
				World.ActiveChanged(mGameObject, was);
			}
		}
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		internal bool mAwoken;
		internal bool mLive;
		internal bool mStarted;

		public bool enabled {
			get { return mEnabled; }
			set {
				if (mEnabled == value) {
					return;
				}
				mEnabled = value;
				if (value) {
					World.Enable(this);
				} else {
					World.Disable(this, false);
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return World.StartCoroutine(this, routine); }

		public void Invoke(string methodName, float time) { World.Invoke(this, methodName, time); }

		public void CancelInvoke(string methodName) { World.CancelInvoke(this, methodName); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator mRoutine;
		internal MonoBehaviour mOwner;
		internal object mWait;
		internal double mUntil;
		internal long mFrame;
		internal bool mDone;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float mSeconds;

		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
