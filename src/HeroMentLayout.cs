/*
 * Dialogue box with two modes: show displays a single line with the player nickname as speaker,
 * while showXml loads a TalkData list from an xml resource and steps through it. A null mXmlFile
 * selects the single-line mode, so show clears it and showXml sets it. onNext, also called by
 * onEndLayer, advances either mode and hides the box after the last entry; a talk entry with
 * animation 2 advances behind a fade.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HeroMentLayout : Layer
{
	public TextBoxLayout mTextBoxLayout;
	
	public GameObject mCharacter;
	public UISprite mSpriteChBg;
	public UISprite mSpriteChFace;
	
	private ArrayList mMents = new ArrayList();
	private int mMentIndex = 0;
	
	private List<TalkData> mTalkDatas;
	private int mTalkIndex = 0;
	private string mNickName;
	
	private string mXmlFile;
	
	public override void onEndLayer()
	{
		onNext ();
	}
	
	void Awake() {
		isStatic = true;
	}
	
	public void show(string ment) {		
		mXmlFile = null;
		mMentIndex = 0;
		mMents.Clear ();
		mMents.Add (ment);
		mTextBoxLayout.labelName.text = SingletonTemplete<UserInfoManager>.Instance.getNickname();	  
		mTextBoxLayout.labelText.text = (string)mMents [mMentIndex];
		
		// The character slides in from x -500 to 0 over half a second.
		mCharacter.transform.localPosition = new Vector3(-500f, 111f, 0f);
		TweenPosition.Begin(mCharacter, 0.5f, new Vector3(0f, 111f, 0f));
		
		gameObject.SetActive(true);
	}
	
	public void showXml(string path) {		
		mTalkIndex = 0;
		mXmlFile = path;
		mNickName = SingletonTemplete<UserInfoManager>.Instance.getNickname();
		mTalkDatas = XmlParser.Read<TalkData>("xml/" + path, false);
		
		loadTalkData ();
		
		gameObject.SetActive(true);		
	}
	
	void loadTalkData() {
		// Only the talk type is handled; any other type leaves the previous entry showing.
		int type = mTalkDatas [mTalkIndex].type;
		
		switch (type) {
		case Integers.XML_TYPE_TALK: // 1, 대사
			loadTalkLayout( mTalkDatas [mTalkIndex] );
			break;
		}
	}
	
	
	void baseLayout(TalkData data) {
		// Read before the changes below, so the slide-in plays only when the character goes from
		// hidden to shown.
		bool isEnable = mSpriteChBg.gameObject.activeSelf;

		if (data.ch_center != null) {			
			mSpriteChBg.gameObject.SetActive (true);
			mSpriteChFace.gameObject.SetActive (true);
			mSpriteChFace.spriteName = data.ch_center;
		} else {
			mSpriteChBg.gameObject.SetActive (false);
			mSpriteChFace.gameObject.SetActive (false);
		}
		
		// if off -> on 일때 back bg ani
		if (isEnable == false) {
			mCharacter.transform.localPosition = new Vector3(-500f, 111f, 0f);
			TweenPosition.Begin(mCharacter, 0.5f, new Vector3(0f, 111f, 0f));
		}		
	}
	
	void loadTalkLayout(TalkData data) {
		// baseLayout
		baseLayout (data);
		
		// type dependent
		if (data.name != null) {
			// Every "@#@" in the name or message is replaced with the nickname read when showXml
			// ran.
			mTextBoxLayout.labelName.text = data.name.Replace("@#@", mNickName);
		} else {
			mTextBoxLayout.labelName.text = string.Empty;		
		}
		
		if (data.message != null) {
			mTextBoxLayout.labelText.text = data.message.Replace("@#@", mNickName);
		} else {
			mTextBoxLayout.labelText.text = string.Empty;
		}
	}
	
	public void onNextCallback() {		
		// 대사 인덱스 증가
		mTalkIndex++;
		if (mTalkIndex >= mTalkDatas.Count) {
			gameObject.SetActive(false);			
		} else {
			loadTalkData ();
		}
	}
	
	public void onNext()
	{		
		// xml로 부터 load
		if (mXmlFile == null) {
			mMentIndex++;
			if (mMentIndex < mMents.Count) {
				mTextBoxLayout.labelText.text = (string)mMents [mMentIndex];
			} else {
				gameObject.SetActive(false);
			}
		} else {
			if (mTalkDatas [mTalkIndex].animation == 2) {				
				Base.instance.FadeInOut(new EventDelegate.Callback(onNextCallback));							
			} else {
				onNextCallback();
			}			
		}
	}
}
