/*
 * Registers a layer with a scene while it is active and removes it when disabled: static layers go
 * to SceneManager's top scene, others to the nearest parent Scene.
 */
using UnityEngine;

public class Layer : MonoBehaviour {

	public	bool			isStatic;
	public	bool			defaultDestroy;

	public virtual void OnEnable () {
		if (isStatic) {
			Singleton<SceneManager>.Instance.lastScene().addLayer(this);
		} else {
			GetComponentInParent<Scene>().addLayer(this);
		}
	}
	
	public virtual void OnDisable () {
		if (isStatic) {
			Singleton<SceneManager>.Instance.lastScene().removeLayer(this);
		} else {
			GetComponentInParent<Scene>().removeLayer(this);
		}
	}

	public virtual void onEndLayer() {
		if (defaultDestroy) {
			Destroy(gameObject);
		} else {
			gameObject.SetActive(false);
		}
	}	
}
