/*
 * Fills one heroine's card in the love check list: name, label text and sprite come from per-index
 * tables, the love gauge shows love against MAX_LOVE, and the ending message depends on two
 * thresholds.
 */
using UnityEngine;

public class LoveCheckCh : MonoBehaviour
{
	public UISprite mSpriteCh;
	public UILabel mLabelName;
	public UILabel mLabelEnding;
	public UILabel mLabelEquip;
	public UIProgressBar mProgressLove;
	public UILabel mLabelLove;
	
	public void setChIndex(int chIndex)
	{
		mSpriteCh.spriteName = Strings.IMAGES_QUEST_LIST_BG[chIndex];
		mSpriteCh.MakePixelPerfect();
		
		mLabelName.text = Strings.HEROIN_NAMES[chIndex];
		mLabelEquip.text = Strings.HEROIN_LAVELS[chIndex];
		
		int love = SingletonTemplete<UserInfoManager>.Instance.getHeroinLove(chIndex);
		
		mLabelLove.text = love.ToString();
		// The float cast keeps the ratio fractional: love 30 with MAX_LOVE 100 gives 0.3 rather
		// than 0.
		mProgressLove.value = love / (float)Integers.MAX_LOVE;
		
		SingletonTemplete<UserInfoManager>.Instance.updateStat();
		
		int cha = SingletonTemplete<UserInfoManager>.Instance.getCha();
		
		// Reaching both cha and love needs gives the happy ending, cha alone gives normal, love
		// alone gives the equip message, and neither gives none.
		if(cha >= Integers.HEROIN_NEED_CHA[chIndex])
		{
			if(love >= Integers.HEROIN_NEED_LOVE[chIndex])
			{
				mProgressLove.GetComponentInChildren<UISprite>().spriteName = "p14_gauge_attack";
				mLabelEnding.text = Strings.MENT_ENDING_HAPPY;
				mLabelEnding.color = Color.green;
			}
			else
			{
				mLabelEnding.text = Strings.MENT_ENDING_NORMAL;
				mLabelEnding.color = Color.yellow;
			}
		}
		else
		{
			if(love >= Integers.HEROIN_NEED_LOVE[chIndex])
			{
				mProgressLove.GetComponentInChildren<UISprite>().spriteName = "p14_gauge_attack";
				mLabelEnding.text = Strings.MENT_ENDING_EQUIP;
				mLabelEnding.color = Color.white;
			}
			else
			{
				mLabelEnding.text = Strings.MENT_ENDING_NONE;
				mLabelEnding.color = Color.white;
			}
		}
	}
}
