/*
 * Row for a buyable field item that switches two object groups between an in-progress and a
 * completed look. On purchase it passes itself to buyDelegate, so one handler can serve many rows.
 */
using UnityEngine;

public class FieldItemLayout : MonoBehaviour {

    public UISprite mSpriteIcon;

    public UILabel mLabelName;
    public UILabel mLabelDesc;
    public UILabel mLabelValue;
    public UILabel mLabelGold;

    public GameObject[] mProcessObjects;
    public GameObject[] mCompleteObjects;

    public delegate void itemBuy(FieldItemLayout fieldItem);

    public itemBuy buyDelegate { get; set; }

    public void showProcessObjects() {
        foreach(var item in mProcessObjects)
        {
            item.SetActive(true);
        }
        foreach(var item in mCompleteObjects)
        {
            item.SetActive(false);
        }
    }

    public void showCompleteObjects() {
        foreach (var item in mProcessObjects)
        {
            item.SetActive(false);
        }
        foreach (var item in mCompleteObjects)
        {
            item.SetActive(true);
        }
    }

    /// <summary>
    /// With no delegate set, the buy press is ignored.
    /// </summary>
    public void onItemBuy() {
        if (buyDelegate != null) { 
            buyDelegate(this);
        }
    }
}
