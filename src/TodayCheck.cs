/*
 * Builds the daily attendance popup. On Start it lays out fifteen gold boxes in a five-by-three
 * grid and dims the days before the stored index. The current day is highlighted. Closing grants
 * that day's gold and destroys the object.
 */
using UnityEngine;

public class TodayCheck : Layer
{
	const float X = -240;
	const float Y = 85;
	
	const int WIDTH_SIZE = 5;
	const int HEIGHT_SIZE = 3;
	
	public GameObject mSpriteBg;
	public GameObject mGoldBoxPrefab;
	
	int mGold;
	
	public override void onEndLayer()
	{
		onClose();
	}
	
	void Start()
	{
		updateData();
	}
	
	void Awake()
	{
		isStatic = true;
	} 
	
	public void onPopupInEnd()
	{
	}
	
	public void onPoppupOutEnd()
	{
		Destroy(gameObject);
	}

	public void popupAnimation()
	{
		AnimationUtil.PopupIn(mSpriteBg.gameObject, onPopupInEnd);
	}
	
	void updateData()
	{
		int index = SingletonTemplete<UserInfoManager>.Instance.getTodayCheckIndex();
		
		int cnt = 0;
		
		for(int i = 0; i < HEIGHT_SIZE; i++)
		{
			for(int j = 0; j < WIDTH_SIZE; j++)
			{
				GameObject objGoldBox = NGUITools.AddChild(mSpriteBg, mGoldBoxPrefab);
				// Boxes sit 120 units apart: day 8 (i = 1, j = 2) is placed at (0, -35).
				objGoldBox.transform.localPosition = new Vector3(X + (j * 120), Y - (i * 120), 0);
				
				GoldBox goldBox = objGoldBox.GetComponent<GoldBox> ();
				
				goldBox.mLabelDay.text = string.Format(Strings.FORMAT_TODAY_LABEL, (cnt + 1));
				// GOLD_TODAY needs at least fifteen entries, one per box.
				goldBox.mLabelGold.text = Integers.GOLD_TODAY[cnt].ToString();
				
				if(cnt < index)
				{
					goldBox.mSpriteEdge.SetActive(false);
					goldBox.mSpriteDisable.SetActive(true);
				}
				else if(cnt == index)
				{
					// Only the box equal to the stored index sets mGold; if the index is 15 or
					// more, no box matches and closing grants nothing.
					mGold = Integers.GOLD_TODAY[cnt];
					goldBox.mSpriteEdge.SetActive(true);
					goldBox.mSpriteDisable.SetActive(false);
					AnimationUtil.FadeInOutLoop(goldBox.mSpriteEdge);
				}
				else
				{
					goldBox.mSpriteEdge.SetActive(false);
					goldBox.mSpriteDisable.SetActive(false);
				}
				
				cnt++;
			}
		}
	}
	
	public void onClose()
	{
		// Gold is added on every close path, including onEndLayer.
		SingletonTemplete<UserInfoManager>.Instance.addGold(mGold);
		Base.refresh();
		AnimationUtil.PopupOut(mSpriteBg.gameObject, onPoppupOutEnd);
	}
}
