/*
 * Scene component holding an optional string-keyed data dictionary and an ordered list of open
 * layers; the back key goes to the most recently added layer, or to the scene manager when no
 * layer is open.
 */
using System.Collections.Generic;
using UnityEngine;

public class Scene : MonoBehaviour
{
	private Dictionary<string, object> mDatas;

	private List<Layer> mLayerList = new List<Layer>();

	public virtual void setDictionary(Dictionary<string, object> datas)
	{
		this.mDatas = datas;
	}

	public virtual void putData(string key, object value)
	{
		if (this.mDatas == null)
		{
			this.mDatas = new Dictionary<string, object>();
		}
		// Dictionary.Add throws if the key is already present, so each key can be put only once.
		this.mDatas.Add(key, value);
	}

	public virtual object getData(string key)
	{
		if (this.mDatas == null)
		{
			return null;
		}
		if (this.mDatas.ContainsKey(key))
		{
			return this.mDatas[key];
		}
		return null;
	}

	public virtual void addLayer(Layer layer)
	{
		this.mLayerList.Add(layer);
	}

	public virtual void removeLayer(Layer layer)
	{
		this.mLayerList.Remove(layer);
	}

	public virtual void onBackPressed()
	{
		if (this.mLayerList.Count > 0)
		{
			this.mLayerList[this.mLayerList.Count - 1].onEndLayer();
		}
		else
		{
			this.onEndScene();
		}
	}

	public int getLayerCount()
	{
		return this.mLayerList.Count;
	}

	public virtual void onEndScene()
	{
		Singleton<SceneManager>.Instance.action(SceneManager.ACTION_BACKKEY);
	}
}
