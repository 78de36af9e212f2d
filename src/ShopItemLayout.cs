/*
 * One shop row; its click is sent to the parent Shop's onClick with the touch button's object.
 */
using UnityEngine;
using GARVEVEX;


public class ShopItemLayout : MonoBehaviour
{
	public UISprite spriteIcon;
	public UISprite spriteCount;
	public UILabel labelName;
	public UILabel labelGold;
	public UILabel labelCount;
	public UIButton touchButton;

	public void onClick()
	{
		GetComponentInParent<Shop>().SendMessage("onClick", touchButton.gameObject);
	}
}
