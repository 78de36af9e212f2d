/*
 * Runs a stack of additively loaded scenes, each reached through a root GameObject that has the
 * scene's name. A request is queued by action or its wrappers, and Update starts actionProcess
 * once nothing is loading. That coroutine drives pushSceneForCoroutine or
 * popSceneForNameCoroutine, which fade in, hide or destroy the outgoing root, reactivate or load
 * the incoming one, push its name, hand it the data and fade out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class SceneManager : Singleton<SceneManager> {
	// delegate
	public delegate System.Collections.IEnumerator OnNotificationCoroutine();
	public delegate void OnNotification();
	public delegate void OnSceneChanged(string newSceneName);

	// property
	public OnNotificationCoroutine onFadeIn
	{
		get;
		set;
	}
	public OnNotificationCoroutine onFadeOut
	{
		get;
		set;
	}
	public OnNotification onExit
	{
		get;
		set;
	}
	public OnSceneChanged onSceneChanged
	{
		get;
		set;
	}

	// member
	private Stack<string> mSceneManager = new Stack<string>();
	/// <summary>
	/// Holds roots hidden by a push, keyed by scene name, so a later pop reactivates them instead
	/// of reloading. An entry leaves the map when its root is reactivated or destroyed.
	/// </summary>
	private Dictionary<string, GameObject> mSceneTemp = new Dictionary<string, GameObject>();
	/// <summary>
	/// While this is set, Update ignores Escape and starts no request; the finally in actionProcess
	/// clears it however the coroutine ends.
	/// </summary>
	private bool mIsLoading;
	private int mNextAction;
	private string mNextSceneName;
	private Dictionary<string, object> mNextData;
	public bool resourceAutoUnLoad = true;

	// const
	public const int ACTION_NONE = 0;
	public const int ACTION_BACKKEY = 1;
	public const int ACTION_PUSH = 10;
	public const int ACTION_PUSHFORADD = 11;
	public const int ACTION_REPLACE = 20;
	public const int ACTION_POP = 30;
	public const int ACTION_POPFORNAME = 31;   
	private const int TYPE_ACTIVE = 1;
	private const int TYPE_INACTIVE = 2;
	private const int TYPE_DESTROY = 3;

	// Unity_Function
	private void Update() {
		if (Input.GetKeyDown(KeyCode.Escape) && !mIsLoading == true && mSceneManager.Count > 0) {
			lastScene().onBackPressed();
		}

		if (mNextAction != ACTION_NONE && !mIsLoading) {
			mIsLoading = true;
			// The request is cleared before the coroutine starts, so a request queued during the
			// transition waits for a later frame.
			int action = mNextAction;
			mNextAction = ACTION_NONE;
			StartCoroutine(actionProcess(action));
		}
	}
	
	// Function
	private IEnumerator actionProcess(int action) {
		try {
			switch (action) {
			case ACTION_BACKKEY:
				// With one scene left there is nothing to return to, so onExit runs instead.
				if (mSceneManager.Count == 1) {
					if(onExit != null) onExit();
					mIsLoading = false;
					yield break;
					
				}
				// Arguments evaluate left to right: the first Pop takes the current scene, whose
				// root is destroyed, and the second takes the one beneath it, which is reactivated
				// from mSceneTemp and pushed back. For example, [Title, Town, Shop] becomes
				// [Title, Town].
				yield return StartCoroutine(pushSceneForCoroutine(GameObject.Find(mSceneManager.Pop()), mSceneManager.Pop(), TYPE_ACTIVE));
				break;
				
			case ACTION_PUSH:
				yield return StartCoroutine(pushSceneForCoroutine(mSceneManager.Count > 0 ? GameObject.Find(mSceneManager.Peek()) : null, mNextSceneName, TYPE_INACTIVE, mNextData));
				break;
				
			case ACTION_PUSHFORADD:
				// This call is not awaited, so actionProcess ends at once and mIsLoading is
				// cleared while this load is still running.
				StartCoroutine(pushSceneForCoroutine(mSceneManager.Count > 0 ? GameObject.Find(mSceneManager.Peek()) : null, mNextSceneName, TYPE_INACTIVE, mNextData));
				break;
				
			case ACTION_REPLACE:
				// TYPE_DESTROY takes the default branches: the current root is destroyed and the
				// new scene is loaded additively in its place.
				yield return StartCoroutine(pushSceneForCoroutine(GameObject.Find(mSceneManager.Pop()), mNextSceneName, TYPE_DESTROY, mNextData));
				break;
				
			case ACTION_POP:
				yield return StartCoroutine(pushSceneForCoroutine(GameObject.Find(mSceneManager.Pop()), mSceneManager.Pop(), TYPE_ACTIVE, mNextData));
				break;
				
			case ACTION_POPFORNAME:
				yield return StartCoroutine(popSceneForNameCoroutine(mNextSceneName, mNextData));
				yield break;
			}
		} finally {
			mIsLoading = false;
		}
	}
	
	public string lastSceneName() {
		return mSceneManager.Peek();
	}
	public Scene lastScene() {
		return GameObject.Find(mSceneManager.Peek()).GetComponent<Scene>();
	}
	
	/// <summary>
	/// Only one request is held; calling again before the next Update overwrites the name, the data
	/// and the action.
	/// </summary>
	public void action(int action, string sceneName = null, Dictionary<string, object> datas = null) {
		mNextSceneName = sceneName;
		mNextData = datas;
		mNextAction = action;
	}

	public void pushScene(string sceneName, Dictionary<string, object> datas = null) {
		action(ACTION_PUSH, sceneName, datas);
	}
	public void pushSceneForAdd(string sceneName, Dictionary<string, object> datas = null){
		action(ACTION_PUSHFORADD, sceneName, datas);
	}
	public void replaceScene(string sceneName, Dictionary<string, object> datas = null) {
		action(ACTION_REPLACE, sceneName, datas);
	}
	public void popScene(Dictionary<string, object> datas = null) {
		action(ACTION_POP, null, datas);
	}	
	public void popSceneForName(string sceneName, Dictionary<string, object> datas = null) {
		action(ACTION_POPFORNAME, sceneName, datas);
	}
	
	private IEnumerator pushSceneForCoroutine(GameObject gameObject, string sceneName, int type, Dictionary<string, object> datas = null) {
		// Reactivation needs a root cached by an earlier push; without one, the request is dropped
		// with an error before any fade.
		if (type == TYPE_ACTIVE && !mSceneTemp.ContainsKey(sceneName)) {
			mIsLoading = false;
			Debug.LogError("Check your sceneName");
			yield break;
		}
		if (onFadeIn != null) {
			yield return StartCoroutine(onFadeIn());
		}
		switch (type) {
		case TYPE_INACTIVE:
			if(gameObject != null) {
				gameObject.SetActive(false);
				mSceneTemp[gameObject.name] = gameObject;
			}
			break;
		default:
			if(gameObject != null) {
				Destroy(gameObject);
			}
			break;
		}
		 
		if (onSceneChanged != null) {
			onSceneChanged(sceneName);
		}
		
		if (resourceAutoUnLoad) {
			Resources.UnloadUnusedAssets();
		}
		
		switch (type) {
		case TYPE_ACTIVE:
			mSceneTemp[sceneName].SetActive(true);
			mSceneTemp.Remove(sceneName);
			break;
			
		default:
			AsyncOperation operation = Application.LoadLevelAdditiveAsync(sceneName);
			// Polled each frame until the additive load finishes, so the new root exists before
			// its name is pushed and looked up.
			while (!operation.isDone) {
				yield return new WaitForEndOfFrame();
			}
			break;
		}
		mSceneManager.Push(sceneName);
		
		if (datas != null) {
			// Data goes to the root named exactly like the scene; a scene without such a root
			// receives nothing.
			GameObject sceneObject = GameObject.Find(sceneName);
			if (sceneObject != null) {
				sceneObject.GetComponent<Scene>().setDictionary(datas);
			}
		}
		
		if (onFadeOut != null) {
			yield return StartCoroutine(onFadeOut());
		}
	}
	
	/// <summary>
	/// Unwinds the stack to sceneName: each entry above it is destroyed, from the cache or by
	/// lookup, and popped, and the target is then reactivated or reloaded and stays on top. Popping
	/// to Town from [Title, Town, Shop, Item] destroys Item and Shop. An absent name empties the
	/// stack.
	/// </summary>
	private IEnumerator popSceneForNameCoroutine(string sceneName, Dictionary<string, object> datas = null) {
		if (onFadeIn != null) {
			yield return StartCoroutine(onFadeIn());
		}
		
		if (onSceneChanged != null) {
			onSceneChanged(sceneName);
		}
		
		while (mSceneManager.Count > 0) {
			string lastSceneName = mSceneManager.Peek();
			if (sceneName.Equals(lastSceneName)) {
				if (resourceAutoUnLoad) {
					Resources.UnloadUnusedAssets();
				}
				
				if (mSceneTemp.ContainsKey(lastSceneName)) {
					mSceneTemp[sceneName].SetActive(true);
					mSceneTemp.Remove(sceneName);
				} else {
					AsyncOperation operation = Application.LoadLevelAdditiveAsync(sceneName);
					while (!operation.isDone) {
						yield return new WaitForEndOfFrame();
					}
				}
				
				if (datas != null) {
					GameObject sceneObject = GameObject.Find(sceneName);
					if (sceneObject != null) {
						sceneObject.GetComponent<Scene>().setDictionary(datas);
					}
				}
				
				break;
			} else {
				if (mSceneTemp.ContainsKey(lastSceneName)) {
					Destroy(mSceneTemp[lastSceneName]);
					mSceneTemp.Remove(lastSceneName);
				} else {
					GameObject sceneObject = GameObject.Find(lastSceneName);
					if (sceneObject != null) {
						Destroy(sceneObject);
					}
				}
				mSceneManager.Pop();
			}
		}
		
		if (onFadeOut != null) {
			yield return StartCoroutine(onFadeOut());
		}
	}
}
