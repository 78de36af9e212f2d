/*
 * Runs the boss fight for the town chosen for play. A tap on the boss deals the player's attack
 * and spawns a sword effect, and a bomb deals timed blasts worth a fixed share of the boss's
 * maximum health. Update and onUseBoom share mIsBoomAnimation, so nothing else can hit while a
 * bomb sequence runs. With no bombs left, the player is offered a paid pack through buyBoom.
 * bossDead records the clear, pays gold only on a town's first clear, and hands control to onEnd,
 * which replaces this scene with the ending talk.
 */
using UnityEngine;
using System.Collections;
public class Dungeon : Scene {
	public	Camera			mCamera;
	public	BossMonster		mBossMonster;
	public	ParticleSystem[] 	mParticles;
	/// <summary>
	/// True from the start to the end of playExplosionParticles; while it is set, taps and further
	/// bombs are ignored.
	/// </summary>
	private	bool			mIsBoomAnimation	= false;
	/// <summary>
	/// Read once in Start and not read again in this scene.
	/// </summary>
	private int				mAtk;
	private	int				mTownIndex;


	public GameObject mUIObject;
	public GameObject  mPrefebSwordEffect;


	public UILabel			mLabelAtk;
	public	UILabel			mLabelBoomCount;

	private void Start () {
		TopBar topBar = GetComponentInChildren<TopBar>();
		// The top bar's back button goes through the same exit confirmation as onEndScene.
		topBar.delegateBack = new TopBar.back(exitConfirm);

		// Indexes Strings.TITLE_TOWN here and Integers.GOLD_BOSS in bossDead, so it must be in
		// range for both.
		mTownIndex 				= SingletonTemplete<UserInfoManager>.Instance.getPlayTown();
		GetComponentInChildren<TopBar>().setTitle(Strings.TITLE_TOWN[mTownIndex] + Strings.TITLE_DUNGEON);

		mAtk					= SingletonTemplete<UserInfoManager>.Instance.getAtk();
		mLabelAtk.text			= mAtk.ToString();

		mLabelBoomCount.text	= SingletonTemplete<UserInfoManager>.Instance.getBoomCount().ToString();
	}

	/// <summary>
	/// Before the boss is cleared, leaving waits for the player to confirm, and OK runs the base
	/// scene exit. Once the boss is cleared this override does nothing, and the scene ends through
	/// the onEnd callback set in bossDead.
	/// </summary>
	public override void onEndScene() {
		if (SingletonTemplete<UserInfoManager>.Instance.getClearBoss() == false) {
			Base.instance.popupBoxOkCancel(Strings.MENT_DUNGEON_EXIT, new PopupBox.onPopupBoxOK(base.onEndScene));
		}
	}

	private void exitConfirm() {
		if (SingletonTemplete<UserInfoManager>.Instance.getClearBoss() == false) {
			Base.instance.popupBoxOkCancel(Strings.MENT_DUNGEON_EXIT, new PopupBox.onPopupBoxOK(base.onEndScene));
		}
	}

	private void Update() {
		if(Input.GetMouseButtonDown(0))
		{
			
			// Taps during a bomb sequence are dropped.
			if (mIsBoomAnimation)
				return;
			
			Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
			// A 2D raycast through the tap point; when it hits no collider, hit.collider is null.
			RaycastHit2D hit = Physics2D.GetRayIntersection(ray,Mathf.Infinity);
			
			if(hit.collider != null)
			{
				// The search goes upward from the hit collider, so a collider on a child of the
				// boss still finds it.
				BossMonster bossMonster = hit.collider.gameObject.GetComponentInParent<BossMonster>();
				
				if (bossMonster != null)
				{

					
					// The true flag marks a tap, and bomb blasts pass false. The boss's health is
					// not checked before this call.
					bossMonster.onTouch(mAtk, true);
					
					// The effect is parented under the UI object at the boss's local x and y with
					// z 0, and drawn 2.5 times larger than in the field.
					GameObject obj = Instantiate(mPrefebSwordEffect) as GameObject;
					obj.transform.parent 		= mUIObject.transform;
					obj.transform.localPosition	= new Vector3(bossMonster.transform.localPosition.x, bossMonster.transform.localPosition.y);
					obj.transform.localScale		= new Vector3(2.5f,2.5f,1);
					obj.GetComponent<SwordEffect>().startAnimation();
				}
			}
		}
	}

	/// <summary>
	/// replaceScene removes the dungeon instead of stacking the talk on top of it. The TalkObject
	/// reaches the talk scene through SceneData under KEY_OBJECT.
	/// </summary>
	private void onEnd() {

		TalkObject talkObject	= new TalkObject();
		talkObject.talkType 	= Talk.TYPE_ENDING;
		
		SingletonTemplete<SceneData>.Instance.addValue(Strings.KEY_OBJECT, talkObject);
		
		Singleton<SceneManager>.Instance.replaceScene("Talk");
	}

