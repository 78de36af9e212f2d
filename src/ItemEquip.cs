/*
 * Equipment item that adds atk and cha values and an image shown on the hero.
 */
using UnityEngine;


public class ItemEquip : Item
{
	public int atk;
	public int cha;
	public string image;
}
