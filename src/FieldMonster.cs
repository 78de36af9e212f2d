/*
 * Runs a tappable field monster that loses HP on touch, pays gold on death and later respawns.
 * Start reads the level and any saved respawn countdown from UserInfoManager, then either hides
 * the monster behind a timer circle or spawns it at once through response. onTouch applies damage
 * and, at zero HP, plays the death animation, awards gold and sets the countdown. OnEnd hides the
 * monster once the death animation ends, and Update then runs the countdown until response
 * respawns it. mResponseTime is the shared state, saved under gameObject.name so a later instance
 * with the same name resumes the countdown.
 */
using UnityEngine;
using Spine;

public class FieldMonster : MonoBehaviour {

	private int mGiveGold;
	private int mLevel; 
	public int mCurrentHp;
	private int mMaxHp;
	public UIProgressBar mProgressHp;
	public UILabel mLabelHp;
	public UILabel mLabelLevel;
	public GameObject mSpineObject;
	public GameObject mGoldAnim;
	public UILabel mLableGold;

	private SkeletonAnimation mSkelAnim;

	public GameObject mMonsterObject;
	public UISprite mSpriteCircleBack;
	public UISprite mSpriteCircleFront;
	/// <summary>
	/// Seconds left until respawn; zero while the monster is alive.
	/// </summary>
	private float mResponseTime;

	// Use this for initialization
	void Start () {
		mLevel = SingletonTemplete<UserInfoManager>.Instance.getFieldMonsterLevel();
		// mLevel indexes every FIELD_* table in Integers, each three entries long, so it has to be
		// 0 to 2 or these lookups throw.
		mCurrentHp = mMaxHp = Integers.FIELD_MONSTER_HP[mLevel];
		mLabelLevel.text = string.Format("Lv.{0:D}", mLevel + 1);
		mSkelAnim = mSpineObject.GetComponent<SkeletonAnimation>();
		// This edits the shared material, so every renderer using that material gets queue 3001.
		mSpineObject.GetComponent<MeshRenderer>().sharedMaterial.renderQueue = 3001;

		mResponseTime = SingletonTemplete<UserInfoManager>.Instance.getFieldMonsterResponseTime(gameObject.name);
		// A positive saved time means the monster died earlier and is still waiting to respawn.
		if(mResponseTime > 0)
		{
			mSpriteCircleBack.gameObject.SetActive(true);
			mSpriteCircleFront.gameObject.SetActive(true);
			mSpriteCircleFront.fillAmount = 0;
			mMonsterObject.SetActive(false);
		}
		else	
		{
			response();
		}
	}

	void OnDestroy()
	{
		// Saves the remaining countdown so it carries over to the next instance with this name.
		SingletonTemplete<UserInfoManager>.Instance.setFieldMonsterResponseTime(gameObject.name, mResponseTime);
	}
	
	// Update is called once per frame
	void Update () {
		if(!mMonsterObject.activeSelf)
		{
			float remainTime = Integers.FIELD_MONSTER_RESPONE_TIME[mLevel] - mResponseTime;
			// The fill shows elapsed progress; with a total of 7 and 5.25 seconds left it is 1.75
			// / 7 = 0.25. It is set before the decrement, so it lags one frame.
			mSpriteCircleFront.fillAmount = remainTime / Integers.FIELD_MONSTER_RESPONE_TIME[mLevel];
			mResponseTime -= Time.deltaTime;
			// Clamps to zero, shows the monster again and hides the timer circle before
			// respawning.
			if(mResponseTime <= 0)
			{
				mResponseTime = 0;
				mMonsterObject.SetActive(true);
				mSpriteCircleBack.gameObject.SetActive(false);
				mSpriteCircleFront.gameObject.SetActive(false);
				response();
			}	
		}
	}


	void response()
	{
		mCurrentHp = mMaxHp;
		updateHp();

		// The integer Random.Range returns 1 to 99, so a chance of 5 gives a hidden monster on
		// rolls 1 to 5, and level 0 with chance 0 never gives one.
		if(Integers.FIELD_HIDDEN_MONSTER_P[mLevel] >= Random.Range(1, 100))
		{
			mGiveGold = Integers.FIELD_HIDDEN_MONSTER_GOLD[mLevel];
			mSkelAnim.skeletonDataAsset = Resources.Load("Monster/monster_ani4_SkeletonData") as SkeletonDataAsset;
			mSkelAnim.Reset();
			mSkelAnim.state.End += OnEnd;
		}
		else
		{	
			mGiveGold = Integers.FIELD_MONSTER_GOLD[mLevel];
			string stSkelAnimDataPath = string.Format("Monster/monster_ani{0:D}_SkeletonData", mLevel + 1);
			mSkelAnim.skeletonDataAsset = Resources.Load(stSkelAnimDataPath) as SkeletonDataAsset;
			mSkelAnim.Reset();
			mSkelAnim.state.End += OnEnd;	
		}

		// Clears any leftover animation and loops the idle one; the random time scale from 0.8 to
		// 1.2 makes the speed differ per spawn.
		mSkelAnim.state.ClearTrack(0);
		mSkelAnim.state.AddAnimation(0, "1_default", true, 0);
		mSkelAnim.state.TimeScale = Random.Range(0.8f, 1.2f);

		mLabelLevel.text = "Lv." + (mLevel + 1);
		// A saved time of zero records the monster as alive.
		SingletonTemplete<UserInfoManager>.Instance.setFieldMonsterResponseTime(gameObject.name, 0);
	}

