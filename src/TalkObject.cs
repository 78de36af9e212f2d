using UnityEngine;


/// <summary>
/// Tells the Talk scene what to play; talkType Talk.TYPE_FILE plays filePath as a story.
/// </summary>
public class TalkObject
{
	public int talkType;
	public int heroinIndex;
	public int questIndex;
	public string filePath;
}
