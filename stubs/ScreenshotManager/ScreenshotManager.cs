// Stand-in for ScreenshotManager (saves a screen capture to the device's gallery): writes a blank
// picture into the save folder.
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
	public static void SaveScreenshot(string fileName, string albumName, string fileType) { SaveScreenshot(fileName, albumName, fileType, new Rect()); }

	public static void SaveScreenshot(string fileName, string albumName, string fileType, Rect screenArea)
	{
		string dir = Path.Combine(Application.persistentDataPath, albumName);
		Directory.CreateDirectory(dir);
		File.WriteAllBytes(Path.Combine(dir, fileName), new byte[0]);
		World.Print("[screenshot] " + Path.Combine(albumName, fileName));
	}
}
