/*
 * Fills one equipment slot's labels and icon from an ItemEquip; the level shown is index + 1, so
 * index 0 reads as level 1.
 */
using UnityEngine;

// 装備アイテムレイアウト
public class EquipItem : MonoBehaviour {

    public UILabel mLabelLevel;
    public UILabel mLabelAtk;
    public UILabel mLabelCha;
    public UISprite mSpriteIcon;

	public void updateLayout(ItemEquip item)
    {
        mLabelAtk.text = item.atk.ToString();
        mLabelCha.text = item.cha.ToString();
        mLabelLevel.text = string.Format(Strings.FORMAT_LEVEL, item.index + 1);
        mSpriteIcon.spriteName = item.icon;
        mSpriteIcon.gameObject.SetActive(true);
    }
}
