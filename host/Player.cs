/*
 * Runs the game without a display and drives it by typed commands. Start resets the engine world
 * and the recorded statics, builds the first scene from its Spec and settles. World.LevelLoader is
 * pointed at Load, so scene changes the game asks for later go through the same builder. Run turns
 * one command into a reflected handler call, an input flag or a broadcast, then usually calls
 * Settle so its effects play out before the next command. Find and PathOf convert between slash
 * paths and objects, with [i] marking same-named siblings. sStatics is filled once per process and
 * restored on every Reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// The engine's part and no more: builds the first scene and every scene the game asks for,
	/// runs frames, and carries out the typed commands of a player.
	/// </summary>
	internal class Player
	{
		/// <summary>
		/// Upper bound, in World.time seconds, on Settle's loop, so it ends even if World.Busy
		/// never becomes false.
		/// </summary>
		const float SETTLE_LIMIT = 30f;

		/// <summary>
		/// Filled by the first ResetStatics call and kept for the process. It holds each writable
		/// static field's value as left by its class constructor, and each readonly static field
		/// that held an empty clearable collection.
		/// </summary>
		static Dictionary<FieldInfo, object> sStatics;

		/// <summary>
		/// Made absolute once, so the save directory does not depend on the current directory at
		/// later calls.
		/// </summary>
		readonly string mSaveDir;

		internal Player(string saveDir, TextWriter output)
		{
			mSaveDir = Path.GetFullPath(saveDir);
			World.Out = output;
		}

		/// <summary>A fresh engine world and fresh game statics, then the first scene.</summary>
		internal void Start(string firstScene = "Base")
		{
			// Reset must come before Load so the scene is built into a fresh world. Settle then
			// lets the new scene's first frames and coroutines run.
			Reset();
			Load(firstScene);
			Settle();
		}

		internal void Reset()
		{
			Directory.CreateDirectory(mSaveDir);
			World.Reset(mSaveDir);
			ResetStatics();
			// From here on, scene loads requested by game code are built through Load and the
			// Scenes specs.
			World.LevelLoader = Load;
		}

		internal bool Load(string sceneName)
		{
			// Null when Scenes has no method for this name; nothing is built and the caller gets
			// false.
			Spec spec = Scenes.Get(sceneName);
			if (spec == null) {
				return false;
			}
			SceneBuilder.Build(sceneName, spec);
			return true;
		}

		/// <summary>Static state of the game and the stand-ins as it was before the first start.</summary>
		static void ResetStatics()
		{
			Assembly[] assemblies = { typeof(Scene).Assembly, typeof(World).Assembly };
			if (sStatics == null) {
				sStatics = new Dictionary<FieldInfo, object>();
				// Types with open generic parameters have no readable static fields. World,
				// Application and Random are kept out of the snapshot, so their statics are never
				// overwritten here; World's are reset by World.Reset.
				foreach (Type type in assemblies.SelectMany(a => a.GetTypes()).Where(t => !t.ContainsGenericParameters && t != typeof(World) && t != typeof(Application) && t != typeof(UnityEngine.Random))) {
					// Forces the static constructor to run first, so the snapshot holds
					// initialised values and not defaults.
					System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
					foreach (FieldInfo f in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
						object value = f.IsLiteral ? null : f.GetValue(null);
						// Constants are skipped. A readonly field can't be reassigned, so it is
						// recorded only when it holds an empty clearable collection that can be
						// emptied again later; other readonly fields are left as they are.
						if (!f.IsLiteral && (!f.IsInitOnly || Empty(value))) {
							sStatics[f] = value;
						}
					}
				}
			}
			foreach (KeyValuePair<FieldInfo, object> pair in sStatics) {
				object value = pair.Value;
				// A recorded readonly value is always a non-null collection (Empty was true), so
				// Clear exists. Writable fields get their recorded value back, but a recorded
				// empty collection is replaced by a new instance of the same type, so items added
				// to the old object are dropped.
				if (pair.Key.IsInitOnly) {
					value.GetType().GetMethod("Clear").Invoke(value, null);
				} else {
					pair.Key.SetValue(null, Empty(value) ? Activator.CreateInstance(value.GetType()) : value);
				}
			}
			// Clears the cached _instance of every closed Singleton<> or SingletonTemplete<> base
			// in the game assembly, so the next access creates a new instance. The whole base
			// chain is walked because the generic base may be several levels up.
			foreach (Type type in typeof(Scene).Assembly.GetTypes()) {
				for (Type b = type.BaseType; b != null; b = b.BaseType) {
					if (b.IsGenericType && !b.ContainsGenericParameters && (b.GetGenericTypeDefinition() == typeof(Singleton<>) || b.GetGenericTypeDefinition() == typeof(SingletonTemplete<>))) {
						b.GetField("_instance", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
					}
				}
			}
		}

		/// <summary>A collection that starts empty and can be emptied again.</summary>
		static bool Empty(object value)
		{
			// Duck-typed: any object with a Count property and a parameterless Clear method
			// qualifies. An empty List gives true, a List with two items gives false, and null or
			// a non-collection gives false.
			PropertyInfo count = value == null ? null : value.GetType().GetProperty("Count");
			return count != null && value.GetType().GetMethod("Clear", System.Type.EmptyTypes) != null && (int)count.GetValue(value) == 0;
		}

		internal void Frames(int count)
		{
			// A count of zero or less runs no frames.
			for (int i = 0; i < count; i++) {
				World.Frame();
			}
		}

		/// <summary>Lets what a command started finish: transitions, downloads, tweens and animations.</summary>
		internal void Settle()
		{
			// These two frames always run, even when nothing is busy.
			Frames(2);
			// Two quiet frames: what a finished coroutine asked for (a scene change) starts in the next Update.
			for (double end = World.time + SETTLE_LIMIT, quiet = 0; quiet < 2 && World.time < end; quiet = World.Busy() ? 0 : quiet + 1) {
				World.Frame();
			}
		}

		internal static GameObject Find(string path)
		{
			// The first segment names a root. When several roots share that name, the last in
			// World.mRoots is used.
			string[] names = path.Split('/');
			GameObject root = World.mRoots.LastOrDefault(g => g.name == names[0]);
			try {
				// A path without a slash passes an empty remainder to At. Any ArgumentException
				// from At becomes null, so callers see a single not-found result.
				return root == null ? null : SceneBuilder.At(root, string.Join("/", names.Skip(1)));
			} catch (ArgumentException) {
				return null;
			}
		}

		/// <summary>The path of an object, with "[i]" where siblings share its name.</summary>
		internal static string PathOf(GameObject go)
		{
			string path = null;
			// Walks up to the root, prepending each name; the root itself never gets an index.
			for (Transform t = go.transform; t != null; t = t.parent) {
				string name = t.gameObject.name;
				if (t.parent != null) {
					List<Transform> named = t.parent.mChildren.Where(c => c.gameObject.name == name).ToList();
					// The index counts only siblings with the same name. Example: children A, B, A
					// give "A[0]", "B", "A[1]".
					name += named.Count > 1 ? "[" + named.IndexOf(t) + "]" : "";
				}
				path = path == null ? name : name + "/" + path;
			}
			return path;
		}

		/// <summary>Carries out one typed command; false after quit.</summary>
		internal bool Run(string line)
		{
			// At most four words, so the fourth keeps its spaces (the click argument). Removing
			// empty entries means repeated spaces don't create empty words.
			string[] words = line.Trim().Split(' ', 4, StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 0) {
				// A blank line does nothing and keeps the session going.
				return true;
			}
			try {
				// Cases that return skip Settle: show and type only read or set state, and wait
				// has already run its frames. Cases that break fall through to Settle.
				switch (words[0]) {
				case "show":
					Show();
					return true;
				case "click":
					Click(words[1], words[2], words.Length > 3 ? words[3] : null);
					break;
				case "type":
					// The line is split again into three parts, so the typed text keeps its inner
					// spaces.
					Type(words[1], line.Trim().Split(' ', 3)[2]);
					return true;
				case "tap":
					Tap(words[1]);
					break;
				case "back":
					// Escape is reported as pressed through Input.sKeyDown, and the frames Settle
					// runs let scripts see it.
					Input.sKeyDown = KeyCode.Escape;
					break;
				case "wait":
					// Seconds become frames at World.DeltaTime each, rounded to the nearest.
					// Example: "wait 1" with DeltaTime 0.02 runs 50 frames.
					Frames((int)Math.Round(float.Parse(words[1]) / World.DeltaTime));
					return true;
				case "pause":
				case "resume":
					World.Broadcast("OnApplicationPause", words[0] == "pause", true);
					break;
				case "gui":
					// Everything after "gui " is what GUILayout matches during this one OnGUI
					// broadcast. It is cleared afterwards so later OnGUI passes press nothing. A
					// bare "gui" throws ArgumentOutOfRangeException, which is caught below.
					GUILayout.sPress = line.Trim().Substring(4);
					World.Broadcast("OnGUI", null, false);
					GUILayout.sPress = null;
					break;
				case "quit":
					World.Broadcast("OnApplicationQuit", null, false);
					// Quit returns false without settling.
					return false;
				default:
					World.Print("[host] unknown command: " + words[0]);
					return true;
				}
			} catch (Exception e) when (e is ArgumentException || e is IndexOutOfRangeException || e is FormatException) {
				World.Print("[host] " + e.Message);
				return true;
			}
			Settle();
			return true;
		}

		/// <summary>What a tap on a button does: the public handler on the object at path, if the player can reach it.</summary>
		void Click(string path, string method, string arg)
		{
			GameObject target = Need(path);
			// arg counts as an object path only when it contains a slash. That object, if found,
			// is the one checked for pressability, while the method still runs on target.
			GameObject argObject = arg != null && arg.Contains('/') ? Find(arg) : null;
			GameObject pressed = argObject ?? target;
			UIButton button = pressed.GetComponent<UIButton>();
			// Refused when either object is inactive in the hierarchy, or when the pressed
			// object's UIButton is disabled as a component or through isEnabled. Objects without a
			// UIButton are checked for activity only.
			if (!target.activeInHierarchy || !pressed.activeInHierarchy || (button != null && (!button.enabled || !button.isEnabled))) {
				World.Print("[host] " + PathOf(pressed) + " can't be pressed now");
				return;
			}
			// The component list is copied, so handlers that add or remove components don't
			// disturb the loop. The first component with a public instance method of that name is
			// the only one called.
			foreach (Component component in target.mComponents.ToArray()) {
				MethodInfo m = component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public);
				if (m == null) {
					continue;
				}
				// Every parameter is built from the same arg by Argument.
				object[] args = m.GetParameters().Select(p => Argument(p.ParameterType, arg, argObject)).ToArray();
				try {
					m.Invoke(component, args);
				} catch (TargetInvocationException e) {
					World.Report(e);
				}
				return;
			}
			throw new ArgumentException("no " + method + " on " + path);
		}

		/// <summary>
		/// GameObject and Component parameters get the object named by arg (null when arg was not a
		/// path or was not found). int and bool are parsed from arg: bad text throws
		/// FormatException, and a missing arg throws ArgumentNullException, which Run catches as an
		/// ArgumentException. Any other type receives arg as a string.
		/// </summary>
		static object Argument(Type type, string arg, GameObject argObject)
		{
			if (type == typeof(GameObject)) {
				return argObject;
			}
			if (typeof(Component).IsAssignableFrom(type)) {
				return argObject == null ? null : argObject.GetComponent(type);
			}
			if (type == typeof(int)) {
				return int.Parse(arg);
			}
			if (type == typeof(bool)) {
				return bool.Parse(arg);
			}
			return arg;
		}

		static GameObject Need(string path)
		{
			GameObject go = Find(path);
			if (go == null) {
				throw new ArgumentException("no " + path);
			}
			return go;
		}

		/// <summary>Types text into an input field (its label) or an editable label.</summary>
		void Type(string path, string text)
		{
			GameObject go = Need(path);
			if (!go.activeInHierarchy) {
				World.Print("[host] " + path + " is not on screen");
				return;
			}
			UIInput input = go.GetComponent<UIInput>();
			// UIInput's label is preferred; otherwise the first UILabel on the object or its
			// children is used.
			UILabel label = input != null ? input.label : go.GetComponentInChildren<UILabel>();
			label.text = text;
		}

		/// <summary>A press on the screen where the object is.</summary>
		void Tap(string path)
		{
			Camera camera = Camera.main;
			Vector3 world = Need(path).transform.position;
			// With no main camera, the world position is used as the screen position. The
			// mouse-down flag is picked up during the frames Settle runs.
			Input.sMouse = camera != null ? camera.WorldToScreenPoint(world) : world;
			Input.sMouseDown = true;
		}

		/// <summary>The screen: top scene, open popups, active labels' texts and buttons' sprites.</summary>
		void Show()
		{
			SceneManager manager = (SceneManager)World.FindObjectOfType(typeof(SceneManager));
			// Reads SceneManager's private mSceneManager stack by reflection. A Stack enumerates
			// from the top, so the current scene is printed first.
			Stack<string> stack = manager == null ? null : (Stack<string>)typeof(SceneManager).GetField("mSceneManager", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(manager);
			World.Print("scene: " + (stack == null || stack.Count == 0 ? "-" : string.Join(" < ", stack)));
			World.Print("music: " + (AudioController.GetCurrentMusic() == null ? "-" : AudioController.sMusic.mID));
			// The else-if chain prints each component at most once, but an object with, say, a
			// label and a button prints two lines. Empty labels are skipped, and newlines are
			// escaped so each text stays on one output line.
			foreach (GameObject go in World.ActiveObjects()) {
				foreach (Component c in go.mComponents) {
					if (c is UIInput) {
						World.Print("input " + PathOf(go) + ": " + ((UIInput)c).label.text);
					} else if (c is Layer) {
						World.Print("popup " + PathOf(go));
					} else if (c is UILabel && ((UILabel)c).text.Length > 0) {
						World.Print(PathOf(go) + ": " + ((UILabel)c).text.Replace("\n", "\\n"));
					} else if (c is UIButton) {
						UIButton button = (UIButton)c;
						World.Print("button " + PathOf(go) + (button.normalSprite == null ? "" : ": " + button.normalSprite) + (button.enabled && button.isEnabled ? "" : " (off)"));
					}
				}
			}
			// sDrawn is emptied, then filled by GUILayout during this OnGUI broadcast, so only
			// controls drawn in this pass are listed.
			GUILayout.sDrawn.Clear();
			World.Broadcast("OnGUI", null, false);
			foreach (string drawn in GUILayout.sDrawn) {
				World.Print("gui " + drawn);
			}
		}
	}
}
