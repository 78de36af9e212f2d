/*
 * Sets the quest list's title when the scene starts.
 */
using UnityEngine;

public class QuestList : Scene {
	void Start () {
		GetComponentInChildren<TopBar>().setTitle(Strings.TITLE_QUEST_LIST);
	}
}
