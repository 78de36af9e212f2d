/*
 * Holds the icon sprite and name label that GridItem fills for one bought quest item.
 */
using UnityEngine;
using GARVEVEX;


public class InventoryQuestItem : MonoBehaviour
{
	public UISprite mSpriteIcon;
	public UILabel mLabelName;
}
