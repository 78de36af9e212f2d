/*
 * Gives a MonoBehaviour type one shared instance, which is found or created on first access to
 * Instance.
 */
using UnityEngine;

public abstract class Singleton<T> : MonoBehaviour  where T : MonoBehaviour {

	private static T _instance;

	public static T Instance {
		get {
			if( _instance == null ) {
				// Lookup order: an existing T, then a GameObject named after T's full type name,
				// else a new object with that name; T is added as a component to the object found
				// or created.
				_instance = (T)FindObjectOfType(typeof( T ));
                if( _instance == null ) {
                    // create a new gameObject w/ the component
                    string instanceName = typeof(T).ToString();
                    GameObject instanceGO = GameObject.Find(instanceName);
                    if (instanceGO == null)
                    {
                        instanceGO = new GameObject();
                        instanceGO.name = instanceName;
                    }
                    _instance = instanceGO.AddComponent<T>();
                }
            }
            return _instance;
        }
    }
    /// <summary>
    /// 앱 종료 시 singleton 참조를 해제합니다.
    /// </summary>
    public virtual void OnApplicationQuit() {
        _instance = null;
    }

    /// <summary>
    /// singleton 객체를 parent GameObject 의 child로 설정합니다.
    /// </summary>
    protected void SetParent(string parentGOName) {
        // A null name leaves the parent unchanged; a missing parent object is created under that
        // name.
        if (parentGOName != null) {
            GameObject parentGO = GameObject.Find(parentGOName);
            if (parentGO == null) {
                parentGO = new GameObject();
                parentGO.name = parentGOName;
            }
            base.transform.parent = parentGO.transform;
        }
    }
}
