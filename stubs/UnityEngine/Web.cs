// Stand-in for the Unity engine (UnityEngine.dll): WWW, WWWForm, AssetBundle and Caching. There is
// no network: each request is answered after a few frames, with progress first, by the stand-in
// of the server its URL names (stubs/Servers); an unknown host gives an error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> mFields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value) { mFields[fieldName] = value; }
	}

	public class WWW : IDisposable
	{
		const int FRAMES = 3;

		internal static readonly List<WWW> sPending = new List<WWW>();

		readonly string mUrl;
		readonly Dictionary<string, string> mForm;
		int mFrames;
		int mVersion = -1;

		public bool isDone { get; private set; }
		public float progress { get; private set; }
		public string text { get; private set; }
		public string error { get; private set; }
		public AssetBundle assetBundle { get; private set; }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			mUrl = url;
			mForm = form == null ? new Dictionary<string, string>() : form.mFields;
			sPending.Add(this);
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			WWW www = new WWW(url);
			www.mVersion = version;
			return www;
		}

		internal static void Tick()
		{
			foreach (WWW www in sPending.ToArray()) {
				www.mFrames++;
				www.progress = Math.Min(1f, (float)www.mFrames / FRAMES);
				if (www.mFrames >= FRAMES) {
					sPending.Remove(www);
					www.Answer();
				}
			}
		}

		void Answer()
		{
			Uri uri = new Uri(mUrl);
			Func<string, Dictionary<string, string>, string> server;
			if (!Servers.sHosts.TryGetValue(uri.Host, out server)) {
				error = "Couldn't resolve host '" + uri.Host + "'";
			} else if (mVersion >= 0) {
				assetBundle = new AssetBundle();
				assetBundle.name = uri.AbsolutePath;
				Caching.sCached.Add(mUrl + "#" + mVersion);
			} else {
				text = server(uri.AbsolutePath.TrimStart('/'), mForm);
			}
			isDone = true;
		}

		public void Dispose() { }
	}

	/// <summary>Holds a blank placeholder of whatever type is asked; a GameObject carries a blank UIAtlas.</summary>
	public class AssetBundle : Object
	{
		public Object LoadAsset(string name, Type type)
		{
			Object asset = Resources.Blank(type, name);
			if (asset is GameObject) {
				((GameObject)asset).AddComponent<UIAtlas>();
			}
			return asset;
		}

		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class Caching
	{
		internal static readonly HashSet<string> sCached = new HashSet<string>();

		public static bool ready { get { return true; } }

		public static bool IsVersionCached(string url, int version) { return sCached.Contains(url + "#" + version); }
	}

	/// <summary>The servers' stand-ins by host name: each answers a path and form with a text.</summary>
	internal static class Servers
	{
		internal static readonly Dictionary<string, Func<string, Dictionary<string, string>, string>> sHosts = new Dictionary<string, Func<string, Dictionary<string, string>, string>>();

		static Servers()
		{
			sHosts["billing.example"] = BillingServer.Answer;
			sHosts["coupon.example"] = CouponServer.Answer;
			sHosts["assets.example"] = AssetServer.Answer;
			sHosts["cdn.example"] = AssetServer.Answer;
		}
	}
}