	private	void bossDead() {
		// The clear flag is set first, which makes onEndScene and exitConfirm stop offering the
		// exit popup.
		SingletonTemplete<UserInfoManager>.Instance.setClearBoss(true);

		// The town's clear flag is read before it is set at the end, so the gold reward and its
		// message apply only to the first clear. Later clears show the second message and pay
		// nothing. Both popups use onEnd as their callback.
		if (SingletonTemplete<UserInfoManager>.Instance.getTownClear(mTownIndex) == false) {
			string message = string.Format(Strings.MENT_CLEAR_DUNGEON, Integers.GOLD_BOSS[mTownIndex]);

			Base.instance.popupBoxOk(message, new PopupBox.onPopupBoxCancel(this.onEnd));

			SingletonTemplete<UserInfoManager>.Instance.addGold(Integers.GOLD_BOSS[mTownIndex]);
			Base.refresh();
		} else {
			Base.instance.popupBoxOk(Strings.MENT_CLEAR_DUNGEON2, new PopupBox.onPopupBoxCancel(this.onEnd));
		}

		SingletonTemplete<UserInfoManager>.Instance.setTownClear(mTownIndex, true);
	}

	/// <summary>
	/// Plays five blasts from particle systems 0, 1, 2, 0, 1, so mParticles needs at least three
	/// entries. Each blast deals mMaxHp/25 by integer division, half a second apart. With mMaxHp
	/// 1000 that is 40 per blast and 200 in all over about 2.5 seconds; with a maximum below 25,
	/// each blast deals 0. Clear before Play restarts a system that is still emitting from an
	/// earlier blast.
	/// </summary>
	IEnumerator playExplosionParticles() {
		mIsBoomAnimation = true;
		
		float delay			= 0.5f;
		int[] animationArray 	= {0,1,2,0,1};
		
		for (int i = 0; i < animationArray.Length; i++) {
			int particleIndex = animationArray[i];
			
			mParticles[particleIndex].Clear();
			mParticles[particleIndex].Play();
			
			
			mBossMonster.onTouch(mBossMonster.mMaxHp/25, false);
			Singleton<AudioManager>.Instance.Play("e_bomb");
			yield return new WaitForSeconds(delay);
		}

		mIsBoomAnimation = false;
	}

	public void onUseBoom() {
		if (mIsBoomAnimation) {
			return;
		}

		// A dead boss cannot use up a bomb.
		if (mBossMonster.mCurrentHp <= 0)
			return;

		int count	= SingletonTemplete<UserInfoManager>.Instance.getBoomCount();
		
		// At zero bombs, no bomb is used and the purchase offer is shown instead.
		if (count <= 0) {

			// Offers the pack that buyBoom sells.
			string message = string.Format(Strings.MENT_BOOM_BUY, Integers.BOOM_COUNT, Integers.GOLD_BOOM);
			Base.instance.popupBoxOkCancel(message, new PopupBox.onPopupBoxOK(this.buyBoom));

		} else {
			// StartCoroutine runs up to the first yield at once, so the first blast lands before
			// the count drops. The new count is saved and shown right away, not after the sequence
			// ends.
			StartCoroutine(playExplosionParticles());

			count--;
			mLabelBoomCount.text = count.ToString();
			SingletonTemplete<UserInfoManager>.Instance.setBoomCount(count);
		}
	}

	private void buyBoom() {
		int gold = SingletonTemplete<UserInfoManager>.Instance.getGold();
		
		// Gold equal to the price is enough.
		if (gold >= Integers.GOLD_BOOM) {

			// A retention event named Boom is sent before the purchase is applied.
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.retention("Boom");

			// The count is set to BOOM_COUNT, not increased; this is only reached from the offer shown at
			// zero bombs.
			SingletonTemplete<UserInfoManager>.Instance.setBoomCount(Integers.BOOM_COUNT);
			SingletonTemplete<UserInfoManager>.Instance.minusGold(Integers.GOLD_BOOM);
			
			Base.refresh();
			
			// The label is set straight to the pack size, which matches the count just stored.
			mLabelBoomCount.text = Integers.BOOM_COUNT.ToString();
		} else {
			// With too little gold nothing is bought, and OK on the low-gold popup opens the offer
			// wall.
			Base.instance.popupBoxOkCancel(Strings.MENT_LOW_GOLD, () => {
				Base.instance.showOfferWall1();
			});
		}
	}

}
