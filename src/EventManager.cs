/*
 * Empty virtual GUI-event handlers, each given the GameObject involved, for subclasses to
 * override; three share ClickEventReceiver's message names.
 */
using UnityEngine;

public class EventManager : Scene {

	// Use this for initialization
	public virtual void OnCreate(GameObject gui) {
	}
		
	public virtual void OnClick(GameObject gui) {
	}

	public virtual void OnPress(GameObject gui) {
	}

	public virtual void OnRelease(GameObject gui) {
	}

	public virtual void OnActivate(GameObject gui) {
	}

}
