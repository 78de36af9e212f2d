/*
 * On Awake, builds the quest list in a UIGrid from QuestManager.questsForList, adding rows only
 * for quests in progress or succeeded; all other states add nothing. An in-progress row shows the
 * quest item it needs and whether that item was bought. A succeeded row hides the item icon and
 * shows the done mark and a story button set up with the quest's story file. The grid is laid out
 * once after the loop.
 */
using UnityEngine;
using GARVEVEX;


public class GridQuestItem : MonoBehaviour
{
	public GameObject mPrefebItem;
	
	void Awake()
	{
		updateItems();
	}
	
	private void updateItems()
	{
		for (int i = 0; i < QuestManager.Instance.questsForList.Count; i++) {
			switch (UserInfoManager.Instance.getQuestProcess(i)) {
				case UserInfoManager.QUEST_ING:
					GameObject item = Instantiate(mPrefebItem, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
					item.transform.parent = transform;
					item.transform.localScale = new Vector3(1f, 1f, 1.0f);
				
					QuestItemLayout questItemLayout = item.GetComponent<QuestItemLayout>();
					Quest quest = QuestManager.Instance.questsForList[i] as Quest;
					// quest.itemIndex is one-based, so itemIndex 3 reads questInfos entry 2.
					QuestItem questItem = ItemManager.Instance.questInfos[quest.itemIndex-1] as QuestItem;
					questItemLayout.mLabelTitle.text = quest.title;
					questItemLayout.mLabelQuest.text = quest.text;
					// chIndex indexes the background name table directly, and MakePixelPerfect
					// resizes the sprite to the newly chosen image.
					questItemLayout.mSpriteCh.spriteName = Strings.IMAGES_QUEST_LIST_BG[quest.chIndex];
					questItemLayout.mSpriteCh.MakePixelPerfect();
					questItemLayout.mSpriteIcon.spriteName = questItem.icon;

					int questItemBuy = UserInfoManager.Instance.getQuestItemBuy(quest.itemIndex-1);
					// Shows the bought count over one, e.g. "0/1" or "1/1"; a count of 2 would
					// read "2/1".
					questItemLayout.mLabelCount.text = string.Format("{0:D}/1", questItemBuy);
					if (questItemBuy > 0) {
						questItemLayout.mSpriteCheck.gameObject.SetActive(true);
					}

				
					break;
				case UserInfoManager.QUEST_SUCCESS:
					GameObject item1 = Instantiate(mPrefebItem, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
					item1.transform.parent = transform;
					item1.transform.localScale = new Vector3(1f, 1f, 1.0f);
					
					QuestItemLayout questItemLayout1 = item1.GetComponent<QuestItemLayout>();
					// mIndex is set only on succeeded rows, where QuestItemLayout uses it to
					// choose which bundles to download for the story.
					questItemLayout1.mIndex = i;
					Quest quest1 = QuestManager.Instance.questsForList[i] as Quest;
					questItemLayout1.mLabelTitle.text = quest1.title;
					questItemLayout1.mLabelQuest.text = quest1.text;
					questItemLayout1.mSpriteCh.spriteName = Strings.IMAGES_QUEST_LIST_BG[quest1.chIndex];
					questItemLayout1.mSpriteCh.MakePixelPerfect();
					questItemLayout1.mSpriteIconBg.gameObject.SetActive(false);
					questItemLayout1.mSpriteQuestOK.gameObject.SetActive(true);
					questItemLayout1.mBtnStory.gameObject.SetActive(true);
					questItemLayout1.storyFileName = quest1.storyXml;
					break;
				default:
					break;
			}
		}
		GetComponent<UIGrid>().Reposition();
	}
}
