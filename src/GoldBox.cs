/*
 * Holds the labels and sprites of one day's gold box: day, gold amount, edge highlight and
 * disabled overlay.
 */
using UnityEngine;
using GARVEVEX;


public class GoldBox : MonoBehaviour
{
	public UILabel mLabelDay;
	public UILabel mLabelGold;
	public GameObject mSpriteEdge;
	public GameObject mSpriteDisable;

	public void setData(int day, int gold, bool isEdge, bool isDiable)
	{
	}
}
