// Stand-in for ScreenshotManager (saves a screen capture to the device's gallery): writes a blank
// (one white pixel) picture into the save folder.
using System.IO;
using UnityEngine;

public static class ScreenshotManager
{
	public static void SaveScreenshot(string fileName, string albumName, string fileType) { SaveScreenshot(fileName, albumName, fileType, new Rect()); }

	public static void SaveScreenshot(string fileName, string albumName, string fileType, Rect screenArea)
	{
		string dir = Path.Combine(Application.persistentDataPath, albumName);
		Directory.CreateDirectory(dir);
		File.WriteAllBytes(Path.Combine(dir, fileName), System.Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4//8/AAX+Av4N70a4AAAAAElFTkSuQmCC"));
		World.Print("[screenshot] " + Path.Combine(albumName, fileName));
	}
}
