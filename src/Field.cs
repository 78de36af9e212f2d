/*
 * Runs the field stage: tapping a living field monster deals the cached attack and spawns a sword
 * effect above it. Start picks the background for the current field monster level and fills two
 * status icons for active field items. The equipment upgrade and field item popups are layers.
 * When one of them closes, removeLayer re-reads the attack or redraws the icons, because both are
 * held on screen. The button handlers forward to those popups or to the icons' message boxes.
 */
using UnityEngine;

public class Field : Scene {

	public Camera 			mCamera;
	
	public EquipUpgrade		mPopupEquipUpgrade;
	public FieldItem		mPopupFieldItem;

	private	int				mAtk;

	public UILabel			mLabelAtk;

	public MessageButton	mBtnResponseSpeed;
	public MessageButton	mBtnGoldUp;

	public UI2DSprite		mSpriteBackground;


	public GameObject mUIObject;
	public GameObject  mPrefebSwordEffect;

	private void Start () {
		
		
		GetComponentInChildren<TopBar>().setTitle(Strings.TITLE_FIELD);

		// Field monster levels count from 0 but background names count from 1, so level 0 loads
		// bg_field_stage1.
		int level	= SingletonTemplete<UserInfoManager>.Instance.getFieldMonsterLevel() + 1;

		Sprite sprite		= Resources.Load("Background/" + "bg_field_stage" + level, typeof(Sprite)) as Sprite;
		// If no sprite of that name exists under Resources, the load gives null.
		mSpriteBackground.sprite2D	= sprite;

		mAtk				= SingletonTemplete<UserInfoManager>.Instance.getAtk();
		mLabelAtk.text		= mAtk.ToString();

		updateIconData();
	}
	
	private void updateIconData() {
		// A negative index means no response speed item is active and hides its icon. Otherwise
		// the index selects the item in ItemManager's list.
		int idx = SingletonTemplete<UserInfoManager>.Instance.getFieldResponseSpeed();
		if (idx >= 0) {
			mBtnResponseSpeed.gameObject.SetActive(true);
			ItemField item = (ItemField)SingletonTemplete<ItemManager>.Instance.fieldItemResponseSpeed[idx];
			mBtnResponseSpeed.GetComponent<UIButton>().normalSprite = item.icon;
			mBtnResponseSpeed.mLabelName.text = item.name;
			
			mBtnResponseSpeed.mLabelValue.text = string.Format("필드몹 재생성 시간 {0:D}초 감소", item.value);
		} else {
			mBtnResponseSpeed.gameObject.SetActive(false);
		}
		
		int idxG = SingletonTemplete<UserInfoManager>.Instance.getFieldGoldUp();
		if (idxG >= 0) {
			mBtnGoldUp.gameObject.SetActive(true);
			ItemField item			= (ItemField)SingletonTemplete<ItemManager>.Instance.fieldItemGoldUp[idxG];
			mBtnGoldUp.GetComponent<UIButton>().normalSprite = item.icon;
			mBtnGoldUp.mLabelName.text	= item.name;
			
			// The base gold per monster comes from FIELD_MONSTER_GOLD at the current level, and
			// the item's bonus appears twice in the text.
			int level			= SingletonTemplete<UserInfoManager>.Instance.getFieldMonsterLevel();
			int gold			= Integers.FIELD_MONSTER_GOLD[level];
			string message		= string.Format("1마리당 획득골드 {0:D} 증가/{1:D}(+{2:D})", item.value, gold, item.value);
			mBtnGoldUp.mLabelValue.text	= message;
		} else {
			mBtnGoldUp.gameObject.SetActive(false);
		}
	}
	
	private void Update() {
		if (Input.GetMouseButtonDown(0)) {		
			Ray ray			= mCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit2D hit  = Physics2D.GetRayIntersection(ray, Mathf.Infinity);
			
			if(hit.collider != null) {
				FieldMonster fieldMonster	= hit.collider.gameObject.GetComponentInParent<FieldMonster>();
				
				if (fieldMonster != null) {
					
					// A monster at zero health takes no further taps and gets no effect.
					if (fieldMonster.mCurrentHp <= 0) {
						return;
					}
					
					fieldMonster.onTouch(mAtk);
					
					GameObject obj = Instantiate(mPrefebSwordEffect) as GameObject;
					obj.transform.parent 		= mUIObject.transform;
					// The effect is placed 150 units above the monster's local position, at normal
					// scale.
					obj.transform.localPosition	= new Vector3(fieldMonster.transform.localPosition.x, fieldMonster.transform.localPosition.y+150);
					obj.transform.localScale		= new Vector3(1,1,1);
					obj.GetComponent<SwordEffect>().startAnimation();
				}
			}
		}
	}

	public override void removeLayer(Layer layer) {

		// mAtk is cached, so it must be re-read when the upgrade popup closes; otherwise taps keep
		// the old attack.
		if (mPopupEquipUpgrade.Equals(layer)) {
			mAtk			= SingletonTemplete<UserInfoManager>.Instance.getAtk();
			mLabelAtk.text	= mAtk.ToString();
		} else if (mPopupFieldItem.Equals(layer)) {
			updateIconData();
		}
		
		// The base call runs after the refresh in both cases.
		base.removeLayer(layer);
	}

	public void onEquipItemBuy(GameObject button) {
		// Equipment buttons in this scene are handled by the upgrade popup.
		mPopupEquipUpgrade.onEquipItemBuy (button);
	}
	
	public void onFieldItem() {
		mPopupFieldItem.popupAnimation();
	}

	public void onEquipUpgrde() {
		mPopupEquipUpgrade.popupAnimation();
	}

	public void onShowVideo() {
	}

	public void onResponseSpeedIcon() {
		mBtnResponseSpeed.showMessage();
	}

	public void onGoldUpIcon() {
		mBtnGoldUp.showMessage();
	}

}
