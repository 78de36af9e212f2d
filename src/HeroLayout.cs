/*
 * On Start, shows each equipped item's image in the slot sprite of the same category number.
 */
using UnityEngine;
using GARVEVEX;


public class HeroLayout : MonoBehaviour
{
	public UISprite[] mSpriteEquip;

	private void Start()
	{
		updateLayout();
	}

	public void updateLayout()
	{
		for (int i = 0; i < mSpriteEquip.Length; i++) {
			ItemEquip item = ItemManager.Instance.getEquipItem(i);
			
			// Slots with nothing equipped are left as they are, not hidden, also when updateLayout
			// is called again later.
			if (item != null) {
				mSpriteEquip[i].gameObject.SetActive(true);
				mSpriteEquip[i].spriteName = item.image;
			}
		}
	}
}
