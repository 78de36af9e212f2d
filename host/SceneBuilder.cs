using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace Host
{
	/// <summary>
	/// What reflection cannot know about a scene (scenes.md): array lengths, extra components,
	/// what starts inactive, prefabs and other touches, by path from the scene root.
	/// </summary>
	internal class Spec
	{
		internal readonly Dictionary<string, int> lengths = new Dictionary<string, int>();
		internal readonly List<Action<GameObject>> after = new List<Action<GameObject>>();

		internal Spec Length(string path, int length)
		{
			lengths[path] = length;
			return this;
		}

		internal Spec Do(Action<GameObject> action)
		{
			after.Add(action);
			return this;
		}

		internal Spec Inactive(params string[] paths) { return Do(root => Array.ForEach(paths, p => SceneBuilder.At(root, p).SetActive(false))); }

		internal Spec Add<T>(params string[] paths) where T : Component { return Do(root => Array.ForEach(paths, p => SceneBuilder.At(root, p).AddComponent<T>())); }

		/// <summary>New, empty objects at these paths: objects that no field names, found by lookup.</summary>
		internal Spec Child(params string[] paths)
		{
			return Do(root => Array.ForEach(paths, p => {
				int slash = p.LastIndexOf('/');
				SceneBuilder.Child(SceneBuilder.At(root, slash < 0 ? "" : p.Substring(0, slash)), p.Substring(slash + 1));
			}));
		}

		/// <summary>A game component on an object that no field types, with its own fields filled.</summary>
		internal Spec Attach<T>(string path) where T : Component { return Do(root => SceneBuilder.Attach(SceneBuilder.At(root, path), typeof(T), path, this)); }

		/// <summary>Moves an object under another one (a parent the code looks up).</summary>
		internal Spec Move(string path, string parent) { return Do(root => SceneBuilder.At(root, path).transform.parent = SceneBuilder.At(root, parent).transform); }

		/// <summary>A cloned template: kept out of the world, so it is neither updated nor found.</summary>
		internal Spec Prefab(params string[] paths)
		{
			return Do(root => Array.ForEach(paths, p => {
				GameObject go = SceneBuilder.At(root, p);
				go.transform.mParent.mChildren.Remove(go.transform);
				go.transform.mParent = null;
				go.mPrefab = true;
			}));
		}
	}

	/// <summary>
	/// Builds a scene the way the editor left it: a root named like the scene with the Scene class
	/// of that name; every null public field of an engine, NGUI or game type gets a child named
	/// after the field (array elements "0", "1", ...), and the game's own components get theirs.
	/// </summary>
	internal static class SceneBuilder
	{
		static readonly Assembly GAME = typeof(Scene).Assembly;

		internal static GameObject Build(string sceneName, Spec spec)
		{
			GameObject root = new GameObject(sceneName);
			root.SetActive(false);
			Fill(root.AddComponent(GAME.GetType(sceneName, true)), "", spec);
			foreach (Action<GameObject> action in spec.after) {
				action(root);
			}
			root.SetActive(true);
			return root;
		}

		/// <summary>The object at a path below root ("mSetting/mSpriteBg"), active or not; "name[2]" is the third of that name.</summary>
		internal static GameObject At(GameObject root, string path)
		{
			GameObject go = root;
			foreach (string segment in path.Split('/', StringSplitOptions.RemoveEmptyEntries)) {
				string[] parts = segment.TrimEnd(']').Split('[');
				List<GameObject> named = go.transform.mChildren.Select(t => t.gameObject).Where(g => g.name == parts[0]).ToList();
				go = parts.Length > 1 ? named.ElementAtOrDefault(int.Parse(parts[1])) : named.LastOrDefault();
				if (go == null) {
					throw new ArgumentException("no " + path + " under " + root.name);
				}
			}
			return go;
		}

		internal static Component Attach(GameObject go, Type type, string path, Spec spec)
		{
			Component component = go.AddComponent(type);
			Fill(component, path + "/", spec);
			return component;
		}

		static void Fill(Component owner, string path, Spec spec)
		{
			foreach (FieldInfo field in owner.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
				if (field.GetValue(owner) != null) {
					continue;
				}
				string childPath = path + field.Name;
				Type type = field.FieldType;
				if (type.IsArray && Fillable(type.GetElementType())) {
					GameObject holder = Child(owner.gameObject, field.Name);
					int length;
					spec.lengths.TryGetValue(childPath, out length);
					Array array = Array.CreateInstance(type.GetElementType(), length);
					for (int i = 0; i < length; i++) {
						array.SetValue(Make(holder, i.ToString(), type.GetElementType(), childPath + "/" + i, spec), i);
					}
					field.SetValue(owner, array);
				} else if (Fillable(type)) {
					field.SetValue(owner, Make(owner.gameObject, field.Name, type, childPath, spec));
				}
			}
		}

		static bool Fillable(Type type) { return type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type); }

		static object Make(GameObject parent, string name, Type type, string path, Spec spec)
		{
			GameObject go = Child(parent, name);
			if (type == typeof(GameObject)) {
				return go;
			}
			Component component = type == typeof(Transform) ? go.transform : go.AddComponent(type);
			if (type.Assembly == GAME) {
				Fill(component, path + "/", spec);
			}
			return component;
		}

		internal static GameObject Child(GameObject parent, string name)
		{
			GameObject go = new GameObject(name);
			go.transform.parent = parent.transform;
			return go;
		}
	}
}
