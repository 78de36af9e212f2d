/*
 * Stores player progress in ES2 entries, one per value, and reads each back with a default when
 * the entry is absent. Keys are constants from Strings, often with an index appended; all except
 * the first-run flag and the GUID key pass through encryptKey before each load and save. Counters
 * are read-modify-write: each add call loads the current value and saves it plus the change. Some
 * setters chain others, as when addPlayProcess advances the day or setIsOpenTown raises the field
 * monster level.
 */
using UnityEngine;

public class UserInfoManager : SingletonTemplete<UserInfoManager> {

	public const int QUEST_NONE = 0;
	public const int QUEST_ING = 1;
	public const int QUEST_SUCCESS = 2;

	/// <summary>
	/// Ending types double as bit flags in the per-heroine ending entry: NORMAL is 1, HAPPY is 2,
	/// and ANI_ENDING, at 3, covers both bits.
	/// </summary>
	public const int ENDING_NONE = 0;
	public const int ENDING_NORMAL = 1;
	public const int ENDING_HAPPY = 2;
	public const int ENDING_ANI_ENDING = 3;

	/// <summary>
	/// These are the base stats that updateStat adds equipment bonuses to; getAtk and getCha also
	/// return them before any stat has been saved.
	/// </summary>
	private const int DEFAULT_ATK = 1;
	private const int DEFAULT_CHA = 0;

	public void initUserData() {
		// The first-run flag uses its plain key. Once it is saved true this block is skipped, so
		// the starting town and the 1000 gold are set up once.
		if (ES2LoadForBool(Strings.USERINFO_INIT, false) == false) {
			setPlayTown(0);
			setIsOpenTown(0, true);
			addGold(1000);
			ES2.Save(true, Strings.USERINFO_INIT);
		}
	}

	public void initTown(int townIndex) {
		setIsOpenTown(townIndex, true);
		setPlayTown(townIndex);
		setPlayProcess(0);
		// No setter exists for the day counter, so it is reset by saving 0 directly.
		ES2.Save(0, encryptKey(Strings.USERINFO_PLAY_DAY));
		setClearBoss(false);

		// Six quest slots per town: for town 2, quest entries 12 through 17 are reset.
		for (int i=0; i<6; i++) {
			setQuestProcess(townIndex*6+i, 0);
		}
		
		// Love and both process counters are zeroed for heroines 0 through 8.
		for (int heroinIndex=0; heroinIndex<9; heroinIndex++) {
			ES2.Save(0, encryptKey(Strings.USERINFO_HEROIN_LOVE + heroinIndex));
			ES2.Save(0, encryptKey(Strings.USERINFO_HEROIN_DAY_PROCESS + heroinIndex));
			ES2.Save(0, encryptKey(Strings.USERINFO_HEROIN_NIGHT_PROCESS + heroinIndex));
		}
	}


	/// <summary>
	/// The four ES2LoadFor helpers share one rule: defaultValue is returned only when the key has
	/// no entry, and otherwise the stored value is loaded as the requested type.
	/// </summary>
	private int ES2LoadForInt(string key, int defaultValue) {
		if (ES2.Exists(key) == false) {
			return defaultValue;
		} else {
			return ES2.Load<int>(key);
		}
	}
	
	private float ES2LoadForFloat(string key, float defaultValue) {
		if (ES2.Exists(key) == false) {
			return defaultValue;
		} else {
			return ES2.Load<float>(key);
		}
	}
	
	private bool ES2LoadForBool(string key, bool defaultValue) {
		if (ES2.Exists(key) == false) {
			return defaultValue;
		} else {
			return ES2.Load<bool>(key);
		}
	}

	private string ES2LoadForString(string key, string defaultValue) {
		if (ES2.Exists(key) == false) {
			return defaultValue;
		} else {
			return ES2.Load<string>(key);	
		}
	}
	
	
	/// <summary>
	/// Each encrypted key is the SecurityPlayerPrefs.Encrypt output with every '/' removed. A read
	/// and a write reach the same entry only because both apply this same transformation to the
	/// same plain key.
	/// </summary>
	private string encryptKey(string key) {
		key = SecurityPlayerPrefs.Encrypt(key);
		return key.Replace("/", string.Empty);
	}


