/*
 * Gives each plain class T one shared instance, created on first access.
 */
using UnityEngine;

public class SingletonTemplete<T> 
where T: new() {
	//! static instance of singleton
	private static T _instance;
	
	
	public static T Instance {
		get {			
			if(_instance == null) {
				_instance = new T();
			}
			
			return _instance;
		}
	}
}
