/*
 * Plays a sprite animation tilted at a random angle, then destroys its game object once the
 * animation stops.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SwordEffect : MonoBehaviour {
	
	public UISprite mSprite;
	public UISpriteAnimation mAnim;
	
	void Start () {
		
	}

	public void startAnimation()
	{
		StartCoroutine(swordAnimation());
	}
	IEnumerator swordAnimation()
	{
		// Integer Random.Range excludes its maximum, so the tilt is a whole number from 0 to 179
		// degrees.
		mSprite.transform.localEulerAngles = new Vector3(0f,0f,Random.Range(0,180));
		mAnim.Play();
		
		do
		{
			// Checks every 0.1 seconds, always waiting once before the first check.
			yield return new WaitForSeconds(0.1f);		
		}while(mAnim.isPlaying);
		Destroy(gameObject);
	}
}
