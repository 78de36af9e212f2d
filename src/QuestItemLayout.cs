/*
 * One row of the quest list. Its story button downloads the asset bundles for the quest's group,
 * and once they are all pooled it opens the Talk scene with this row's story file.
 */
using UnityEngine;
using GARVEVEX;


public class QuestItemLayout : MonoBehaviour
{
	public int mIndex;
	public UILabel mLabelTitle;
	public UILabel mLabelQuest;
	public UILabel mLabelCount;
	public UISprite mSpriteCh;
	public UISprite mSpriteIcon;
	public UISprite mSpriteIconBg;
	public UISprite mSpriteCheck;
	public UISprite mSpriteQuestOK;
	public UIButton mBtnStory;

	public string storyFileName;

	public void onShowStory()
	{
		// Replacing the shared manager's delegates stops any earlier listener from getting
		// callbacks, and progress and failure are not reported here.
		AssetBundleManager.Instance.downloadProgress = null;
		AssetBundleManager.Instance.downloadComplete = onDownLoadComplete;
		AssetBundleManager.Instance.downloadFailed = null;
		// Integer division groups quests by six, so mIndex 7 selects list 1.
		string[] downloadList = Strings.DOWNLOAD_LIST(mIndex/6);
		string[] resourceUrl = new string[downloadList.Length];
		
		for (int i = 0; i < downloadList.Length; i++) {
			// Each bundle name is prefixed with a fixed base address.
			resourceUrl[i] = string.Format("{0}{1}","http://cdn.example/Dungeon/Android/",downloadList[i]);
		}
		
		// Every bundle uses the same cache version; bundles already in the pool are skipped.
		StartCoroutine(AssetBundleManager.Instance.assetBundleRequestArray(resourceUrl, Integers.ASSETBUNDLE_VERSION));
	}

	private void onDownLoadComplete()
	{
		TalkObject talkObject = new TalkObject();
		// TYPE_FILE plays a story file from the xml folder.
		talkObject.talkType = Talk.TYPE_FILE;
		talkObject.filePath = "xml/" + storyFileName;

		// The talk object is stored in SceneData under KEY_OBJECT before the push, so the Talk
		// scene can read it.
		SceneData.Instance.addValue(Strings.KEY_OBJECT, talkObject);
		SceneManager.Instance.pushScene("Talk");
	}
	
}
