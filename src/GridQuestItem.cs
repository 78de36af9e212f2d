using UnityEngine;
using GARVEVEX;


/// <summary>
/// Builds the quest list once on Awake from each quest's saved process state.
/// </summary>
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
			// State 1 shows an open quest with its required item; state 2 shows a finished quest
			// with a story button; other states add no row.
			switch (UserInfoManager.Instance.getQuestProcess(i)) {
				case UserInfoManager.QUEST_ING:
					GameObject item = Instantiate(mPrefebItem, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
					item.transform.parent = transform;
					item.transform.localScale = new Vector3(1f, 1f, 1.0f);
				
					QuestItemLayout substituteQuestItemLayout = item.GetComponent<QuestItemLayout>();
					Quest substituteQuest = QuestManager.Instance.questsForList[i] as Quest;
					// itemIndex is 1-based, so itemIndex 3 reads questInfos[2]; zero would throw.
					QuestItem substituteQuestItem = ItemManager.Instance.questInfos[substituteQuest.itemIndex-1] as QuestItem;
					substituteQuestItemLayout.mLabelTitle.text = substituteQuest.title;
					substituteQuestItemLayout.mLabelQuest.text = substituteQuest.text;
					substituteQuestItemLayout.mSpriteCh.spriteName = Strings.IMAGES_QUEST_LIST_BG[substituteQuest.chIndex];
					substituteQuestItemLayout.mSpriteCh.MakePixelPerfect();
					substituteQuestItemLayout.mSpriteIcon.spriteName = substituteQuestItem.icon;

					int substituteQuestItemBuy = UserInfoManager.Instance.getQuestItemBuy(substituteQuest.itemIndex-1);
					// Shows e.g. "1/1" once bought, "0/1" before.
					substituteQuestItemLayout.mLabelCount.text = string.Format("{0:D}/1", substituteQuestItemBuy);
					if (substituteQuestItemBuy > 0) {
						substituteQuestItemLayout.mSpriteCheck.gameObject.SetActive(true);
					}

				
					break;
				case UserInfoManager.QUEST_SUCCESS:
					GameObject item1 = Instantiate(mPrefebItem, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
					item1.transform.parent = transform;
					item1.transform.localScale = new Vector3(1f, 1f, 1.0f);
					
					QuestItemLayout substituteQuestItemLayout1 = item1.GetComponent<QuestItemLayout>();
					// Only finished quests get mIndex set; QuestItemLayout uses it to pick the
					// download list.
					substituteQuestItemLayout1.mIndex = i;
					Quest substituteQuest1 = QuestManager.Instance.questsForList[i] as Quest;
					substituteQuestItemLayout1.mLabelTitle.text = substituteQuest1.title;
					substituteQuestItemLayout1.mLabelQuest.text = substituteQuest1.text;
					substituteQuestItemLayout1.mSpriteCh.spriteName = Strings.IMAGES_QUEST_LIST_BG[substituteQuest1.chIndex];
					substituteQuestItemLayout1.mSpriteCh.MakePixelPerfect();
					// The item icon backing is hidden because a finished quest no longer needs its
					// item.
					substituteQuestItemLayout1.mSpriteIconBg.gameObject.SetActive(false);
					substituteQuestItemLayout1.mSpriteQuestOK.gameObject.SetActive(true);
					substituteQuestItemLayout1.mBtnStory.gameObject.SetActive(true);
					substituteQuestItemLayout1.storyFileName = substituteQuest1.storyXml;
					break;
				default:
					break;
			}
		}
		GetComponent<UIGrid>().Reposition();
	}
}
