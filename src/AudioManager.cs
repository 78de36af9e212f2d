/*
 * Plays sound effects and music through AudioController, but only while UserInfoManager reports
 * sound as on. A music change runs as a coroutine that fades the current track out, waits, then
 * fades the new track in.
 */
using UnityEngine;
using System.Collections;

public class AudioManager : Singleton<AudioManager>
{
    /// <summary>
    /// Used for the fade out, the wait after it and the fade in.
    /// </summary>
    private const float FADE_TIME = 1.0f;

    // Methods

    public void Play(string id)
    {
		if (SingletonTemplete<UserInfoManager>.Instance.getSoundOnOff()) {
	        AudioController.Play(id);
		}
    }

    public void PlayMusic(string id)
    {
		if (SingletonTemplete<UserInfoManager>.Instance.getSoundOnOff()) {		
		    StartCoroutine(playForCoroutine(id));
		}
    }

    private IEnumerator playForCoroutine(string id)
    {
        // Asking for the track that is already playing does nothing, so it is not restarted.
        if (AudioController.IsPlaying(id)) {
			yield break;
		}
		
        // Fade out current music
        var currentObject = AudioController.GetCurrentMusic();
        
        if (currentObject != null) 
        {
            currentObject.FadeOut(FADE_TIME);
            
            // Waiting the full fade time lets the old track finish fading before the new one
            // begins.
            yield return new WaitForSeconds(FADE_TIME);
        }
        
        // Play requested music
        var audioObject = AudioController.PlayMusic(id);
        
        if (audioObject != null) 
        {
			// The new music source is set to loop.
			audioObject.gameObject.GetComponent<AudioSource>().loop = true;
            audioObject.FadeIn(FADE_TIME);
        }
    }

    public void StopMusic()
    {
		// With sound off, this call does nothing and any playing music is left as it is.
		if (SingletonTemplete<UserInfoManager>.Instance.getSoundOnOff()) {
	        AudioController.StopMusic();
		}
    }
}
