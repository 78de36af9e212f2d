// Stand-in for the engine's immediate-mode GUI (UnityEngine.GUILayout): what OnGUI draws is kept
// as lines for the host's `show`, and the host presses a button by its label.
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GUILayoutOption
	{
	}

	public static class GUILayout
	{
		internal static readonly List<string> sDrawn = new List<string>();
		internal static string sPress;

		public static void BeginArea(Rect screenRect) { }
		public static void EndArea() { }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(); }
		public static void Label(string text, params GUILayoutOption[] options) { sDrawn.Add(text); }

		public static bool Button(string text, params GUILayoutOption[] options)
		{
			sDrawn.Add("[" + text + "]");
			if (text != sPress) {
				return false;
			}
			sPress = null;
			return true;
		}
	}
}
