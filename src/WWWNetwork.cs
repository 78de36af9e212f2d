/// <summary>
/// Result code and message of the last billing server reply.
/// </summary>
public static class WWWNetwork
{
	public static int MsgCode { get; set; }
	public static string Msg { get; set; }

	public static string GetJsonField(JSONObject json, string field)
	{
		JSONObject value = json.GetField(field);
		if (value == null) {
			return null;
		}
		return value.str != null ? value.str : ((long)value.n).ToString();
	}
}
