/*
 * Singleton that sends GET or POST requests and reports each finished request, with the caller's
 * id, to every OnHttpRequest subscriber. WaitForRequest waits for completion in a coroutine,
 * raises the event only if someone is listening, and then disposes the WWW, so listeners must read
 * it during the call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class WWWManager : Singleton<WWWManager>
{
	public delegate void HttpRequestDelegate (int id, WWW www);

	public event HttpRequestDelegate OnHttpRequest;
	
	public void get(int id,  string url) {
		WWW www = new WWW(url);
		StartCoroutine(WaitForRequest(id, www));
	}
		
	public void post(int id, string url, IDictionary<string, string> data) {

		WWWForm form = new WWWForm ();
		foreach (KeyValuePair<string, string> post_arg in data) {
			form.AddField (post_arg.Key, post_arg.Value);
		}
			
		WWW www = new WWW(url, form);			
		StartCoroutine(WaitForRequest(id, www));		
	}
	
	IEnumerator WaitForRequest(int id, WWW www)  {   
        yield return www;
		bool hasCompleteListener = (OnHttpRequest != null);
		if(hasCompleteListener == true) {
			OnHttpRequest(id, www);
		}
		
		www.Dispose();
	}
}
