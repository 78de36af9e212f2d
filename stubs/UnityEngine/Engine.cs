// Stand-in for the Unity engine (UnityEngine.dll): the static services (Application, Debug, Input,
// Screen, Time, Random, Resources, QualitySettings), the built-in components the game touches
// (Camera, colliders, renderers, particles, Animation, AudioSource) and the asset types.
using System;
using System.IO;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static int targetFrameRate { get; set; }
		internal static string persistentDataPath { get; set; } = "save";

		public static void OpenURL(string url) { World.Print("[url] " + url); }

		/// <summary>Writes a blank picture under the save folder, by file name.</summary>
		public static void CaptureScreenshot(string filename)
		{
			string path = Path.Combine(persistentDataPath, Path.GetFileName(filename));
			File.WriteAllBytes(path, new byte[0]);
			World.Print("[screenshot] " + path);
		}

		/// <summary>Asks the host to build the scene; it is there when the operation is done.</summary>
		public static AsyncOperation LoadLevelAdditiveAsync(string levelName)
		{
			AsyncOperation operation = new AsyncOperation();
			if (World.LevelLoader == null || !World.LevelLoader(levelName)) {
				Debug.LogError("Scene '" + levelName + "' couldn't be loaded");
			}
			operation.isDone = true;
			return operation;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { World.Print("[log] " + message); }
		public static void LogError(object message) { World.Print("[error] " + message); }
		public static void LogWarning(object message) { World.Print("[warning] " + message); }
	}

	/// <summary>The host sets a key or a mouse press for one frame.</summary>
	public static class Input
	{
		internal static KeyCode sKeyDown;
		internal static bool sMouseDown;
		internal static Vector3 sMouse;

		public static Vector3 mousePosition { get { return sMouse; } }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && key == sKeyDown; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && sMouseDown; }

		internal static void Clear()
		{
			sKeyDown = KeyCode.None;
			sMouseDown = false;
		}
	}

	public static class Screen
	{
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public static class Time
	{
		public static float deltaTime { get { return World.DeltaTime; } }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public static class Random
	{
		internal static System.Random sRandom = new System.Random(0);

		public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }
	}

	/// <summary>Texts come from the game's Resources folder; art is a blank placeholder.</summary>
	public static class Resources
	{
		static readonly string[] TEXT_FOLDERS = { "json/", "xml/" };

		internal static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }

		public static Object Load(string path)
		{
			if (Array.Exists(TEXT_FOLDERS, path.StartsWith)) {
				return Load(path, typeof(TextAsset));
			}
			// The only art the game loads without naming a type is Spine skeleton data.
			return Blank(typeof(SkeletonDataAsset), path);
		}

		public static Object Load(string path, Type systemTypeInstance)
		{
			if (systemTypeInstance != typeof(TextAsset)) {
				return Blank(systemTypeInstance, path);
			}
			string dir = Path.Combine(Root, Path.GetDirectoryName(path));
			string[] files = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*") : new string[0];
			if (files.Length == 0) {
				return null;
			}
			TextAsset asset = new TextAsset();
			asset.name = Path.GetFileName(path);
			asset.text = File.ReadAllText(files[0]);
			return asset;
		}

		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }

		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation() { isDone = true }; }

		/// <summary>A blank asset of the given type; components come on a prefab outside the world.</summary>
		internal static Object Blank(Type type, string name)
		{
			if (typeof(Component).IsAssignableFrom(type) || type == typeof(GameObject)) {
				GameObject go = new GameObject(name);
				go.mPrefab = true;
				World.mRoots.Remove(go);
				return type == typeof(GameObject) ? (Object)go : go.AddComponent(type);
			}
			Object asset = (Object)Activator.CreateInstance(type, true);
			asset.name = name;
			return asset;
		}
	}

	public class TextAsset : Object
	{
		public string text { get; internal set; }
	}

	public sealed class Sprite : Object
	{
	}

	public class Material : Object
	{
		public int renderQueue { get; set; }
	}

	public class ScriptableObject : Object
	{
	}

	public class Renderer : Component
	{
		Material mMaterial;

		public Material sharedMaterial { get { return mMaterial ?? (mMaterial = new Material()); } }
	}

	public class MeshRenderer : Renderer
	{
	}

	/// <summary>Nothing is drawn: particles and clip animations only take their calls.</summary>
	public class ParticleSystem : Component
	{
		public void Clear() { }
		public void Play() { }
	}

	public class Animation : Behaviour
	{
		public WrapMode wrapMode { get; set; }

		public bool Play(string animation) { return true; }
	}

	public class AudioSource : Behaviour
	{
		public bool loop { get; set; }
	}

	/// <summary>Orthographic, one world unit a pixel, the screen's centre on the camera's position.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 640f;
		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public static Camera main { get { return (Camera)World.FindObjectOfType(typeof(Camera)); } }

		public Ray ScreenPointToRay(Vector3 position)
		{
			Ray ray = new Ray();
			ray.origin = transform.position + position - new Vector3(Screen.width / 2f, Screen.height / 2f);
			return ray;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position - transform.position + new Vector3(Screen.width / 2f, Screen.height / 2f);
		}
	}

	public class Collider2D : Behaviour
	{
	}

	public class BoxCollider2D : Collider2D
	{
	}

	public static class Physics2D
	{
		/// <summary>Hits the first live box collider whose 100 by 100 rectangle (scaled with its object) holds the ray's point.</summary>
		public static RaycastHit2D GetRayIntersection(Ray ray, float distance)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (GameObject go in World.ActiveObjects()) {
				BoxCollider2D box = go.GetComponent<BoxCollider2D>();
				if (box != null && box.enabled) {
					Vector3 size = Vector3.Scale(new Vector3(100f, 100f), go.transform.lossyScale);
					Vector3 d = ray.origin - go.transform.position;
					if (Math.Abs(d.x) <= size.x / 2 && Math.Abs(d.y) <= size.y / 2) {
						hit.collider = box;
						return hit;
					}
				}
			}
			return hit;
		}
	}
}
