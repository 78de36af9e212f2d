/*
 * Runs a dungeon boss fight. Start takes the play town as the level, sets hit points from a
 * per-level table, and loads that level's Spine monster and fire effect before resetting through
 * response. onTouch subtracts damage, plays sounds and hit or death animations, and turns on the
 * effect at a tenth of full hit points. When an animation named 3_death ends, OnEnd sends bossDead
 * to the parent Dungeon.
 */
using UnityEngine;

public class BossMonster : MonoBehaviour
{
	private int mLevel;

	public int mCurrentHp;
	public int mMaxHp;

	public UIProgressBar mProgressHp;
	public UILabel mLabelHp;

	public GameObject mSpineEffect;
	public GameObject mSpineMonster;

	private SkeletonAnimation mSkelMonsterAnim;
	private SkeletonAnimation mSkelEffectAnim;

	void Start ()
	{
		mLevel = SingletonTemplete<UserInfoManager>.Instance.getPlayTown ();
		// The level indexes BOSS_HP directly; plus one, it names the assets, e.g. level 1 loads
		// boss2_SkeletonData and 2_fire.
		mCurrentHp = mMaxHp = Integers.BOSS_HP [mLevel];
		mLabelHp.text = string.Format ("Lv.{0:D}", (mLevel + 1));

		string monsterAnimName = string.Format ("Monster/boss{0:D}_SkeletonData", mLevel + 1);
		mSkelMonsterAnim = mSpineMonster.GetComponent<SkeletonAnimation> ();
		mSkelMonsterAnim.skeletonDataAsset = Resources.Load (monsterAnimName) as SkeletonDataAsset;
		// Reset rebuilds the skeleton from the newly assigned data, so it must come after the
		// assignment and before the state is used.
		mSkelMonsterAnim.Reset ();
		mSpineMonster.GetComponent<MeshRenderer> ().sharedMaterial.renderQueue = 3001;

		mSkelEffectAnim = mSpineEffect.GetComponent<SkeletonAnimation> ();
		string effectAnimName = string.Format ("{0:D}_fire", (mLevel + 1));
		mSpineEffect.GetComponent<MeshRenderer> ().sharedMaterial.renderQueue = 3001;
		mSkelEffectAnim.state.AddAnimation (0, effectAnimName, true, 0f);
		mSkelEffectAnim.state.TimeScale = 2f;
		mSpineEffect.SetActive (false);

		mSkelMonsterAnim.state.End += OnEnd;

		response ();
	}

	void response ()
	{
		mCurrentHp = mMaxHp;
		updateHp ();

		mSkelMonsterAnim.state.ClearTrack (0);
		mSkelMonsterAnim.state.AddAnimation (0, "1_loding", true, 0f);
	}

	void OnEnd (Spine.AnimationState state, int trackIndex)
	{
		if (state.GetCurrent (trackIndex).ToString ().Equals ("3_death")) {
			GetComponentInParent<Dungeon> ().SendMessage ("bossDead");
		}
	}

	void updateHp ()
	{
		mLabelHp.text = string.Format ("{0:D}/{1:D}", mCurrentHp, mMaxHp);
		// Float division gives the bar a 0 to 1 fill, e.g. 250 of 1000 is 0.25.
		mProgressHp.value = (float)mCurrentHp / (float)mMaxHp;
	}

	public void onTouch (int dmg, bool sound = true)
	{
		//생명력 다 썼으면 
		if (mCurrentHp <= 0)
			return;

		// Integer Random.Range excludes its upper bound, so clips 1 to 3 are picked.
		if (sound) {
			string clipName = string.Format ("e_attack_{0:D}", Random.Range (1, 4));
			AudioManager.Instance.Play (clipName);

		}

		//몬스터 음성
		if (Random.Range (1, 11) <= 2) {
			// Values run 1 to 10, so this voice plays on about two hits in ten.
			AudioManager.Instance.Play ("e_monster");
		}

		mCurrentHp -= dmg;

		if (mCurrentHp <= 0) {
			//죽음
			AudioManager.Instance.Play ("e_monster_die");
			mCurrentHp = 0;
			mSkelMonsterAnim.state.ClearTrack (0);
			mSkelMonsterAnim.state.AddAnimation (0, "3_death", false, 0f);
			mSkelMonsterAnim.state.TimeScale = 1f;
			mSpineEffect.SetActive (false);
		} else { 
			//몬스터 이펙트
			if (!mSpineEffect.activeSelf && mCurrentHp <= (mMaxHp / 10)) {
				// Checking activeSelf keeps this to once per fight. With 1000 max hit points, the
				// first hit leaving 100 or less triggers it. Integer division floors, so with 95
				// max the limit is 9.
				mSkelMonsterAnim.state.TimeScale = 2f;
				mSpineEffect.SetActive (true);
				AudioManager.Instance.Play ("e_monster_2");
				AudioManager.Instance.PlayMusic ("b_dungeon_2");
			}

			mSkelMonsterAnim.state.ClearTrack (0);
			mSkelMonsterAnim.state.AddAnimation (0, "2_hit", false, 0f);
			mSkelMonsterAnim.state.AddAnimation (0, "1_loding", true, 0f);
		}
		updateHp ();
	}

}
