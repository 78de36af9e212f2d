/*
 * Runs a scripted dialogue scene. Start reads the player's state and the scene's TalkObject, picks
 * a script by talk type and loads its rows into mTalkDatas, then shows the first row. Each row is
 * drawn by loadTalkData. Player input (next, choice, quest and ending buttons) then either moves
 * the shared cursor mTalkIndex through onNext and onNextCallback, or swaps in a new script and
 * resets the cursor. When the cursor passes the last row, onNextCallback runs the ending-step
 * chain, the prologue hand-off, or end. Progress counters are advanced at most once per scene by
 * nextProcess.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Norvetra;
using IgaworksUnityAOS;

public class Talk : Scene {
	/// <summary>
	/// Values of mTalkObject.talkType; Start, end and onNextCallback branch on them.
	/// </summary>
	public const int TYPE_DAY_TALK = 1;
	public const int TYPE_NIGHT_TALK = 2;
	public const int TYPE_QUEST_START = 3;
	public const int TYPE_QUEST_END = 4;
	public const int TYPE_FILE = 5;
	public const int TYPE_ENDING = 6;
	
	/// <summary>
	/// Ending stages kept in mEndingStep. Start sets INTRO, onEndingSelect and onSoloEndingSelect
	/// set LAST, and lastEndingStart sets LAST_LAST; onNextCallback reads it when a script runs
	/// out.
	/// </summary>
	public const int STEP_ENDING_INTRO = 1;
	public const int STEP_ENDING_SELECT = 2;
	public const int STEP_ENDING_LAST = 3;
	public const int STEP_ENDING_LAST_LAST = 4;
	
	/// <summary>
	/// Indexes into mCharecters, mSpriteChBg and mSpriteChFace, so each of those arrays needs at
	/// least three entries.
	/// </summary>
	public const int POSITION_LEFT = 0;
	public const int POSITION_CENTER = 1;
	public const int POSITION_RIGHT = 2;
	
	public TopBar mTopBar;
	
	public UILabel mLabelDay;
	public GameObject mLabelDayBg;
    /// <summary>
    /// Per-slot parent objects; baseLayout reads their activeSelf to tell whether a character was
    /// already on screen before the current row.
    /// </summary>
    public GameObject[] mCharecters;
	public UISprite[] mSpriteChBg;
	public UISprite[] mSpriteChFace;
    
	public UI2DSprite mSpriteBg;
	public UI2DSprite mSpriteCut;
    public GameObject mChoiceBg;
    public UILabel[] mLabelChoice;
	public TextBoxLayout mTalkTextBox;
	public QuestStartTextBoxLayout mQuestStartTextBox;
	public QuestEndTextBoxLayout mQuestEndTextBox;
	
	public EndingChoiceLayout mLayoutEndingChoice;
	public EndingStarLayout mLayoutEndingStar;
	
	public NightDateLayout mLayoutNightDate;
	public PotionBuy mLayoutPotionBuy;
	
	public UI2DSprite mSpriteIllust;
	public GameObject mIllustBg;
	
	public UIButton mBtnKas;
	
	public UIButton mButtonSkip;
	
	/// <summary>
	/// Rows of the current script; onBuyDate, onEndingSelect, onSoloEndingSelect, lastEndingStart
	/// and onQuestOK replace the whole list.
	/// </summary>
	private List<TalkData> mTalkDatas;
	
	/// <summary>
	/// Cursor into mTalkDatas; onNextCallback increments it before comparing with Count.
	/// </summary>
	private int mTalkIndex;
	
	/// <summary>
	/// Tag picked by the last choice (0 until a choice is made); loadTalkData skips tagged rows
	/// that don't match it.
	/// </summary>
	private int mTag;
	
	private string mNickName;
	
	/// <summary>
	/// While true, nextProcess does nothing. Start sets it for scripts that must not advance
	/// progress, and nextProcess sets it after its first run.
	/// </summary>
	private bool mIsNext;
	
	private TalkObject mTalkObject;
	
	private int mEndingStep;

	/// <summary>
	/// Town read at Start. The initTown calls in the ending handlers don't update it, so later
	/// checks still see the town just finished.
	/// </summary>
	private int mTownIndex;
	
	/// <summary>
	/// Set by onEndingSelect when a happy ending is reached for the first time; it makes end or
	/// onNextCallback show the star popup.
	/// </summary>
	private bool mIsGetStar;
	
	private bool mIsAnimation;
	
	/// <summary>
	/// mHeroAtlas, mHeroinAtlas and mSilAtlas are loaded on first use by getAtlas and then reused.
	/// </summary>
	private UIAtlas mHeroAtlas;
	
	private UIAtlas mHeroinAtlas;

	private UIAtlas mSilAtlas;
	
	public UISprite[] mChoiceSprites;
	
	private DreamMessage mDreamMessage;
	
	public GameObject mPrefebDreamMessage;
	public GameObject mPannelDream;
	
	/// <summary>
	/// Play process captured at Start; end compares it with the current value to see whether this
	/// scene moved it from 0 to 1.
	/// </summary>
	private int mBeforePlayProcess;
	
	public UI2DSprite mFrontAnimation;
	public UI2DSprite mEndingAnimation;
		
	void Start () {
		mTopBar.delegateBack = exitConfirm;
		mNickName = SingletonTemplete<UserInfoManager>.Instance.getNickname();
		
		mBeforePlayProcess = SingletonTemplete<UserInfoManager>.Instance.getPlayProcess();
		
		mTalkObject = (TalkObject) SingletonTemplete<SceneData>.Instance.getValue(Strings.KEY_OBJECT);

		mTownIndex = SingletonTemplete<UserInfoManager>.Instance.getPlayTown();
		
		int day = SingletonTemplete<UserInfoManager>.Instance.getPlayDay();
		int process = SingletonTemplete<UserInfoManager>.Instance.getPlayProcess();
		int time = Integers.TOWN_PROCESS[process];
		// The day is shown one-based, so stored day 0 displays as day 1, followed by the day or
		// night word for the current process.
		mLabelDay.text = string.Format(Strings.FORMAT_DAY, day + 1, Strings.DAY_NIGHT[time]);
		
		
		switch(mTalkObject.talkType){
		case TYPE_DAY_TALK:
			int dayProcess = SingletonTemplete<UserInfoManager>.Instance.getHeroinDayProcess(mTalkObject.heroinIndex);
			// While the heroine's day progress has not passed the current day, the next day script
			// plays. For example, progress 2 on day 3 loads script 3 for heroine heroinIndex+1.
			// Otherwise only her single return row is shown, and mIsNext stops progress from
			// advancing.
			if(dayProcess <= day) {
				string dayXml = "xml/" + string.Format(Strings.FORMAT_HEROIN_XML_DAY, mTalkObject.heroinIndex+1, dayProcess+1);
				mTalkDatas = XmlParser.Read<TalkData>(dayXml);
			} else {
				List<TalkData> returnTalkDatas = XmlParser.Read<TalkData>("xml/heroin_day_return");
				mTalkDatas = new List<TalkData>();
				// The return file is indexed by heroine, one row per heroinIndex.
				mTalkDatas.Add(returnTalkDatas[mTalkObject.heroinIndex]);
				mIsNext = true;
			}
			break;
		case TYPE_NIGHT_TALK:
			int nightProcess = SingletonTemplete<UserInfoManager>.Instance.getHeroinNightProcess(mTalkObject.heroinIndex);
			// Below the night limit, night script nightProcess+1 plays; at the limit the heroine's
			// return row plays and progress is left alone.
			if(nightProcess < Integers.MAX_HEROIN_NIGHT){
				string nightXml = "xml/" + string.Format(Strings.FORMAT_HEROIN_XML_NIGHT, mTalkObject.heroinIndex+1, (nightProcess+1));
				mTalkDatas = XmlParser.Read<TalkData>(nightXml);
			} else {
				List<TalkData> returnTalkDatas = XmlParser.Read<TalkData>("xml/heroin_night_return");
				mTalkDatas = new List<TalkData>();
				mTalkDatas.Add(returnTalkDatas[mTalkObject.heroinIndex]);
				mIsNext = true;
			}
			break;
		case TYPE_QUEST_START:
			Quest q = (Quest) SingletonTemplete<QuestManager>.Instance.questsForList[mTalkObject.questIndex];
			string qs = "xml/" + q.startXml;
			mTalkDatas = XmlParser.Read<TalkData>(qs);
			mIsNext = true;
			break;
		case TYPE_QUEST_END:
			List<TalkData> returnQuest = XmlParser.Read<TalkData>("xml/quest_end");
			mTalkDatas = new List<TalkData>();
			// The quest_end file has one row per pair of quest indexes: questIndex 4 and 5 both
			// read row 2.
			mTalkDatas.Add(returnQuest[mTalkObject.questIndex/2]);
			mIsNext = true;
			break;
		case TYPE_FILE:
			mLabelDayBg.SetActive(false);
			mTalkDatas = XmlParser.Read<TalkData>(mTalkObject.filePath);
			mIsNext = true;
			break;
		case TYPE_ENDING:
			mLabelDayBg.SetActive(false);
			// {0:D} prints the town number one-based, so town index 0 gives
			// "xml/stage1_ending_select".
			string fileName = String.Format("xml/stage{0:D}_ending_select", mTownIndex+1);
			mTalkDatas = XmlParser.Read<TalkData>(fileName);
			mIsNext = true;
			mEndingStep = STEP_ENDING_INTRO;
			break;
		}
		
		// loadTalkData reads mTalkDatas[0], so every branch must leave at least one row.
		loadTalkData();
	}
	
	public override void onEndScene() {
		exitConfirm();
	}
	
	private void exitConfirm() {
		// Both the back button and onEndScene only ask; end runs after OK.
		Base.instance.popupBoxOkCancel(Strings.MENT_TALK_EXIT, end);
	}
	
	private void end() {
		// With a new happy-ending star, the star popup shows first and its close delegate end2
		// leaves for WorldMap; otherwise the scene returns to WorldMap directly.
		if(mTalkObject.talkType == TYPE_ENDING){
			if(mIsGetStar){
			    mLayoutEndingStar.popupAnimation();
				mLayoutEndingStar.closeDelegate = end2;
			} else {
				SceneManager.Instance.popSceneForName("WorldMap", null);
			}
		} else if(mTalkObject.talkType == TYPE_DAY_TALK){
			int process = SingletonTemplete<UserInfoManager>.Instance.getPlayProcess();
			// Checkpoint scenes are considered only when nextProcess in this scene moved the play
			// process from 0 to 1; any other day talk simply pops.
			if(mBeforePlayProcess == 0 && process == 1){
				int day = SingletonTemplete<UserInfoManager>.Instance.getPlayDay();
				switch(day) {
				// On day value 4, EquipCheck replaces this scene while attack is below MAX_ATK;
				// day values 7 and 11 go to LoveCheck.
				case 4:
					if(SingletonTemplete<UserInfoManager>.Instance.getAtk() < Integers.MAX_ATK){
						SceneManager.Instance.replaceScene("EquipCheck", null);
						break;
					}
					SceneManager.Instance.popScene(null);
					break;
				case 7:
				case 11:
					SceneManager.Instance.replaceScene("LoveCheck", null);
					break;
				
				default:
					SceneManager.Instance.popScene(null);
					break;
				}
			} else {
				SceneManager.Instance.popScene(null);
			}
		} else {
			SceneManager.Instance.popScene(null);
		}
	}
	
	private void end2(){
		SceneManager.Instance.popSceneForName("WorldMap", null);
	}
	
	/// <summary>
	/// The time of day for the current play process selects which counter grows. Day raises the
	/// heroine's day progress. Night raises her night progress and adds HEROIN_NIGHT_LOVE. The
	/// shared play process then advances once, and mIsNext blocks any repeat from later calls in
	/// the same scene.
	/// </summary>
	private void nextProcess(){
		if(mIsNext){
			return;
		}
		int process = SingletonTemplete<UserInfoManager>.Instance.getPlayProcess();
		int time = Integers.TOWN_PROCESS[process];
		switch(time){
		case Integers.DAY:
			SingletonTemplete<UserInfoManager>.Instance.addHeroinDayProcess(mTalkObject.heroinIndex);
			break;
		case Integers.NIGHT:
			SingletonTemplete<UserInfoManager>.Instance.addHeroinNightProcess(mTalkObject.heroinIndex);
			SingletonTemplete<UserInfoManager>.Instance.addHeroinLove(mTalkObject.heroinIndex, Integers.HEROIN_NIGHT_LOVE);
			break;
		}
		SingletonTemplete<UserInfoManager>.Instance.addPlayProcess();
		mIsNext = true;
	}
	
	private void addChoiceLayout(TalkData data){
		// The talk box stays visible under the choices. The three labels need non-null select
		// messages because Replace is called on them directly; "@#@" becomes the player's
		// nickname.
		mTalkTextBox.gameObject.SetActive(true);
		mChoiceBg.SetActive(true);
		mLabelChoice[0].text = data.select1_message.Replace("@#@", mNickName);
		mLabelChoice[1].text = data.select2_message.Replace("@#@", mNickName);
		mLabelChoice[2].text = data.select3_message.Replace("@#@", mNickName);
	}
	
	private UIAtlas getAtlas(string fileName){
		// The sprite name prefix picks the atlas: "boy" for the hero, "s_" for the silhouette
		// atlas, anything else for the heroine atlas from the asset bundle. The heroine atlas is
		// fetched once, using the town index at that moment.
		if(fileName.StartsWith("boy")){
			if(mHeroAtlas == null){
				mHeroAtlas = Resources.Load("Character/boy_c_0", typeof(UIAtlas)) as UIAtlas;
			}
			return mHeroAtlas;
		} else if(fileName.StartsWith("s_")){
			if(mSilAtlas == null){
				mSilAtlas = Resources.Load("Character/sil", typeof(UIAtlas)) as UIAtlas;
			}
			return mSilAtlas;
		} else {
			if(mHeroinAtlas == null) {
				GameObject prefab = SingletonTemplete<AssetBundleManager>.Instance.getObject(Strings.ATLAS_HEROIN[mTownIndex], typeof(GameObject)) as GameObject;
				mHeroinAtlas = prefab.GetComponent<UIAtlas>();
			}
			return mHeroinAtlas;
		}
	}
	
	private string getBaseSpriteName(string name){
		// Replaces the last character with "0" to get the base body sprite, e.g. "boy_c_3" gives
		// "boy_c_0". An empty name makes Substring throw.
		return name.Substring(0, name.Length - 1) + "0";
	}

	/// <summary>
	/// A null filename hides the slot and returns false. Otherwise body and face share one atlas,
	/// with the body on the base sprite and the face on the exact sprite, and it returns true.
	/// </summary>
	private bool setSpriteImage(int position, string filename){
		if(filename != null){
			mCharecters[position].SetActive(true);
			
			mSpriteChBg[position].atlas = getAtlas(filename);
			mSpriteChBg[position].spriteName = getBaseSpriteName(filename);
			
			mSpriteChFace[position].atlas = mSpriteChBg[position].atlas;
			mSpriteChFace[position].spriteName = filename;
			return true;
		}
		mCharecters[position].SetActive(false);
		return false;
	}
	
	private void animationToFront(int position){
		// Depths 6/7 put the focused character above a back character's 4/5. A scale of 0.8 means
		// it is already in front, so no tween replays. Otherwise it grows from 0.7 to 0.8 and
		// brightens from grey to white over 0.35 s.
		mSpriteChBg[position].depth = 6;
		mSpriteChFace[position].depth = 7;
		if(mSpriteChBg[position].transform.localScale.x == 0.8f) {
			return;
		}
		
		float duration = 0.35f;
		TweenScale outBgScale = TweenScale.Begin(mSpriteChBg[position].gameObject, duration, new Vector3(0.8f, 0.8f, 1.0f));
		outBgScale.from = new Vector3(0.7f, 0.7f, 1.0f);
		
		TweenScale outFaceScale = TweenScale.Begin(mSpriteChFace[position].gameObject, duration, new Vector3(0.8f, 0.8f, 1.0f));
		outFaceScale.from = new Vector3(0.7f, 0.7f, 1.0f);
		
		TweenColor outBgColor = TweenColor.Begin(mSpriteChBg[position].gameObject, duration, new Color(1f, 1f, 1f));
		outBgColor.from = new Color(0.4f, 0.4f, 0.4f);
		
		TweenColor outFaceColor = TweenColor.Begin(mSpriteChFace[position].gameObject, duration, new Color(1f, 1f, 1f));
		outFaceColor.from = new Color(0.4f, 0.4f, 0.4f);	
	}
	
	private void animationToBack(int position){
		// Mirrors animationToFront, but the grey tint is applied at once rather than tweened, so
		// only the shrink from 0.8 to 0.7 animates.
		mSpriteChBg[position].depth = 4;
		mSpriteChFace[position].depth = 5;
		if(mSpriteChBg[position].transform.localScale.x == 0.7f) {
			return;
		}
		
		float duration = 0.35f;
		TweenScale outBgScale = TweenScale.Begin(mSpriteChBg[position].gameObject, duration, new Vector3(0.7f, 0.7f, 1.0f));
		outBgScale.from = new Vector3(0.8f, 0.8f, 1.0f);
		
		TweenScale outFaceScale = TweenScale.Begin(mSpriteChFace[position].gameObject, duration, new Vector3(0.7f, 0.7f, 1.0f));
		outFaceScale.from = new Vector3(0.8f, 0.8f, 1.0f);
		
		mSpriteChBg[position].color = new Color(0.4f, 0.4f, 0.4f);
		mSpriteChFace[position].color = new Color(0.4f, 0.4f, 0.4f);
	}
	
	private void baseLayout(TalkData data) {
		// Title and background change only when the row supplies them, so earlier values carry
		// over to later rows.
		if(data.background_title != null) {
			mTopBar.setTitle(data.background_title);
		}
		if(data.background != null) {
			mSpriteBg.sprite2D = Resources.Load<Sprite>("StoryBg/" + data.background);
		}
		float duration = 0.35f;
		
		// Visibility is captured before setSpriteImage activates the slot, so the slide-in runs
		// only for a character that newly appears.
		bool isCenter = mCharecters[POSITION_CENTER].activeSelf;
		if(setSpriteImage(POSITION_CENTER, data.ch_center)) {
			if(!isCenter) {
				// A new centre character slides from x -300 to 0 over 0.35 s; left slides -600 to
				// -400 and right 600 to 400.
				mCharecters[POSITION_CENTER].transform.localPosition = new Vector3(-300, 110, 0);
				TweenPosition centerPosition = TweenPosition.Begin(mCharecters[POSITION_CENTER], duration, new Vector3(0f, 110, 0));
			}
		}
		
		bool isLeft = mCharecters[POSITION_LEFT].activeSelf;
		bool isRight = mCharecters[POSITION_RIGHT].activeSelf;
		if(setSpriteImage(POSITION_LEFT, data.ch_left)) {
			if(!isLeft) {
				mCharecters[POSITION_LEFT].transform.localPosition = new Vector3(-600, 110, 0);
				TweenPosition leftPosition = TweenPosition.Begin(mCharecters[POSITION_LEFT], duration, new Vector3(-400f, 110f, 0));
			}

			// The centre character never changes focus here.
			if(data.ch_focus == POSITION_LEFT) {
				animationToFront(POSITION_LEFT);
			} else {
				animationToBack(POSITION_LEFT);
			}
		}
		
		if(setSpriteImage(POSITION_RIGHT, data.ch_right)) {
			if(!isRight) {
				mCharecters[POSITION_RIGHT].transform.localPosition = new Vector3(600, 110, 0);
				TweenPosition rightPosition = TweenPosition.Begin(mCharecters[POSITION_RIGHT], duration, new Vector3(400f, 110f, 0));
			}

			if(data.ch_focus == POSITION_RIGHT) {
				animationToFront(POSITION_RIGHT);
			} else {
				animationToBack(POSITION_RIGHT);
			}
		}
	}
	
	private void loadQuestStartLayout(TalkData data){
		// In a quest-start row, select1_message fills the button label and select2_message the
		// quest description; missing text clears the label.
		mQuestStartTextBox.gameObject.SetActive(true);
		baseLayout(data);
		if(data.name != null){
			mQuestStartTextBox.labelName.text = data.name.Replace("@#@", mNickName);
		} else {
			mQuestStartTextBox.labelName.text = string.Empty;
		}
		
		if(data.message != null){
			mQuestStartTextBox.labelText.text = data.message.Replace("@#@", mNickName);
		} else {
			mQuestStartTextBox.labelText.text = string.Empty;
		}
		
		if(data.select1_message != null) {
			mQuestStartTextBox.labelButton.text = data.select1_message.Replace("@#@", mNickName);
		} else {
			mQuestStartTextBox.labelButton.text = string.Empty;
		}
		
		if(data.select2_message != null) {
			mQuestStartTextBox.labelQuestDescription.text = data.select2_message.Replace("@#@", mNickName);
		} else {
			mQuestStartTextBox.labelQuestDescription.text = string.Empty;
		}
	}
	
	private void loadQuestEndLayout(TalkData data){
		// The text box receives the quest index before it is activated. Item lookup subtracts 1
		// because quest.itemIndex is one-based.
		mQuestEndTextBox.questIndex = mTalkObject.questIndex;
		mQuestEndTextBox.gameObject.SetActive(true);
		
		baseLayout(data);
		
		Quest quest = (Quest) SingletonTemplete<QuestManager>.Instance.questsForList[mTalkObject.questIndex];
		Item item = (Item) SingletonTemplete<ItemManager>.Instance.questInfos[quest.itemIndex -1];
		
		mQuestEndTextBox.spriteIcon.spriteName = item.icon;
		mQuestEndTextBox.spriteIcon.MakePixelPerfect();
		
		if(data.name != null){
			mQuestEndTextBox.labelName.text = data.name.Replace("@#@", mNickName);
		} else {
			mQuestEndTextBox.labelName.text = string.Empty;
		}
		
		if(data.message != null){
			mQuestEndTextBox.labelText.text = data.message.Replace("@#@", mNickName);
		} else {
			mQuestEndTextBox.labelText.text = string.Empty;
		}
	}
	
	private void loadTalkLayout(TalkData data){
		mTalkTextBox.gameObject.SetActive(true);
		mSpriteBg.gameObject.SetActive(true);
		
		mSpriteCut.gameObject.SetActive(false);
		
		baseLayout(data);
		
		if(data.name != null){
			mTalkTextBox.labelName.text = data.name.Replace("@#@", mNickName);
		} else {
			mTalkTextBox.labelName.text = string.Empty;
		}
		
		if(data.message != null){
			mTalkTextBox.labelText.text = data.message.Replace("@#@", mNickName);
		} else {
			mTalkTextBox.labelText.text = string.Empty;
		}
	}
	
	private void nightDateLayout(TalkData data){
		// Name and message are used without null checks, the button text gets no nickname
		// substitution, and the price comes from getNightDateCost.
		mLayoutNightDate.gameObject.SetActive(true);
		baseLayout(data);
		
		mLayoutNightDate.mLabelName.text = data.name.Replace("@#@", mNickName);
		mLayoutNightDate.mLabelText.text = data.message.Replace("@#@", mNickName);
		mLayoutNightDate.mLabelBtnText.text = data.select1_message;
		mLayoutNightDate.mLabelGold.text = getNightDateCost().ToString();
	}
	
	private void loadCutLayout(TalkData data){
		// A cut row skips baseLayout, so the character slots that loadTalkData hid stay hidden.
		// The picture comes from the asset bundle under the row's background name.
		mTalkTextBox.gameObject.SetActive(true);
		mSpriteBg.gameObject.SetActive(false);
		
		mSpriteCut.gameObject.SetActive(true);
		mSpriteCut.sprite2D = SingletonTemplete<AssetBundleManager>.Instance.getObject(mTalkDatas[mTalkIndex].background, typeof(Sprite)) as Sprite;
		
		if(data.name != null) {
			mTalkTextBox.labelName.text = data.name.Replace("@#@", mNickName);
		} else {
			mTalkTextBox.labelName.text = string.Empty;
		}
		if(data.message != null){
			mTalkTextBox.labelText.text = data.message.Replace("@#@", mNickName);
		} else {
			mTalkTextBox.labelText.text = string.Empty;
		}
	}
	
	public void onIllustSkip() {
			// Taps are ignored until the fade-in started in loadTalkData brings alpha to 1, after
			// 1.5 s.
			if(mSpriteIllust.alpha >= 1) {
				// 마지막엔딩 일러스트 스킵
				if(mEndingStep == STEP_ENDING_LAST_LAST){
					// Happy-ending count maps to a closing message: 0 gives 0, 1 to 3 give 1, 4 to
					// 8 give 2, 9 or more give 3; for example a count of 5 gives 2.
					int starIndex = 0;
					if(SingletonTemplete<UserInfoManager>.Instance.getHappyEndingCount() <= 0){
						starIndex = 0;
					} else if(SingletonTemplete<UserInfoManager>.Instance.getHappyEndingCount() <= 3) {
						starIndex = 1;
					} else if(SingletonTemplete<UserInfoManager>.Instance.getHappyEndingCount() <= 8) {
						starIndex = 2;
					} else {
						starIndex = 3;
					}
					SingletonTemplete<UserInfoManager>.Instance.initTown(0);
					SingletonTemplete<SceneData>.Instance.clear();
					// SceneData is cleared first so the Main scene finds only this "message"
					// entry.
					SingletonTemplete<SceneData>.Instance.addValue("message", Strings.MENT_ENDING[starIndex]);
					SceneManager.Instance.popSceneForName("Main", null);
				} else {
					// The next row loads before the illustration layer hides and the banner
					// returns.
					onNext();
					mIllustBg.SetActive(false);
					FenrivikPlugin.setBannerAdVisible(true);
				}
			}
	}
	
	private void loadTalkData() {
		// A row with a non-zero tag shows only when it equals mTag; for example, with mTag 2 a row
		// tagged 3 is skipped. Skipping goes through onNextCallback, so a run of unmatched rows is
		// passed until one shows or the script ends.
		if(mTalkDatas[mTalkIndex].tag != 0 && mTag != mTalkDatas[mTalkIndex].tag) {
			onNextCallback();
			return;
		}
		
		// All four boxes are hidden first, so only the current row's layout shows; choice and
		// illustration rows turn the talk box back on.
		mTalkTextBox.gameObject.SetActive(false);
		mQuestStartTextBox.gameObject.SetActive(false);
		mQuestEndTextBox.gameObject.SetActive(false);
		mLayoutNightDate.gameObject.SetActive(false);
		
		switch(mTalkDatas[mTalkIndex].type) {
		case Integers.XML_TYPE_TALK:	// 대사
			loadTalkLayout(mTalkDatas[mTalkIndex]);
			break;
		case Integers.XML_TYPE_CHOICE:	// 선택지
			addChoiceLayout(mTalkDatas[mTalkIndex]);
			break;
		case Integers.XML_TYPE_QUEST_START:	// 본문
			loadQuestStartLayout(mTalkDatas[mTalkIndex]);
			break;
		case Integers.XML_TYPE_QUEST_END:	// 의뢰아이템 체크
			loadQuestEndLayout(mTalkDatas[mTalkIndex]);
			break;
		case Integers.XML_TYPE_ILLUST:	// 일러스트
			mTalkTextBox.gameObject.SetActive(true);
			mSpriteIllust.sprite2D = SingletonTemplete<AssetBundleManager>.Instance.getObject(mTalkDatas[mTalkIndex].background, typeof(Sprite)) as Sprite;
			// The share button appears only for final-ending illustrations whose heroine has not
			// been shared yet.
			if(mEndingStep == STEP_ENDING_LAST_LAST && !SingletonTemplete<UserInfoManager>.Instance.getEndingKas(mTalkObject.heroinIndex)){
				mBtnKas.gameObject.SetActive(true);
			}
			mIllustBg.SetActive(true);
			FenrivikPlugin.setBannerAdVisible(false);
			AnimationUtil.FadeIn(mSpriteIllust.gameObject, null, 1.5f);
			Singleton<AudioManager>.Instance.Play("e_illust");
			// Records the illustration as opened under its background name.
			SingletonTemplete<UserInfoManager>.Instance.setIsOpenIllust(mTalkDatas[mTalkIndex].background, true);
			break;
		case Integers.XML_TYPE_CUT:	// 시네마, cg
			for(int i=0;i<mCharecters.Length;i++){
				mCharecters[i].SetActive(false);
			}
			loadCutLayout(mTalkDatas[mTalkIndex]);
			break;
		case Integers.XML_TYPE_DREAM_START:	// 꿈
			// The panel's button stays disabled until the 1-second fade-in calls onDreamStart, so
			// taps during the fade can't advance.
			mPannelDream.SetActive(true);
			mPannelDream.GetComponentInChildren<UI2DSprite>().sprite2D = SingletonTemplete<AssetBundleManager>.Instance.getObject(mTalkDatas[mTalkIndex].background, typeof(Sprite)) as Sprite;
			mPannelDream.GetComponent<UIButton>().enabled = false;
			AnimationUtil.FadeIn(mPannelDream.gameObject, onDreamStart, 1);
			break;
		case Integers.XML_TYPE_DREAM_MESSAGE:	// 꿈 메시지
			mPannelDream.GetComponentInChildren<UI2DSprite>().sprite2D = SingletonTemplete<AssetBundleManager>.Instance.getObject(mTalkDatas[mTalkIndex].background, typeof(Sprite)) as Sprite;
			// Only one dream message is kept; the previous one is hidden before the next is
			// instantiated under the panel.
			if(mDreamMessage != null){
				mDreamMessage.hideMessage();
				mDreamMessage = null;
			}
			GameObject messageObject = (GameObject) GameObject.Instantiate(mPrefebDreamMessage);
			messageObject.transform.parent = mPannelDream.transform;
			messageObject.transform.localPosition = new Vector3(-360f, 640f, 0);
			messageObject.transform.localScale = new Vector3(1f, 1f, 1);
			mDreamMessage = messageObject.GetComponent<DreamMessage>();
			string message = mTalkDatas[mTalkIndex].message.Replace("@#@", mNickName);
			mDreamMessage.showMessage(mTalkDatas[mTalkIndex].message_x, mTalkDatas[mTalkIndex].message_y, message);
			break;
		case Integers.XML_TYPE_DREAM_END:	// 꿈 끝
			// The fade-out runs while the next row loads at once; onDreamEnd hides the panel
			// afterwards. That row has played its own music and sound, so this one returns.
			AnimationUtil.FadeOut(mPannelDream.gameObject, onDreamEnd);
			onNext();
			return;
		case Integers.XML_TYPE_NIGHT_DATE:
			// A paid offer is passed over, so the night story plays.
			if(SingletonTemplete<UserInfoManager>.Instance.isBuyNightDate(mTalkObject.heroinIndex, SingletonTemplete<UserInfoManager>.Instance.getHeroinNightProcess(mTalkObject.heroinIndex))) {
				onNextCallback();
				return;
			} else {
				nightDateLayout(mTalkDatas[mTalkIndex]);
			}
			break;
		case Integers.XML_TYPE_ANIMATION_START:
			// Animation start and end rows only toggle the front overlay and advance, returning
			// before the row's music and sound.
			mFrontAnimation.gameObject.SetActive(true);
			onNext();
			return;
		case Integers.XML_TYPE_ANIMATION_END:
			mFrontAnimation.gameObject.SetActive(false);
			onNext();
			return;
		}
		if(mTalkDatas[mTalkIndex].bgm != null && !string.Empty.Equals(mTalkDatas[mTalkIndex].bgm)){
			// Music and sound play only when named; a missing or empty value leaves the current
			// music playing.
			Singleton<AudioManager>.Instance.PlayMusic(mTalkDatas[mTalkIndex].bgm);
		}
		
		if(mTalkDatas[mTalkIndex].sound != null && !string.Empty.Equals(mTalkDatas[mTalkIndex].sound)){
			Singleton<AudioManager>.Instance.Play(mTalkDatas[mTalkIndex].sound);
		}
	}
	
	private int getNightDateCost(){
		// In town 0, night progress 0 to 2 costs nothing; progress 3 and every other town use
		// GOLD_NIGHT_DATE[mTownIndex].
		if(mTownIndex == 0){
			int process = SingletonTemplete<UserInfoManager>.Instance.getHeroinNightProcess(mTalkObject.heroinIndex);
			if(process <= 2){
				return 0;
			}
		} 
		return Integers.GOLD_NIGHT_DATE[mTownIndex];
	}
	
	private void onBuyDate() {
		// On enough gold, the cost is deducted, the display refreshed, and the purchase recorded
		// under the current night progress and reported. The night script then reloads from row 0.
		// With too little gold, a popup's OK opens the offer wall.
		if(SingletonTemplete<UserInfoManager>.Instance.getGold() >=  getNightDateCost()){
			SingletonTemplete<UserInfoManager>.Instance.minusGold(getNightDateCost());
			Base.refresh();
			int process = SingletonTemplete<UserInfoManager>.Instance.getHeroinNightProcess(mTalkObject.heroinIndex);
			SingletonTemplete<UserInfoManager>.Instance.setIsBuyNightDate(mTalkObject.heroinIndex, process, true);
			IgaworksUnityPluginAOS.Adbrix.retention(Strings.HEROIN_NAMES[mTalkObject.heroinIndex], (process+1) +"");
			string nightXml = "xml/" + string.Format(Strings.FORMAT_HEROIN_XML_NIGHT, mTalkObject.heroinIndex+1, (process+1));
			mTalkDatas = XmlParser.Read<TalkData>(nightXml);
			mTalkIndex = 0;
			loadTalkData();
		} else {
			Base.instance.popupBoxOkCancel(Strings.MENT_LOW_GOLD, () => Base.instance.showOfferWall1());
		}
	}
	
	private void onCancelDate() {
		
	}
	
	private void onDreamStart(){
		// Fade-in finished, so the dream panel accepts taps again.
		mPannelDream.GetComponent<UIButton>().enabled = true;
	}
	
	private void onDreamEnd(){
		mPannelDream.SetActive(false);
	}
	
	public void onDreamNext(){
		// Public entry for the dream panel's button.
		onNext();
	}
	
	// 선택지 버튼 클릭
	public void onChoice(UIButton button){
		// The button's GameObject name must be "0", "1" or "2"; int.Parse throws on anything
		// non-numeric. The chosen tag and love points come from the current row.
		int choiceIndex = int.Parse(button.gameObject.name);
		switch(choiceIndex) {
		case 0: 
			mTag = mTalkDatas[mTalkIndex].select1_tag;
			SingletonTemplete<UserInfoManager>.Instance.addHeroinLove(mTalkObject.heroinIndex, mTalkDatas[mTalkIndex].select1_point); 
			break;
		case 1:
			mTag = mTalkDatas[mTalkIndex].select2_tag;
			SingletonTemplete<UserInfoManager>.Instance.addHeroinLove(mTalkObject.heroinIndex, mTalkDatas[mTalkIndex].select2_point); 
			break;
		case 2: 
			mTag = mTalkDatas[mTalkIndex].select3_tag;
			SingletonTemplete<UserInfoManager>.Instance.addHeroinLove(mTalkObject.heroinIndex, mTalkDatas[mTalkIndex].select3_point); 
			break;
		}
		// mTag is set before advancing so the following tagged rows filter by this choice, and
		// progress is counted at the choice.
		nextProcess();
		mChoiceBg.SetActive(false);
		onNextCallback();
	}
	
	// 스킵 버튼 클릭
	public void onSkip() {
		// Counts progress (a no-op if mIsNext) and leaves through end without playing the
		// remaining rows.
		nextProcess();
		end();
	}
	
	// 엔딩 선택창 가라
	public void onEndingSelect(UIButton button) {
		// The button's name is the heroine's position within the town.
		mLayoutEndingChoice.gameObject.SetActive(false);
		
	    int index = int.Parse(button.name);
		// Three heroines per town: town 1 with button "2" gives heroinIndex 5.
		mTalkObject.heroinIndex = SingletonTemplete<UserInfoManager>.Instance.getPlayTown() * 3 + index;

		int endingType = SingletonTemplete<UserInfoManager>.Instance.isEndingType(mTalkObject.heroinIndex);
		switch(endingType){
		case UserInfoManager.ENDING_NORMAL:
			string normalXml = String.Format("xml/ending_normal_girl{0:D}", mTalkObject.heroinIndex + 1);
			mTalkDatas = XmlParser.Read<TalkData>(normalXml);
			SingletonTemplete<UserInfoManager>.Instance.addManEnding(mTalkObject.heroinIndex, UserInfoManager.ENDING_NORMAL);
			break;
		case UserInfoManager.ENDING_HAPPY:
			string happyXml = String.Format("xml/ending_happy_girl{0:D}", mTalkObject.heroinIndex + 1);
			mTalkDatas = XmlParser.Read<TalkData>(happyXml);
			// The star test runs before addManEnding records the ending, so only a first happy
			// ending sets mIsGetStar.
			if(!SingletonTemplete<UserInfoManager>.Instance.getEnding(mTalkObject.heroinIndex, UserInfoManager.ENDING_HAPPY)){
				mIsGetStar = true;
			}
			SingletonTemplete<UserInfoManager>.Instance.addManEnding(mTalkObject.heroinIndex, UserInfoManager.ENDING_HAPPY);
			break;
		}
		mTalkIndex = 0;
		
		IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(String.Format("Town{0:D} Clear", mTownIndex + 1));
		// After the last town, the town resets to 0. Otherwise the next town is initialised, and a
		// first clear is flagged only if that town was not open yet.
		if(mTownIndex + 1 >= Integers.TOWN_MAX){
			SingletonTemplete<UserInfoManager>.Instance.initTown(0);
		} else {
			if(!SingletonTemplete<UserInfoManager>.Instance.getIsOpenTown(mTownIndex + 1)){
				SingletonTemplete<UserInfoManager>.Instance.setFirstTownClear(mTownIndex, true);
			}
			SingletonTemplete<UserInfoManager>.Instance.initTown(mTownIndex + 1);
		}
		
		// LAST makes onNextCallback, at the end of this ending script, branch on the finished
		// town.
		mEndingStep = STEP_ENDING_LAST;
		loadTalkData();
	}
	
	public void onSoloEndingSelect() {
		// Runs the town's fail ending with the same town advance as onEndingSelect, but records no
		// heroine ending and no star.
		mLayoutEndingChoice.gameObject.SetActive(false);
		
		string failXml = String.Format("xml/stage{0:D}_ending_fail", mTownIndex + 1);
		mTalkDatas = XmlParser.Read<TalkData>(failXml);
		
		mTalkIndex = 0;
		
		IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(String.Format("Town{0:D} Clear", mTownIndex + 1));
		if(mTownIndex + 1 >= Integers.TOWN_MAX){
			SingletonTemplete<UserInfoManager>.Instance.initTown(0);
		} else {
			if(!SingletonTemplete<UserInfoManager>.Instance.getIsOpenTown(mTownIndex + 1)){
				SingletonTemplete<UserInfoManager>.Instance.setFirstTownClear(mTownIndex, true);
			}
			SingletonTemplete<UserInfoManager>.Instance.initTown(mTownIndex + 1);
		}
		
		mEndingStep = STEP_ENDING_LAST;
		loadTalkData();
	}
	
	private void goMain() {
		SceneManager.Instance.popSceneForName("Main", null);
	}
	
	// Talk 다음에 안해도 되는 것들 처리
	public void onNextCallback(){
		// Advances the cursor; past the last row it finishes by talk type, otherwise it draws the
		// next row.
		mTalkIndex++;
		if(mTalkIndex >= mTalkDatas.Count){
			switch(mTalkObject.talkType) {
				// 엔딩인 경우
				case TYPE_ENDING:
					switch(mEndingStep) {
						// 인트로 대사 후 OK 클릭시	
						case STEP_ENDING_INTRO:
							// The choice layout starts from the town's first heroine, town index
							// times 3.
							int firstHeroin = SingletonTemplete<UserInfoManager>.Instance.getPlayTown() * 3;
							mLayoutEndingChoice.gameObject.SetActive(true);
							mLayoutEndingChoice.startAnimation(firstHeroin);
							
							break;
						// 1탄 선택 후 OK 클릭시
						case STEP_ENDING_LAST:
							// 1탄 끝나고 부술시 마지막 선택지 출력
							if(mTownIndex == 2){
								// 1탄에서 별을 얻은 경우
								if(mIsGetStar){
									// The star popup's close delegate re-enters here with
									// mIsGetStar now false; the cursor is still past the end, so
									// the second pass activates the ending animation.
									mLayoutEndingStar.popupAnimation();
									mLayoutEndingStar.closeDelegate = onNextCallback;
									mIsGetStar = false;
									return;
								}
								
								mEndingAnimation.gameObject.SetActive(true);
							} else {
								// Outside town index 2, the ending script closes like an ordinary
								// talk.
								nextProcess();
								end();
							}
							break;
						// 2탄 선택 후 OK 클릭시
						case STEP_ENDING_LAST_LAST:
							// Same count-to-message mapping as onIllustSkip.
							int starIndex = 0;
							if(SingletonTemplete<UserInfoManager>.Instance.getHappyEndingCount() <= 0){
								starIndex = 0;
							} else if(SingletonTemplete<UserInfoManager>.Instance.getHappyEndingCount() <= 3) {
								starIndex = 1;
							} else if(SingletonTemplete<UserInfoManager>.Instance.getHappyEndingCount() <= 8) {
								starIndex = 2;
							} else {
								starIndex = 3;
							}
							// 마지막 팝업
							SingletonTemplete<UserInfoManager>.Instance.initTown(0);
							
							// The town is reset before the popup; its OK returns to Main through
							// goMain.
							Base.instance.popupBoxOk(Strings.MENT_ENDING[starIndex], goMain);
							break;
					}
					
					break;
				// 본문 시작과 끝
				case TYPE_FILE:
					// Finishing the prologue marks it done and goes to WorldMap if the tutorial
					// flag is set, else to Tutorial.
					if("xml/prologue".Equals(mTalkObject.filePath)){
						IgaworksUnityPluginAOS.Adbrix.firstTimeExperience("Tutorial End");
						SingletonTemplete<UserInfoManager>.Instance.setPrologue(true);
						if(SingletonTemplete<UserInfoManager>.Instance.getTutorial()) {
							SceneManager.Instance.replaceScene("WorldMap", null);
						} else {
							SceneManager.Instance.replaceScene("Tutorial", null);
						}
					} else {
						end();
					}
					break;
				default:
					// Day, night and quest scripts count progress (if still allowed) and leave
					// through end.
					nextProcess();
					end();
					break;
			}
		} else {
			loadTalkData();
		}
	}
	
	// 마지막엔딩 시작
	public void lastEndingStart(){
		string endingName = null;
		// Same thresholds as the closing message: count 0 opens final ending 0, 1 to 3 open 1, 4
		// to 8 open 2, and 9 or more open all four and play the fourth script.
		if(SingletonTemplete<UserInfoManager>.Instance.getHappyEndingCount() <= 0){
			SingletonTemplete<UserInfoManager>.Instance.setIsOpenEnding(0, true);
			endingName = "xml/ending_final1";
		} else if(SingletonTemplete<UserInfoManager>.Instance.getHappyEndingCount() <= 3) {
			SingletonTemplete<UserInfoManager>.Instance.setIsOpenEnding(1, true);
			endingName = "xml/ending_final2";
		} else if(SingletonTemplete<UserInfoManager>.Instance.getHappyEndingCount() <= 8) {
			SingletonTemplete<UserInfoManager>.Instance.setIsOpenEnding(2, true);
			endingName = "xml/ending_final3";
		} else {
			SingletonTemplete<UserInfoManager>.Instance.setIsOpenEnding(0, true);
			SingletonTemplete<UserInfoManager>.Instance.setIsOpenEnding(1, true);
			SingletonTemplete<UserInfoManager>.Instance.setIsOpenEnding(2, true);
			SingletonTemplete<UserInfoManager>.Instance.setIsOpenEnding(3, true);
			endingName = "xml/ending_final4";
		}
		mTalkDatas = XmlParser.Read<TalkData>(endingName);
		
		mTalkIndex = 0;
		
		// LAST_LAST enables the share button on illustrations and the final popup at the script's
		// end.
		mEndingStep = STEP_ENDING_LAST_LAST;
		
		loadTalkData();
	}
	
	// 마지막엔딩 시작 2
	public void lastEndingStart2(){
		// Only hides the ending animation; the script set by lastEndingStart keeps running.
		mEndingAnimation.gameObject.SetActive(false);
	}

	public void onQuestJoin(){
		// Marks the quest in progress and moves on to the next row of the start script.
		SingletonTemplete<UserInfoManager>.Instance.setQuestProcess(mTalkObject.questIndex, UserInfoManager.QUEST_ING);
		onNext();
	}
	
	public void onQuestCancel(){
		// Marks the quest as not taken and replaces the rows with the one fail row, indexed by
		// questIndex/2 like quest_end.
		SingletonTemplete<UserInfoManager>.Instance.setQuestProcess(mTalkObject.questIndex, UserInfoManager.QUEST_NONE);
		List<TalkData> failTalkDatas = XmlParser.Read<TalkData>("xml/quest_fail");
		mTalkDatas.Clear();
		mTalkDatas.Add(failTalkDatas[mTalkObject.questIndex/2]);
		mTalkIndex = 0;
		loadTalkData();
	}
	
	public void onQuestOK(){
		Quest quest = (Quest) SingletonTemplete<QuestManager>.Instance.questsForList[mTalkObject.questIndex];
		Item item = (Item) SingletonTemplete<ItemManager>.Instance.questInfos[quest.itemIndex -1];
		
		// A bought-count above 0 for the quest item completes the quest, adds HEROIN_QUEST_LOVE
		// and plays the quest story. Otherwise a popup names the missing item.
		if(SingletonTemplete<UserInfoManager>.Instance.getQuestItemBuy(quest.itemIndex - 1) > 0){
			SingletonTemplete<UserInfoManager>.Instance.setQuestProcess(mTalkObject.questIndex, UserInfoManager.QUEST_SUCCESS);
			SingletonTemplete<UserInfoManager>.Instance.addHeroinLove(mTalkObject.heroinIndex, Integers.HEROIN_QUEST_LOVE);
			string storyXml = "xml/" + quest.storyXml;
			mTalkDatas = XmlParser.Read<TalkData>(storyXml);
			loadTalkData();
		} else {
			string message = string.Format(Strings.MENT_QUEST_ITEM_NOT_HAVE, item.name);
			Base.instance.popupBoxOk(message);
		}
	}
	
	public void onNext() {
		// With no script loaded the scene just ends. A row whose animation field is 2 advances
		// behind a full-screen fade.
		if(mTalkDatas == null) {
			end();
			return;
		}
		if(mTalkDatas[mTalkIndex].animation == 2){
			Base.instance.FadeInOut(onNextCallback);
		} else {
			onNextCallback();
		}
	}
	
	public void onSave() {
		// The tick count makes the file name differ on each save.
		string fileName = "screenshot_" + DateTime.Now.Ticks.ToString() + ".png";
		ScreenshotManager.SaveScreenshot(fileName, "MyScreenshots", "jpg", new Rect());
		FenrivikPlugin.showSimpleToast(string.Format("[{0}] 저장되었습니다.", fileName));
	}
	
	public void onKas() {
		// The handler is attached before the coroutine starts, so the completion callback can
		// reach it.
		FenrivikPlugin.EventOnKaKaoStoryLinkImg += HandleOnKaKaoStoryLinkImg;
		StartCoroutine(FenrivikPlugin.SendKakaoStoryImage());
	}
	
	public void HandleOnKaKaoStoryLinkImg(string param) {
		// On completion the share button hides, the heroine's share and gold-event flags are set,
		// and GOLD_KAS gold is added once.
		mBtnKas.gameObject.SetActive(false);
		SingletonTemplete<UserInfoManager>.Instance.setEndingKas(mTalkObject.heroinIndex, true);
		SingletonTemplete<UserInfoManager>.Instance.setGoldEventInfo(mTalkObject.heroinIndex, true);
		SingletonTemplete<UserInfoManager>.Instance.addGold(Integers.GOLD_KAS);
		Base.refresh();
	}
	
	private void usePotion(){
		// Sorting puts the largest love point at index 2, and the first choice holding it pulses.
		// For points 1, 5, 3 the sort gives 1, 3, 5, so choice 2 pulses; on a tie the lower choice
		// wins.
		List<int> sortInt = new List<int>();
		sortInt.Add(mTalkDatas[mTalkIndex].select1_point);
		sortInt.Add(mTalkDatas[mTalkIndex].select2_point);
		sortInt.Add(mTalkDatas[mTalkIndex].select3_point);
		sortInt.Sort();
		if(sortInt[2] == mTalkDatas[mTalkIndex].select1_point){
			AnimationUtil.FadeInOutLoop(mChoiceSprites[0].gameObject);
		} else if(sortInt[2] == mTalkDatas[mTalkIndex].select2_point){
			AnimationUtil.FadeInOutLoop(mChoiceSprites[1].gameObject);
		} else if(sortInt[2] == mTalkDatas[mTalkIndex].select3_point){
			AnimationUtil.FadeInOutLoop(mChoiceSprites[2].gameObject);
		}
	}
	
	public void onPotion(){
		// A potion bought for this heroine highlights the best choice; otherwise the buy popup
		// opens for this town and heroine.
		if(SingletonTemplete<UserInfoManager>.Instance.isBuyPotion(mTalkObject.heroinIndex)){
			usePotion();
		} else {
			mLayoutPotionBuy.popupAnimation(mTownIndex, mTalkObject.heroinIndex);
		}
	}
}
