/*
 * Field item that adds a numeric value and a description read from the item data.
 */
using UnityEngine;


public class ItemField : Item
{
	public int value;
	public string desc;
}