	void startGoldAnim(int gold)
	{
		mGoldAnim.SetActive(true);
		mLableGold.text = string.Format("+{0:D}", gold);
		// The tweens are reset first so a later kill replays them from the start.
		mGoldAnim.GetComponent<TweenAlpha>().ResetToBeginning();
		mGoldAnim.GetComponent<TweenPosition>().ResetToBeginning();
		mGoldAnim.GetComponent<TweenAlpha>().PlayForward();
		mGoldAnim.GetComponent<TweenPosition>().PlayForward();
		mGoldAnim.GetComponent<TweenPosition>().SetOnFinished(OnGoldAnimEnd);
	}

	void OnGoldAnimEnd()
	{
		mGoldAnim.SetActive(false);
	}

	void OnEnd(Spine.AnimationState state, int trackIndex) {
		// Only the end of the death animation matters here; hiding the monster is what lets Update
		// start the countdown.
		if(state.GetCurrent(trackIndex).ToString().Equals("3_death"))
		{
			mSpriteCircleBack.gameObject.SetActive(true);
			mSpriteCircleFront.gameObject.SetActive(true);
			mSpriteCircleFront.fillAmount = 0;
			mMonsterObject.SetActive(false);
			mGoldAnim.SetActive(false);
		}
	}

	void updateHp()
	{
		mLabelHp.text = string.Format ("{0:D}/{1:D}", mCurrentHp, mMaxHp);
		// The float casts avoid integer division, which would give 0 for any HP below the maximum.
		mProgressHp.value = (float)mCurrentHp / (float)mMaxHp;
	}

	public void onTouch(int dmg)
	{
		// A dead monster ignores touches until response restores its HP.
		if(mCurrentHp <= 0) return;

		// Integer Random.Range(1, 4) picks one of three sounds, numbered 1 to 3.
		string sound = string.Format("e_attack_{0:D}", Random.Range(1, 4));
		Singleton<AudioManager>.Instance.Play(sound);

		mCurrentHp -= dmg;
		if(mCurrentHp <= 0)
		{
			mCurrentHp = 0;
			mSkelAnim.state.ClearTrack(0);
			mSkelAnim.state.AddAnimation(0, "3_death", false, 0);
			Singleton<AudioManager>.Instance.Play("e_field");

			int interectForGole = 0;
			int itemIndex = SingletonTemplete<UserInfoManager>.Instance.getFieldGoldUp();
			// A negative index means no gold-up item is owned, so the bonus stays 0.
			if(itemIndex >= 0)
			{
				ItemField itemField = (ItemField)SingletonTemplete<ItemManager>.Instance.fieldItemGoldUp[itemIndex];
				interectForGole = itemField.value;
			}

			// At level 1 with an item value of 3, the payout is 5 + 3 = 8 gold.
			int giveGlod = mGiveGold + interectForGole;
			SingletonTemplete<UserInfoManager>.Instance.addGold(giveGlod);
			Base.refresh();	
			startGoldAnim(giveGlod);

			// The countdown starts at 7 seconds, minus the speed item's value when one is owned; a
			// value of 2 gives 5 seconds.
			mResponseTime = Integers.FIELD_MONSTER_RESPONE_TIME[mLevel];
			itemIndex = SingletonTemplete<UserInfoManager>.Instance.getFieldResponseSpeed();
			if(itemIndex >= 0)
			{
				ItemField itemField = (ItemField)SingletonTemplete<ItemManager>.Instance.fieldItemResponseSpeed[itemIndex];
				mResponseTime -= itemField.value;
			}
			SingletonTemplete<UserInfoManager>.Instance.setFieldMonsterResponseTime(gameObject.name, mResponseTime);
		}
		else
		{
			mSkelAnim.state.ClearTrack(0);
			// The one-shot hit animation plays first and the looping idle is queued behind it.
			mSkelAnim.state.AddAnimation(0, "2_click", false, 0);
			mSkelAnim.state.AddAnimation(0, "1_default", true, 0);
		}

		updateHp();
	}


}
