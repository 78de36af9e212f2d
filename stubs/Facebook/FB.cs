// Plain stand-in for the social SDK (FB): init, login and feed succeed at once for a stand-in user;
// a feed prints and answers a post id.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class FB
{
	static int sPosts;

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn { get; private set; }

	public static void Init(Action onInitComplete)
	{
		World.Print("[fb] Init()");
		IsInitialized = true;
		onInitComplete?.Invoke();
	}

	public static void Login(string scope, Action<FBResult> callback)
	{
		World.Print("[fb] Login(" + scope + "): standin_user");
		IsLoggedIn = true;
		callback?.Invoke(new FBResult("{\"user_id\":\"standin_user\"}"));
	}

	public static void Feed(string toId, string link, string linkName, string linkCaption, string linkDescription, string picture, string mediaSource, string actionName, string actionLink, string reference, Dictionary<string, string[]> properties, Action<FBResult> callback)
	{
		sPosts++;
		World.Print("[fb] Feed(" + linkName + ", " + link + "): standin_post_" + sPosts);
		callback?.Invoke(new FBResult("{\"id\":\"standin_post_" + sPosts + "\"}"));
	}
}

public class FBResult
{
	internal FBResult(string text) { Text = text; }

	public string Error { get; private set; }
	public string Text { get; private set; }
	public UnityEngine.Object Texture { get; private set; }
}
