// Stand-in for the Unity engine's player loop: the objects of the world, life-cycle messages,
// coroutines, Invoke, deferred Destroy and Instantiate, run frame by frame on simulated time.
// The host (host/) and the tests drive it; the game only sees the engine's own members.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>Something that is still moving on its own (a tween, an animation): the host waits for it.</summary>
	internal interface IBusy
	{
		bool busy { get; }
	}

	internal static class World
	{
		const BindingFlags ALL = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		class Timer
		{
			internal MonoBehaviour target;
			internal string method;
			internal double due;
		}

		internal static readonly List<GameObject> mRoots = new List<GameObject>();
		internal static readonly List<Exception> Exceptions = new List<Exception>();
		internal static TextWriter Out = Console.Out;
		internal static Func<string, bool> LevelLoader;
		internal static long frameCount;
		internal static double time;

		static readonly List<Coroutine> sCoroutines = new List<Coroutine>();
		static readonly List<Timer> sInvokes = new List<Timer>();
		static readonly List<Object> sDestroyQueue = new List<Object>();
		static readonly Dictionary<string, MethodInfo> sMethods = new Dictionary<string, MethodInfo>();
		static bool sEndOfFrame;

		/// <summary>
		/// Every frame lasts exactly this long here (1/30 s when no targetFrameRate is set), while
		/// Unity measures real elapsed time, so its deltaTime varies from frame to frame.
		/// </summary>
		internal static float DeltaTime { get { return 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30); } }

		internal static void Print(string line) { Out.WriteLine(line); }

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) {
				e = e.InnerException;
			}
			Exceptions.Add(e);
			Print("[exception] " + e.GetType().Name + ": " + e.Message + " " + e.StackTrace?.Split('\n').FirstOrDefault()?.Trim());
		}

		/// <summary>A new, empty world whose saves go to saveDir.</summary>
		internal static void Reset(string saveDir)
		{
			foreach (GameObject root in mRoots.ToArray()) {
				DestroyNow(root);
			}
			mRoots.Clear();
			sCoroutines.Clear();
			sInvokes.Clear();
			sDestroyQueue.Clear();
			Exceptions.Clear();
			WWW.sPending.Clear();
			Input.Clear();
			frameCount = 0;
			time = 0;
			Application.targetFrameRate = 0;
			Application.persistentDataPath = saveDir;
			Random.sRandom = new System.Random(0);
		}

		internal static void Frame()
		{
			frameCount++;
			time += DeltaTime;
			foreach (Behaviour b in Behaviours()) {
				if (b.mLive && !b.mStarted) {
					b.mStarted = true;
					Send(b, "Start");
				}
			}
			foreach (Behaviour b in Behaviours()) {
				if (b.mLive && b.mStarted) {
					Send(b, "Update");
				}
			}
			WWW.Tick();
			Resume(false);
			foreach (Timer timer in sInvokes.Where(t => t.due <= time + 1e-6).OrderBy(t => t.due).ToList()) {
				sInvokes.Remove(timer);
				if (timer.target != null) {
					Send(timer.target, timer.method);
				}
			}
			foreach (Behaviour b in Behaviours()) {
				if (b.mLive && b.mStarted) {
					Send(b, "LateUpdate");
				}
			}
			sEndOfFrame = true;
			Resume(true);
			sEndOfFrame = false;
			while (sDestroyQueue.Count > 0) {
				Object[] queue = sDestroyQueue.ToArray();
				sDestroyQueue.Clear();
				foreach (Object obj in queue) {
					DestroyNow(obj);
				}
			}
			Input.Clear();
		}

		/// <summary>True while a coroutine, a download, a tween or an animation is still running.</summary>
		internal static bool Busy()
		{
			return sCoroutines.Count > 0 || WWW.sPending.Count > 0 || Behaviours().Any(b => b.mLive && b is IBusy && ((IBusy)b).busy);
		}

		/// <summary>Sends a message to every live behaviour (OnApplicationPause, OnApplicationQuit, OnGUI).</summary>
		internal static void Broadcast(string method, object arg, bool hasArg)
		{
			foreach (Behaviour b in Behaviours()) {
				if (b.mLive) {
					Send(b, method, arg, hasArg);
				}
			}
		}

		internal static List<GameObject> Tree(GameObject go, bool activeOnly)
		{
			List<GameObject> list = new List<GameObject>();
			AddTree(go, activeOnly, list);
			return list;
		}

		static void AddTree(GameObject go, bool activeOnly, List<GameObject> list)
		{
			list.Add(go);
			foreach (Transform child in go.transform.mChildren.ToArray()) {
				if (!activeOnly || child.mGameObject.mActiveSelf) {
					AddTree(child.mGameObject, activeOnly, list);
				}
			}
		}

		internal static List<GameObject> ActiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in mRoots.ToArray()) {
				if (root.activeInHierarchy) {
					AddTree(root, true, list);
				}
			}
			return list;
		}

		static List<Behaviour> Behaviours()
		{
			List<Behaviour> list = new List<Behaviour>();
			foreach (GameObject go in ActiveObjects()) {
				list.AddRange(go.mComponents.OfType<Behaviour>());
			}
			return list;
		}

		static MethodInfo FindMethod(Type type, string name)
		{
			string key = type.FullName + ":" + name;
			MethodInfo found;
			if (sMethods.TryGetValue(key, out found)) {
				return found;
			}
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				found = t.GetMethods(ALL).FirstOrDefault(m => m.Name == name && !m.IsAbstract && m.GetParameters().Length <= 1);
			}
			sMethods[key] = found;
			return found;
		}

		internal static bool Send(Component target, string method, object arg = null, bool hasArg = false)
		{
			MethodInfo m = FindMethod(target.GetType(), method);
			if (m == null) {
				return false;
			}
			try {
				m.Invoke(target, m.GetParameters().Length == 1 ? new object[] { hasArg ? arg : null } : null);
			} catch (Exception e) {
				Report(e);
			}
			return true;
		}

		internal static void SendMessage(GameObject go, string method, object arg, bool hasArg)
		{
			bool received = false;
			foreach (Component component in go.mComponents.ToArray()) {
				received |= Send(component, method, arg, hasArg);
			}
			if (!received) {
				Debug.LogError("SendMessage " + method + " has no receiver!");
			}
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			if (go.activeInHierarchy == was) {
				return;
			}
			if (was) {
				foreach (GameObject g in Tree(go, true)) {
					foreach (Behaviour b in g.mComponents.OfType<Behaviour>().ToArray()) {
						Disable(b, true);
					}
				}
			} else {
				foreach (GameObject g in Tree(go, true)) {
					foreach (Behaviour b in g.mComponents.OfType<Behaviour>().ToArray()) {
						Added(b);
					}
				}
			}
		}

		internal static void Added(Component component)
		{
			Behaviour b = component as Behaviour;
			if (b == null || b.mDestroyed || !b.mGameObject.activeInHierarchy) {
				return;
			}
			if (!b.mAwoken) {
				b.mAwoken = true;
				Send(b, "Awake");
			}
			Enable(b);
		}

		internal static void Enable(Behaviour b)
		{
			if (b.enabled && !b.mLive && !b.mDestroyed && b.mGameObject.activeInHierarchy) {
				b.mLive = true;
				Send(b, "OnEnable");
			}
		}

		internal static void Disable(Behaviour b, bool stopCoroutines)
		{
			if (b.mLive) {
				b.mLive = false;
				Send(b, "OnDisable");
			}
			if (stopCoroutines) {
				sCoroutines.RemoveAll(c => c.mOwner == b && (c.mDone = true));
			}
		}

		internal static void Destroy(Object obj)
		{
			if ((object)obj != null && !obj.mDestroyed && !sDestroyQueue.Contains(obj)) {
				sDestroyQueue.Add(obj);
			}
		}

		static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed) {
				return;
			}
			GameObject go = obj as GameObject;
			if (go == null) {
				Component component = (Component)obj;
				Behaviour b = component as Behaviour;
				if (b != null) {
					Disable(b, true);
					if (b.mAwoken) {
						Send(b, "OnDestroy");
					}
				}
				component.mDestroyed = true;
				component.mGameObject.mComponents.Remove(component);
				return;
			}
			List<GameObject> tree = Tree(go, false);
			foreach (GameObject g in tree) {
				foreach (Behaviour b in g.mComponents.OfType<Behaviour>().ToArray()) {
					Disable(b, true);
					if (b.mAwoken) {
						Send(b, "OnDestroy");
					}
				}
			}
			foreach (GameObject g in tree) {
				g.mDestroyed = true;
				foreach (Component component in g.mComponents) {
					component.mDestroyed = true;
				}
			}
			sInvokes.RemoveAll(t => t.target.mDestroyed);
			Transform parent = go.transform.mParent;
			if (parent != null) {
				parent.mChildren.Remove(go.transform);
			} else {
				mRoots.Remove(go);
			}
		}

		/// <summary>Clones a whole hierarchy; references inside it point at the clones.</summary>
		internal static Object Instantiate(Object original, Vector3? position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = CloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map.ToArray()) {
				if (pair.Key is Component && !(pair.Key is Transform)) {
					CopyFields(pair.Key, pair.Value, map);
				}
			}
			if (position.HasValue) {
				clone.transform.localPosition = position.Value;
			}
			clone.SetActive(source.mActiveSelf);
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(source.name);
			clone.mActiveSelf = parent != null && source.mActiveSelf;
			map[source] = clone;
			Transform t = clone.transform;
			map[source.transform] = t;
			t.localPosition = source.transform.localPosition;
			t.localScale = source.transform.localScale;
			t.localEulerAngles = source.transform.localEulerAngles;
			if (parent != null) {
				mRoots.Remove(clone);
				t.mParent = parent;
				parent.mChildren.Add(t);
			}
			foreach (Component component in source.mComponents) {
				if (!(component is Transform)) {
					Component copy = (Component)Activator.CreateInstance(component.GetType(), true);
					copy.mGameObject = clone;
					clone.mComponents.Add(copy);
					map[component] = copy;
				}
			}
			foreach (Transform child in source.transform.mChildren) {
				CloneTree(child.mGameObject, t, map);
			}
			return clone;
		}

		/// <summary>What the engine would serialize: public fields of the game's scripts, all state of the engine's and NGUI's own.</summary>
		static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			bool own = source.GetType().Assembly == typeof(World).Assembly;
			for (Type t = source.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(ALL)) {
					// Private fields marked [SerializeField] are not copied here, though Unity
					// copies them, and public delegate fields are copied, though Unity does not
					// serialize delegates. A public list, dictionary or plain class instance is
					// shared by reference with the original, while Unity gives the clone fresh
					// copies of lists and serializable classes and skips dictionaries.
					bool serialized = f.IsPublic || (own && !typeof(Delegate).IsAssignableFrom(f.FieldType) && !typeof(ICollection).IsAssignableFrom(f.FieldType));
					if (serialized && !f.IsInitOnly && !f.IsNotSerialized) {
						f.SetValue(target, Remap(f.GetValue(source), map));
					}
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object obj = value as Object;
			Object clone;
			if (obj != null) {
				return map.TryGetValue(obj, out clone) ? clone : obj;
			}
			Array array = value as Array;
			if (array != null && typeof(Object).IsAssignableFrom(array.GetType().GetElementType())) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) {
					copy.SetValue(Remap(array.GetValue(i), map), i);
				}
				return copy;
			}
			return value;
		}

		internal static GameObject Find(string name)
		{
			return ActiveObjects().FirstOrDefault(go => go.name == name);
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in ActiveObjects()) {
				Component component = go.GetComponent(type);
				if (component != null) {
					return component;
				}
			}
			return null;
		}

		internal static List<T> InChildren<T>(GameObject go, bool firstOnly)
		{
			List<T> found = new List<T>();
			if (!go.activeInHierarchy) {
				return found;
			}
			foreach (GameObject g in Tree(go, true)) {
				foreach (Component component in g.mComponents) {
					if (component is T && !component.mDestroyed) {
						found.Add((T)(object)component);
						if (firstOnly) {
							return found;
						}
					}
				}
			}
			return found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.mGameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine();
			c.mRoutine = routine;
			c.mOwner = owner;
			sCoroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			bool more;
			try {
				more = c.mRoutine.MoveNext();
			} catch (Exception e) {
				Report(e);
				more = false;
			}
			if (!more) {
				c.mDone = true;
				sCoroutines.Remove(c);
				return;
			}
			c.mWait = c.mRoutine.Current;
			c.mFrame = sEndOfFrame ? frameCount + 1 : frameCount;
			WaitForSeconds wait = c.mWait as WaitForSeconds;
			if (wait != null) {
				c.mUntil = time + wait.mSeconds;
			}
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object wait = c.mWait;
			if (wait is WaitForEndOfFrame) {
				return endOfFrame && c.mFrame <= frameCount;
			}
			if (endOfFrame) {
				return false;
			}
			if (wait is WaitForSeconds) {
				return time >= c.mUntil - 1e-6;
			}
			if (wait is Coroutine) {
				return ((Coroutine)wait).mDone;
			}
			if (wait is WWW) {
				return ((WWW)wait).isDone;
			}
			if (wait is AsyncOperation) {
				return ((AsyncOperation)wait).isDone;
			}
			return c.mFrame < frameCount;
		}

		static void Resume(bool endOfFrame)
		{
			foreach (Coroutine c in sCoroutines.ToArray()) {
				if (!c.mDone && Ready(c, endOfFrame)) {
					Step(c);
				}
			}
		}

		internal static void Invoke(MonoBehaviour target, string method, float delay)
		{
			Timer timer = new Timer();
			timer.target = target;
			timer.method = method;
			timer.due = time + delay;
			sInvokes.Add(timer);
		}

		internal static void CancelInvoke(MonoBehaviour target, string method)
		{
			sInvokes.RemoveAll(t => t.target == target && t.method == method);
		}
	}
}
