/*
 * Downloads asset bundles through Unity's cache and keeps each loaded bundle in a pool keyed by
 * its path, so callers can later look up assets by name across all pooled bundles. Both request
 * coroutines wait for the cache, then load one path or a list of paths in order. They report
 * through the three delegate properties: progress while loading, failure on error or stop,
 * completion at the end. Setting isStop during a download makes the running coroutine report
 * failure after its next frame. unloadPool releases every bundle and empties the pool.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class AssetBundleManager : SingletonTemplete<AssetBundleManager>
{
	/// <summary>
	/// f is the current download's progress from 0 to 1, index is the one-based position of that
	/// download and totalSize is the number of paths requested.
	/// </summary>
	public delegate void OnDownLoadProgress(float f, int index, int totalSize);
	public delegate void OnDownLoadNotification();

	public OnDownLoadProgress downloadProgress { get; set; }
	public OnDownLoadNotification downloadComplete { get; set; }
	public OnDownLoadNotification downloadFailed { get; set; }
	public bool isStop;

	private Dictionary<string, AssetBundle> assetPool = new Dictionary<string, AssetBundle>();

	/// <summary>
	/// Checks only Unity's cache for that version of the path; it does not tell whether the bundle
	/// is already in the pool.
	/// </summary>
	public bool isCashedFile(string path, int version)
	{
		return Caching.IsVersionCached(path, version);
	}
	
	/// <summary>
	/// Returns false at the first path not cached at the version; an empty array returns true.
	/// </summary>
	public bool isCashedFileArray(string[] paths, int version)
	{	
		for (int i = 0; i < paths.Length; i++) {
			if (!Caching.IsVersionCached(paths[i], version)) return false;
		}
		
		return true;
	}
	
	public IEnumerator assetBundleRequest(string path, int version)
	{
		// LoadFromCacheOrDownload uses the cache, so the request waits frame by frame until
		// Caching.ready.
		while (!Caching.ready) {
			yield return null;
		}

		// Each new request clears isStop, so a stop set before the request starts has no effect.
		isStop = false;

		// An already pooled path completes at once, as in the array version.
		if (assetPool.ContainsKey(path)) {
			if (downloadComplete != null) {
				downloadComplete();
			}
			yield break;
		}
		
		using (WWW asset = WWW.LoadFromCacheOrDownload(path, version)) {
			float downloadPercent;
			
			while (!asset.isDone) {
				downloadPercent = asset.progress;
				// Progress is reported only once it rises above zero, always as download 1 of 1.
				if (downloadPercent > 0) {
					if (downloadProgress != null) {
						downloadProgress(downloadPercent, 1, 1);
					}
				}
				
				yield return null;

				if (isStop) {
					if (downloadFailed != null) {
						downloadFailed();
					}
					yield break;
				}
			}
			
			yield return asset;
			
			if(asset.error != null) {
				Debug.Log("error: " + asset.error.ToString());
				
				if (downloadFailed != null) {
					downloadFailed();
				}
				
				yield break;
			} else {
				// Only a download without error reaches the pool, stored under the requested path.
				assetPool.Add(path, asset.assetBundle);
			}
		}
		
		if (downloadComplete != null) {
			downloadComplete();
		}
	}
	
	public IEnumerator assetBundleRequestArray(string[] path, int version)
	{
		while (!Caching.ready) {
			yield return null;
		}

		isStop = false;
		
		// Paths are loaded one after another; pooled paths are skipped without a progress call. A
		// failure or stop ends the whole list, and bundles loaded before it stay pooled.
		for (int i = 0; i < path.Length; i++) {
			if (assetPool.ContainsKey(path[i])) {
				continue;
			}
			
			using (WWW asset = WWW.LoadFromCacheOrDownload(path[i], version)) {
				float downloadPercent;
				
				while (!asset.isDone) {
					downloadPercent = asset.progress;
					if (downloadPercent > 0) {
						if (downloadProgress != null) {
							// For example, the second of three paths at 40% reports (0.4, 2, 3).
							downloadProgress(downloadPercent, i+1, path.Length);
						}
					}
					
					yield return null;

					if (isStop) {
						if (downloadFailed != null) {
							downloadFailed();
						}
						yield break;
					}
				}
				
				yield return asset;
				
				if(asset.error != null) {
					Debug.Log("error: " + asset.error.ToString());
					
					if (downloadFailed != null) {
						downloadFailed();
					}
					
					yield break;
				} else {
					assetPool.Add(path[i], asset.assetBundle);
				}
			}
		}
		
		// Completion fires once for the whole list, also when the list is empty or every path was
		// already pooled.
		if (downloadComplete != null) {
			downloadComplete();
		}
	}
	
	/// <summary>
	/// Asks each pooled bundle in dictionary order and returns the first non-null asset, or null
	/// when no bundle has it.
	/// </summary>
	public Object getObject(string name, System.Type type)
	{
		Dictionary<string, AssetBundle>.Enumerator e = assetPool.GetEnumerator();
		while (e.MoveNext()) {
			AssetBundle ab = e.Current.Value;
			Object asset = ab.LoadAsset(name, type);
			if (asset != null) {
				return asset;
			}
		}
		
		return null;
	}
	
	public void unloadPool()
	{
		Dictionary<string, AssetBundle>.Enumerator e = assetPool.GetEnumerator();
		while (e.MoveNext()) {
			AssetBundle ab = e.Current.Value;
			// Unload(false) releases the bundle data but leaves assets already loaded from it
			// alive.
			ab.Unload(false);
		}
		
		assetPool.Clear();
	}
}
