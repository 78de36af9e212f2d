/*
 * Data for one quest: its character, day range, required quest item as a one-based index, text and
 * story xml names.
 */
using UnityEngine;


public class Quest
{
	public int index;
	public int chIndex;
	public int startDay;
	public int endDay;
	public int itemIndex;
	public string title;
	public string text;
	public string startXml;
	public string storyXml;
}
