/*
 * Shows the heroine's name and charm and sets up the character panels for the town being played,
 * redrawing whenever the scene is enabled.
 */
using UnityEngine;

public class LoveCheck : Scene {
	
	public UILabel		mLabelName;
	public UIProgressBar	mProgressCha;
	
	public UILabel		mLabelCha;
	
	public LoveCheckCh[]	mChInfos;
	
	// Also when shown again after the inventory, where an upgrade may have raised the charm.
	void OnEnable () {
		updateLayout();
	}
	
	void Start () {
		GetComponentInChildren<TopBar>().setTitle(Strings.TITLE_LOVE_CHECK);
	}
	
	private void updateLayout() {
		mLabelName.text	= SingletonTemplete<UserInfoManager>.Instance.getNickname();
		
		SingletonTemplete<UserInfoManager>.Instance.updateStat();
		int cha = SingletonTemplete<UserInfoManager>.Instance.getCha();
		mLabelCha.text	= cha.ToString();
		mProgressCha.value	= cha / (float)Integers.MAX_CHA;
		
		int town	= SingletonTemplete<UserInfoManager>.Instance.getPlayTown();
		for (int i = 0; i < mChInfos.Length; i++) {
			// Each town owns three consecutive character indexes, so town 2 gives 6, 7 and 8 to
			// the first three panels.
			mChInfos[i].setChIndex(town * 3 + i);
		}
	}
	
	public void onGoldBuy() {
		Base.instance.popupGold();
	}
	
	public void onInventory() {
		// The inventory is pushed, so this scene is enabled again when the inventory is popped.
		Singleton<SceneManager>.Instance.pushScene("Inventory");
	}
	
	public void onField() {
		Singleton<SceneManager>.Instance.replaceScene("Field");
	}
}
