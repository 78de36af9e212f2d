/*
 * End-of-quest text box that shows success when the quest's required item has been bought and
 * failure otherwise. Its shop button pushes the Shop scene on top.
 */
using UnityEngine;
using GARVEVEX;


public class QuestEndTextBoxLayout : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelText;
	public UISprite spriteIcon;
	public UIButton btnShop;
	public UIButton btnCancel;
	public GameObject mQuestFail;
	public GameObject mQuestSuccess;
	
	public int questIndex;
	
	public void onShop()
	{
		SceneManager.Instance.pushSceneForAdd("Shop");
	}
	

	
	/// <summary>
	/// questIndex must be set before the object is enabled, because the result is chosen here each
	/// time it becomes active.
	/// </summary>
	private void OnEnable()
	{
		Quest quest = QuestManager.Instance.questsForList[questIndex] as Quest;
		
		if (UserInfoManager.Instance.getQuestItemBuy(quest.itemIndex-1) > 0) {
			mQuestFail.SetActive(false);
			mQuestSuccess.SetActive(true);
		} else {
			mQuestFail.SetActive(true);
			mQuestSuccess.SetActive(false);
		}
	}
}
