// Stand-in for JSONObject (a JSON reader for Unity): a tree of nodes; parsing is handed on to
// System.Text.Json.
using System.Collections.Generic;
using System.Globalization;
using System.Text.Json;

public class JSONObject
{
	public List<JSONObject> list = new List<JSONObject>();
	readonly List<string> mKeys = new List<string>();

	/// <summary>The text of a string value; null for any other.</summary>
	public string str;
	public float n;

	public JSONObject(string str) : this(JsonDocument.Parse(str).RootElement) { }

	public JSONObject(string str, int maxDepth, bool storeExcessLevels, bool strict) : this(str) { }

	JSONObject(JsonElement e)
	{
		switch (e.ValueKind) {
		case JsonValueKind.Object:
			foreach (JsonProperty p in e.EnumerateObject()) {
				mKeys.Add(p.Name);
				list.Add(new JSONObject(p.Value));
			}
			break;
		case JsonValueKind.Array:
			foreach (JsonElement item in e.EnumerateArray()) {
				list.Add(new JSONObject(item));
			}
			break;
		case JsonValueKind.String:
			this.str = e.GetString();
			break;
		case JsonValueKind.Number:
			n = float.Parse(e.GetRawText(), CultureInfo.InvariantCulture);
			break;
		}
	}

	public int Count { get { return list.Count; } }
	public JSONObject this[int index] { get { return list[index]; } }
	public JSONObject this[string index] { get { return GetField(index); } }

	public JSONObject GetField(string name)
	{
		int i = mKeys.IndexOf(name);
		return i < 0 ? null : list[i];
	}
}
