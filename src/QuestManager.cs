/*
 * Builds Quest objects from the json/quest text resource, which is an array of arrays of records.
 * Each quest goes both into its group's list in mQuests and into the flat questsForList, so
 * calling jsonDataLoad again appends duplicates to both.
 */
using UnityEngine;
using System.Collections;

public class QuestManager : SingletonTemplete<QuestManager> {
	public ArrayList mQuests = new ArrayList();
	public ArrayList questsForList = new ArrayList();


	public void jsonDataLoad() {
		TextAsset castData = (TextAsset)Resources.Load("json/quest");
		JSONObject jsonlist = new JSONObject(castData.text);
		
		for(int i=0;i<jsonlist.list.Count;i++){
			JSONObject jsonObj = jsonlist.list[i];
			
			ArrayList townQuest = new ArrayList();
			
			for(int j=0;j<jsonObj.list.Count;j++){
				Quest quest = new Quest();
				// This is the position within its group. If the first group holds 6 quests, the
				// second group's second quest gets index 1 but sits at 7 in questsForList.
				quest.index = j;

				quest.chIndex = (int)jsonObj.list[j].GetField ("character_index").n;
				quest.startDay = (int)jsonObj.list[j].GetField ("start_day").n;
				quest.endDay = (int)jsonObj.list[j].GetField ("end_day").n;
				quest.itemIndex = (int)jsonObj.list[j].GetField ("item_index").n;
				quest.title = jsonObj.list[j].GetField ("quest_list_title").str;
				quest.text = jsonObj.list[j].GetField ("quest_list_text").str;
				quest.startXml = jsonObj.list[j].GetField ("quest_start_xml").str;
				quest.storyXml = jsonObj.list[j].GetField ("quest_story_xml").str;



				townQuest.Add(quest);
				questsForList.Add(quest);
			}
			mQuests.Add(townQuest);
		}
	}

}
