/*
 * Data shared by all item kinds: index, display name, icon sprite name and price.
 */
using UnityEngine;


public class Item
{
	public int index;
	public string name;
	public string icon;
	public int price;
}