	//------------------------------
	//골드

	public int getGold() {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_GOLD), 0);
	}
	
	public void addGold(int gold) {
		// Read-modify-write: the current total plus gold is saved, so adding 200 to 1000 stores
		// 1200.
		ES2.Save(getGold() + gold, encryptKey(Strings.USERINFO_GOLD));
	}
	public void minusGold(int gold) {
		// No lower bound is applied here: 300 minus 500 stores -200.
		ES2.Save(getGold() - gold, encryptKey(Strings.USERINFO_GOLD));
	}

	//------------------------------
	//일수
	public int getPlayDay() {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_PLAY_DAY), 0);
	}

	public void addPlayDay() {
		// The event fires on the call that moves the day from 6 to 7. It is labelled with the
		// 1-based town number, so town index 0 reports Town1 Week End.
		if (getPlayDay() == 6) {
			IgaworksUnityAOS.IgaworksUnityPluginAOS.Adbrix.firstTimeExperience(string.Format("Town{0:D} Week End", getPlayTown()+1));
		}
		ES2.Save(getPlayDay() + 1, encryptKey(Strings.USERINFO_PLAY_DAY));
	}

	//------------------------------
	//진행
	public int getPlayProcess() {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_PLAY_PROCESS), 0);
	}
	
	public void addPlayProcess() {
		int currentProcess = getPlayProcess();
		// Process wraps within Integers.TOWN_PROCESS: with 4 entries, process 3 becomes 0 and the
		// play day advances; otherwise the process just increments.
		if (currentProcess + 1 >= Integers.TOWN_PROCESS.Length ) {
			ES2.Save(0, encryptKey(Strings.USERINFO_PLAY_PROCESS));
			addPlayDay();
		} else {
			ES2.Save(currentProcess + 1, encryptKey(Strings.USERINFO_PLAY_PROCESS));
		}
	}
	
	public void setPlayProcess(int index) {
		ES2.Save(index, encryptKey(Strings.USERINFO_PLAY_PROCESS));
	}
	
	public int getPlayTown() {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_PLAY_TOWN), 0);
	}
	
	public void setPlayTown(int index) {
		ES2.Save(index, encryptKey(Strings.USERINFO_PLAY_TOWN));
	}
	
	public bool getIsOpenTown(int index) {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_OPEN_TOWN + index), false);
	}
	
	public void setIsOpenTown(int index, bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_OPEN_TOWN + index));
		// Field monster level only rises: opening town 2 at level 0 sets it to 2, and opening town
		// 1 afterwards leaves it at 2. This check also runs when flag is false.
		if (getFieldMonsterLevel() < index) {
			setFieldMonsterLevel(index);
		}
	}

	public string getNickname() {
		return ES2LoadForString(encryptKey(Strings.USERINFO_NICKNAME), string.Empty);
	}

	public void setNickname(string nickname) {
		ES2.Save(nickname, encryptKey(Strings.USERINFO_NICKNAME));
	}
	
	public bool getGoldEventInfo(int index) {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_GOLD_EVENT + index), false);
	}
	
	public void setGoldEventInfo(int index, bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_GOLD_EVENT + index));
	}
	
	public bool getSoundOnOff() {
		// Sound defaults to on when nothing has been saved.
		return ES2LoadForBool(encryptKey(Strings.USERINFO_SOUND_ONOFF), true);
	}
	
	public void setSoundOnOff(bool flag) {
		
		ES2.Save(flag, encryptKey(Strings.USERINFO_SOUND_ONOFF));
	}

	public int getEquipItem(int category) {
		// A value of -1 means no item has been saved for this category.
		return ES2LoadForInt(encryptKey(Strings.USERINFO_ITEM_EQUIP + category), -1);
	}
	
	public void setEquipItem(int category, int index) {
		ES2.Save(index, encryptKey(Strings.USERINFO_ITEM_EQUIP + category));
	}
	
	public void updateStat() {
		// Stats are recomputed from scratch on each call. With two equipped items giving atk 2 and
		// 3 and cha 1 and 0, the saved stats are atk 6 and cha 1.
		int atk = DEFAULT_ATK;
		int cha = DEFAULT_CHA;
		for (int category = 0; category < (int)ItemManager.EQUIP_ITEM_CATEGORY.EQUIP_MAX; category++) {
			ItemEquip ie = ItemManager.Instance.getEquipItem(category);
			// A null from ItemManager means the category is empty, so it adds nothing.
			if (ie != null) {
				atk += ie.atk;
				cha += ie.cha;
			}
		}
		ES2.Save(atk, encryptKey(Strings.USERINFO_ATK));
		ES2.Save(cha, encryptKey(Strings.USERINFO_CHA));
	}
	
	public int getAtk() {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_ATK), DEFAULT_ATK);
	}
	
	public int getCha() {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_CHA), DEFAULT_CHA);
	}
	
	
	public int getHeroinDayProcess(int heroinIndex) {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_HEROIN_DAY_PROCESS + heroinIndex), 0);
	}
	
	public void addHeroinDayProcess(int heroinIndex) {
		int currentProcess = getHeroinDayProcess(heroinIndex);
		ES2.Save(currentProcess + 1, encryptKey(Strings.USERINFO_HEROIN_DAY_PROCESS + heroinIndex));
	}
	
	public int getHeroinNightProcess(int heroinIndex) {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_HEROIN_NIGHT_PROCESS + heroinIndex), 0);
	}
	
	public void addHeroinNightProcess(int heroinIndex) {
		int currentProcess = getHeroinNightProcess(heroinIndex);
		ES2.Save(currentProcess + 1, encryptKey(Strings.USERINFO_HEROIN_NIGHT_PROCESS + heroinIndex));
	}
	
	public int getHeroinLove(int heroinIndex) {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_HEROIN_LOVE + heroinIndex), 0);
	}
	
	public void addHeroinLove(int heroinIndex, int point) {
		int currentLove = getHeroinLove(heroinIndex);
		// point is added as given, so a negative value lowers love.
		ES2.Save(currentLove + point, encryptKey(Strings.USERINFO_HEROIN_LOVE + heroinIndex));
	}

	public int getQuestProcess(int questIndex) {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_QUEST_PROCESS + questIndex), 0);
	}

	public void setQuestProcess(int questIndex, int process) {
		ES2.Save(process, encryptKey(Strings.USERINFO_QUEST_PROCESS + questIndex));
	}

	public bool isBuyNightDate(int heroinIndex, int dayIndex) {
		// The key is built per heroine and per day: heroine 3 on day 2 uses the suffix 3_2 before
		// encryption.
		return ES2LoadForBool(encryptKey(Strings.USERINFO_BUY_NIGHT_DATE + heroinIndex + "_" + dayIndex), false);
	}

	public void setIsBuyNightDate(int heroinIndex, int dayIndex, bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_BUY_NIGHT_DATE + heroinIndex + "_" + dayIndex));
	}

	public int isEndingType(int heroinIndex) {
		// Stats are refreshed first so that charm reflects the current equipment. Charm must reach
		// the heroine's threshold before love is considered; below it the result is ENDING_NONE
		// whatever the love.
		updateStat();
		int cha = getCha();
		if (cha >= Integers.HEROIN_NEED_CHA[heroinIndex]) {
			int love = getHeroinLove(heroinIndex);
			if (love >= Integers.HEROIN_NEED_LOVE[heroinIndex]) {
				return ENDING_HAPPY;
			} else {
				return ENDING_NORMAL;
			}
		} else {
			return ENDING_NONE;
		}
	}

	public bool getEnding(int heroinIndex, int endingType) {
		// The stored int is a bit set. getEnding is true when any bit of endingType is set, so
		// asking for ANI_ENDING (3) succeeds after either a normal or a happy ending.
		int currentBitEnding = ES2LoadForInt(encryptKey(Strings.USERINFO_HAPPY_ENDING + heroinIndex), 0);
		if ((currentBitEnding & endingType) > 0) {
			return true;
		} else {
			return false;
		}
	}
	
	public void addManEnding(int heroinIndex, int endingType) {
		int currentBitEnding = ES2LoadForInt(encryptKey(Strings.USERINFO_HAPPY_ENDING + heroinIndex), 0);
		// Bits are OR-ed in and never cleared: recording NORMAL and then HAPPY leaves 3.
		ES2.Save(currentBitEnding | endingType, encryptKey(Strings.USERINFO_HAPPY_ENDING + heroinIndex));
	}

	//userinfoEndingCount
	public int getHappyEndingCount() {
		int count = 0;
		// Counts the heroines 0 through 8 whose entry has the HAPPY bit set.
		for (int i=0; i<9; i++) {
			if (getEnding(i, ENDING_HAPPY)) {
				count ++;
			}
		}
		return count;
	}

	public bool getIsOpenIllust(string filename) {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_SAVE_ILLUST+filename), false);
	}

	public void setIsOpenIllust(string filename, bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_SAVE_ILLUST+filename));
	}

	public bool getIsOpenEnding(int index) {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_SAVE_ENDING+index), false);
	}
	
	public void setIsOpenEnding(int index, bool flag) {
		
		ES2.Save(flag, encryptKey(Strings.USERINFO_SAVE_ENDING+index));
	}
	//------------------------------
	//오늘의 선물
	public string getLastPlayDate() {
		// null, not an empty string, signals that no play date has been saved.
		return ES2LoadForString(encryptKey(Strings.USERINFO_LAST_PLAY_DATE), null);
	}
	
	public void setLastPlayDate(string date) {
		ES2.Save(date, encryptKey(Strings.USERINFO_LAST_PLAY_DATE));
	}
	
	public int getTodayCheckIndex() {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_TODAY_CHECK_INDEX), 0);
	}
	
	public void addTodayCheckIndex() {
		// Cycles through the indices of Integers.GOLD_TODAY, so the last index wraps back to 0.
		if (getTodayCheckIndex() + 1 >= Integers.GOLD_TODAY.Length) {
			ES2.Save(0, encryptKey(Strings.USERINFO_TODAY_CHECK_INDEX));
		} else {
			ES2.Save(getTodayCheckIndex() + 1, encryptKey(Strings.USERINFO_TODAY_CHECK_INDEX));
		}
	}
	
	public void setTodayCheckIndex(int index) {
		ES2.Save(index, encryptKey(Strings.USERINFO_TODAY_CHECK_INDEX));
	}
	
	public bool getClearBoss() {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_CLEAR_BOSS), false);
	}
	
	public void setClearBoss(bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_CLEAR_BOSS));
	}
	
	public bool getTownClear(int townIndex) {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_TOWN_CLEAR+townIndex), false);
	}
	
	public void setTownClear(int townIndex, bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_TOWN_CLEAR+townIndex));
	}
	
	public int getQuestItemBuy(int itemIndex) {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_QUEST_ITEM_BUY+itemIndex), 0);
	}
	
	public void addQuestItemBuy(int itemIndex) {
		ES2.Save(getQuestItemBuy(itemIndex)+1, encryptKey(Strings.USERINFO_QUEST_ITEM_BUY+itemIndex));
	}
	
	public int getBoomCount() {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_BOOM_COUNT), 0);
	}
	
	public void setBoomCount(int count) {
		ES2.Save(count, encryptKey(Strings.USERINFO_BOOM_COUNT));
	}
	
	public bool getEndingKas(int index) {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_ENDING_KAS + index), false);
	}
	
	public void setEndingKas(int index, bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_ENDING_KAS + index));
	}
	
	public bool getPrologue() {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_PROLOGUE), false);
	}

	public void setPrologue(bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_PROLOGUE));
	}

	public bool getTutorial() {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_TUTORIAL), false);
	}
	
	public void setTutorial(bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_TUTORIAL));
	}

	public bool isBuyPotion(int index) {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_BUY_POTION + index), false);
	}
	
	public void setBuyPotion(int index, bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_BUY_POTION + index));
	}
	
	
	public void setFieldMonsterResponseTime(string name, float time) {
		ES2.Save(time, encryptKey(Strings.USERINFO_FM_RESPONSE_TIME+name));
	}
	
	public float getFieldMonsterResponseTime(string name) {
		// 0 is returned for a monster name that has never been saved.
		return ES2LoadForFloat(encryptKey(Strings.USERINFO_FM_RESPONSE_TIME+name), 0);
	}
	
	public void setFieldMonsterLevel(int level) {
		ES2.Save(level, encryptKey(Strings.USERINFO_FM_LEVEL));
	}
	
	public int getFieldMonsterLevel() {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_FM_LEVEL), 0);
	}
	
	public void setFieldResponseSpeed(int index) {
		ES2.Save(index, encryptKey(Strings.USERINFO_FIELD_RESPONSE_SPEED));
	}
	
	public int getFieldResponseSpeed() {
		// -1 means no selection has been saved; getFieldGoldUp uses the same default.
		return ES2LoadForInt(encryptKey(Strings.USERINFO_FIELD_RESPONSE_SPEED), -1);
	}
	
	public void setFieldGoldUp(int index) {
		ES2.Save(index, encryptKey(Strings.USERINFO_FIELD_GOLD_UP));
	}
	
	public int getFieldGoldUp() {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_FIELD_GOLD_UP), -1);
	}
	
	public string getCouponUserId() {
		return ES2LoadForString(encryptKey(Strings.USERINFO_COUPON_USERID), string.Empty);
	}
	
	public void setCouponUserId(string userId) {
		ES2.Save(userId, encryptKey(Strings.USERINFO_COUPON_USERID));
	}

	public int getUnityAdCount() {
		return ES2LoadForInt(encryptKey(Strings.USERINFO_UNITY_AD_COUNT), 0);
	}

	public void addUnityAdCount() {
		ES2.Save((getUnityAdCount() + 1), encryptKey(Strings.USERINFO_UNITY_AD_COUNT));
	}

	public void setUnityAdCount(int count) {
		ES2.Save(count, encryptKey(Strings.USERINFO_UNITY_AD_COUNT));
	}

	public void setReview(bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_REVIEW));
	}

	public bool getReview() {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_REVIEW), false);
	}

	public void setReviewCheck(bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_REVIEW_CHECK));
	}

	public bool getReviewCheck() {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_REVIEW_CHECK), false);
	}

	public void setMiddleAdCheck(bool flag) {
		ES2.Save(flag, encryptKey(Strings.USERINFO_MIDDLE_AD_CHECK));
	}
	
	public bool getMiddleAdCheck() {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_MIDDLE_AD_CHECK), false);
	}

	public void setGuid(string key) {
		// Stored under the plain key without encryptKey, so getGuid must also read it with the
		// plain key.
		ES2.Save(key, Strings.USERINFO_GUID_KEY);
	}

	public string getGuid() {
		return ES2LoadForString(Strings.USERINFO_GUID_KEY, string.Empty);
	}

	// FirstClear
	public void setFirstTownClear(int townIndex, bool flag) {
		// Each town index has its own first-clear flag, kept apart from the setTownClear entry.
		ES2.Save (flag, encryptKey (Strings.USERINFO_FIRST_CLEAR + townIndex));
	}

	public bool getFirstTownClear(int townIndex) {
		return ES2LoadForBool(encryptKey(Strings.USERINFO_FIRST_CLEAR + townIndex), false);
	}
}
