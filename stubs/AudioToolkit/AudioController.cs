// Plain stand-in for the audio toolkit (AudioController): keeps the current music;
// there is no sound device.
using UnityEngine;

public static class AudioController
{
	internal static AudioObject sMusic;

	public static AudioObject Play(string audioID)
	{
		return Create(audioID);
	}

	public static AudioObject PlayMusic(string audioID)
	{
		StopMusic();
		World.Print("[music] " + audioID);
		sMusic = Create(audioID);
		return sMusic;
	}

	public static bool IsPlaying(string audioID) { return GetCurrentMusic() != null && sMusic.mID == audioID; }

	public static AudioObject GetCurrentMusic() { return sMusic != null && !sMusic.mFading ? sMusic : null; }

	public static void StopMusic()
	{
		if (sMusic != null) {
			Object.Destroy(sMusic.gameObject);
			sMusic = null;
		}
	}

	static AudioObject Create(string audioID)
	{
		GameObject go = new GameObject(audioID);
		go.AddComponent<AudioSource>();
		AudioObject audio = go.AddComponent<AudioObject>();
		audio.mID = audioID;
		return audio;
	}
}

public class AudioObject : MonoBehaviour
{
	internal string mID;
	internal bool mFading;

	/// <summary>
	/// FadeIn does nothing in this stub, unlike the audio toolkit, which raises the volume over
	/// fadeInTime.
	/// </summary>
	public void FadeIn(float fadeInTime) { }

	public void FadeOut(float fadeOutTime) { mFading = true; }
}
