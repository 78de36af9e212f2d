/*
 * Key/value store in a singleton, used to pass objects between scenes.
 */
using UnityEngine;
using System.Collections.Generic;


public class SceneData : SingletonTemplete<SceneData>
{
	private Dictionary<string, object> mKeyValuePair = new Dictionary<string, object>();

	public void addValue(string key, object value)
	{
		// Adding an existing key replaces its value.
		if (mKeyValuePair.ContainsKey(key)) {
			mKeyValuePair.Remove(key);
		}

		mKeyValuePair.Add(key, value);
	}

	/// <summary>
	/// A missing key logs the exception message and returns null, just as a stored null would.
	/// </summary>
	public object getValue(string key)
	{
		object result;
		
		try {
			result = mKeyValuePair[key];
		} catch (KeyNotFoundException e) {
			Debug.Log(e.Message);
			result = null;
		}
		
		return result;
	}

	public void clear()
	{
		mKeyValuePair.Clear();
	}
}
