// Plain stand-in for the asset servers (assets.example, cdn.example): any request answers an empty
// text; the bundles themselves are made by WWW.
using System.Collections.Generic;

internal static class AssetServer
{
	internal static string Answer(string path, Dictionary<string, string> form) { return string.Empty; }
}
