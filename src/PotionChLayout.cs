/*
 * The entry shows either the buy button or the bought sprite, based on the user's saved purchase.
 * Buying takes the gold, records the purchase, refreshes Base and asks the parent PotionBuy to use
 * this character's potion.
 */
using UnityEngine;
using GARVEVEX;


/// <summary>
/// One character's potion entry at the fixed price GOLD_POTION.
/// </summary>
public class PotionChLayout : MonoBehaviour
{
	public UISprite mSpriteCh;
	public UILabel mLabelGold;
	public GameObject mBtnObject;
	public GameObject mSpriteObject;

	private int mChIndex;

	public void setChIndex(int index)
	{
		mChIndex = index;
		// The sprite name uses the one-based index, so index 0 gives "btn_p8_c1".
		mSpriteCh.spriteName = string.Format("btn_p8_c{0}", index+1);
		mLabelGold.text = Integers.GOLD_POTION.ToString();

		bool isBuy = UserInfoManager.Instance.isBuyPotion(index);
		if (isBuy) {
			mBtnObject.SetActive(false);
			mSpriteObject.SetActive(true);
		} else {
			mBtnObject.SetActive(true);
			mSpriteObject.SetActive(false);
		}
	}

	public void onBuy()
	{
		int gold = UserInfoManager.Instance.getGold();
		// Gold equal to the price is enough; with less, only the low-gold popup appears and
		// nothing is changed.
		if (gold >= Integers.GOLD_POTION) {
			UserInfoManager.Instance.minusGold(Integers.GOLD_POTION);
			UserInfoManager.Instance.setBuyPotion(mChIndex, true);
			Base.refresh();

			mBtnObject.SetActive(false);
			mSpriteObject.SetActive(true);

			// The parent receives the character index as usePotion's argument.
			GetComponentInParent<PotionBuy>().SendMessage("usePotion", mChIndex);
		} else {
			Base.instance.mPopupBoxOk.popupAnimation(Strings.MENT_LOW_GOLD);
		}
	}
}
