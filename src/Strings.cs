/// <summary>
/// Player-facing texts, formats, sprite and asset names, and save-key prefixes.
/// </summary>
public static class Strings
{
	public const string KEY_OBJECT = "talk_object";

	public const string TITLE_WORLDMAP = "월드맵";
	public const string TITLE_INVENTORY = "인벤토리";
	public const string TITLE_SHOP = "상점";
	public const string TITLE_FIELD = "필드";
	public const string TITLE_DUNGEON = " 던전";
	public const string TITLE_EQUIP_CHECK = "장비 점검";
	public const string TITLE_LOVE_CHECK = "호감도 확인";
	public const string TITLE_QUEST_LIST = "퀘스트 목록";
	public const string TITLE_ALbUM = "앨범";
	/// <summary>
	/// One title per town, indexed 0 to 2 like ATLAS_HEROIN, IMAGES_TOWN_BACKGROUND and
	/// IMAGES_TOWN_LOCK.
	/// </summary>
	public static readonly string[] TITLE_TOWN = { "아르테 마을", "벨로나 항구", "루멘 왕도" };

	/// <summary>
	/// The MENT_ texts are messages shown to the player. {0} and {1} are string.Format
	/// placeholders, and \n breaks the line in a label.
	/// </summary>
	public const string MENT_GIVE_GOLD = "{0} 골드를 받았습니다!";
	public const string MENT_LOW_GOLD = "골드가 부족합니다.\n무료 충전소에서 골드를 모으시겠습니까?";
	public const string MENT_UNITY_AD = "오늘은 더 이상 동영상을 볼 수 없습니다.\n내일 다시 찾아 주세요.";
	public const string MENT_NICKNAME_INPUT_ERROR = "닉네임을 입력해 주세요.";
	public const string MENT_NICKNAME_CHANGE = "닉네임이 '{0}'(으)로 바뀌었습니다.";
	public const string MENT_REVIEW = "용사님의 모험이 즐거우신가요?\n리뷰로 용사님의 이야기를 들려주세요!";
	public const string MENT_TURN_OFF = "시간을 흘려보내시겠습니까?";
	public const string MENT_CANT_JOIN_TALK = "15일이 지났어... 이제는 던전에 가야 할 때야!";
	public const string MENT_CANT_JOIN_DUNGEON = "아직 던전에 들어갈 때가 아니야. 16일째부터 들어갈 수 있어.";
	public const string MENT_JOIN_DUNGEON = "던전에 들어가시겠습니까?\n보스를 쓰러뜨리면 엔딩을 볼 수 있습니다.";
	public const string MENT_JOIN_DUNGEON2 = "이미 보스를 쓰러뜨렸습니다.\n엔딩을 보시겠습니까? (취소하면 던전에 들어갑니다)";
	public const string MENT_DUNGEON_EXIT = "던전에서 나가시겠습니까?";
	public const string MENT_CLEAR_DUNGEON = "보스를 쓰러뜨렸습니다!\n보상으로 {0} 골드를 받았습니다.";
	public const string MENT_CLEAR_DUNGEON2 = "보스를 다시 쓰러뜨렸습니다!";
	/// <summary>
	/// {0} is a bomb count and {1} a gold price.
	/// </summary>
	public const string MENT_BOOM_BUY = "폭탄이 없습니다.\n폭탄 {0}개를 {1} 골드에 사시겠습니까?";
	public const string MENT_TALK_EXIT = "대화를 그만두고 나가시겠습니까?";
	public const string MENT_NIGHT_DATE_EXIT = "밤 데이트를 포기하고 돌아가시겠습니까?";
	/// <summary>
	/// {0} is an item name.
	/// </summary>
	public const string MENT_ITEM_BUY_CONFIRM = "{0}을(를) 구입하시겠습니까?";
	public const string MENT_QUEST_ITEM_NOT_HAVE = "{0}이(가) 없습니다.\n상점에서 먼저 구입해 주세요.";
	public const string MENT_WORLDMAP_RESTART = "새 마을로 떠나면 지금 마을의 진행이 처음부터 다시 시작됩니다.\n떠나시겠습니까?";
	public const string MENT_WORLDMAP_TOWNLOCK = "아직 갈 수 없는 마을입니다.\n앞 마을의 보스를 먼저 쓰러뜨리세요.";
	public const string MENT_ENDING_HAPPY = "해피 엔딩 예상";
	public const string MENT_ENDING_NORMAL = "노멀 엔딩 예상 (호감도 부족)";
	public const string MENT_ENDING_EQUIP = "매력 부족 (장비를 강화하세요)";
	public const string MENT_ENDING_NONE = "엔딩 불가 (매력과 호감도 부족)";
	/// <summary>
	/// Four ending texts. Four ending buttons are built by IllustEndingScene and listed in
	/// IMAGES_ENDING_BUTTON.
	/// </summary>
	public static readonly string[] MENT_ENDING = {
		"결국 아무와도 맺어지지 못한 용사는 홀로 던전으로 떠났습니다...",
		"몇몇 아가씨의 마음을 얻은 용사, 그래도 던전은 여전히 무섭습니다.",
		"마을마다 소문난 바람둥이 용사! 던전보다 연애가 더 어려웠습니다.",
		"아홉 아가씨 모두의 마음을 얻은 전설의 용사가 탄생했습니다!"
	};
	/// <summary>
	/// Four shop lines.
	/// </summary>
	public static readonly string[] MENT_SHOP = {
		"어서 오게, 젊은 용사! 던전에는 언제 갈 건가?",
		"선물은 마음이 담겨야 효과가 있는 법이지.",
		"요즘 마을 아가씨들이 자네 이야기를 하더군.",
		"물건은 넉넉하니 천천히 둘러보게."
	};

	/// <summary>
	/// {0} is a day number and {1} one of DAY_NIGHT.
	/// </summary>
	public const string FORMAT_DAY = "{0}일째 {1}";
	public const string FORMAT_TODAY_LABEL = "{0}일";
	public const string FORMAT_LEVEL = "Lv.{0}";
	/// <summary>
	/// string.Format(FORMAT_HEROIN_XML_DAY, 2, 5) gives "girl2_day5"; the night format works the
	/// same way.
	/// </summary>
	public const string FORMAT_HEROIN_XML_DAY = "girl{0}_day{1}";
	public const string FORMAT_HEROIN_XML_NIGHT = "girl{0}_night{1}";
	public static readonly string[] DAY_NIGHT = { "낮", "밤" };

	/// <summary>
	/// Nine heroines, three per town. HEROIN_LAVELS and IMAGES_QUEST_LIST_BG are indexed in the
	/// same order.
	/// </summary>
	public static readonly string[] HEROIN_NAMES = { "리나", "세라", "미아", "엘리", "카렌", "소피아", "루시", "이리스", "아리아" };
	/// <summary>
	/// Each entry carries one requirement number, at the index of HEROIN_NAMES it belongs to.
	/// </summary>
	public static readonly string[] HEROIN_LAVELS = { "필요 매력 5", "필요 매력 9", "필요 매력 13", "필요 매력 15", "필요 매력 19", "필요 매력 23", "필요 매력 25", "필요 매력 35", "필요 매력 45" };
	public static readonly string[] IMAGES_QUEST_LIST_BG = { "quest_list_girl1", "quest_list_girl2", "quest_list_girl3", "quest_list_girl4", "quest_list_girl5", "quest_list_girl6", "quest_list_girl7", "quest_list_girl8", "quest_list_girl9" };
	public static readonly string[] ATLAS_HEROIN = { "atlas_heroin_town1", "atlas_heroin_town2", "atlas_heroin_town3" };
	public static readonly string[] IMAGES_TOWN_BACKGROUND = { "images/bg_town1", "images/bg_town2", "images/bg_town3" };
	public static readonly string[] IMAGES_TOWN_LOCK = { "btn_map_town1_lock", "btn_map_town2_lock", "btn_map_town3_lock" };
	/// <summary>
	/// Indexed [town, button], 3 by 6, with columns in the order dungeon, girl1 to girl3, shop,
	/// field. The dungeon sprite is the same in every row.
	/// </summary>
	public static readonly string[,] IMAGES_TOWN_BUTTON = {
		{ "btn_map_dungeon", "btn_town1_girl1", "btn_town1_girl2", "btn_town1_girl3", "btn_town1_shop", "btn_town1_field" },
		{ "btn_map_dungeon", "btn_town2_girl1", "btn_town2_girl2", "btn_town2_girl3", "btn_town2_shop", "btn_town2_field" },
		{ "btn_map_dungeon", "btn_town3_girl1", "btn_town3_girl2", "btn_town3_girl3", "btn_town3_shop", "btn_town3_field" }
	};
	/// <summary>
	/// Three tabs, matching the Length of mTabButtons in InventoryScene; the selected and off
	/// arrays share indexes.
	/// </summary>
	public static readonly string[] IMAGES_INVENTORY_TAB_SEL = { "btn_p14_tab1_sel", "btn_p14_tab2_sel", "btn_p14_tab3_sel" };
	public static readonly string[] IMAGES_INVENTORY_TAB_OFF = { "btn_p14_tab1_off", "btn_p14_tab2_off", "btn_p14_tab3_off" };
	public static readonly string[] IMAGES_ENDING_BUTTON = { "btn_p16_ending1", "btn_p16_ending2", "btn_p16_ending3", "btn_p16_ending4" };
	/// <summary>
	/// Thirteen entries: nine heroine illustrations, then four final ones. IllustEndingScene sizes
	/// its illustration buttons by this length.
	/// </summary>
	public static readonly string[] IMAGES_ILLUST = {
		"illust_girl1", "illust_girl2", "illust_girl3", "illust_girl4", "illust_girl5", "illust_girl6", "illust_girl7", "illust_girl8", "illust_girl9",
		"illust_final1", "illust_final2", "illust_final3", "illust_final4"
	};
	/// <summary>
	/// Indexed like IMAGES_ILLUST.
	/// </summary>
	public static readonly string[] IMAGES_ILLUST_BUTTON = {
		"btn_illust_girl1", "btn_illust_girl2", "btn_illust_girl3", "btn_illust_girl4", "btn_illust_girl5", "btn_illust_girl6", "btn_illust_girl7", "btn_illust_girl8", "btn_illust_girl9",
		"btn_illust_final1", "btn_illust_final2", "btn_illust_final3", "btn_illust_final4"
	};

	/// <summary>
	/// town is zero-based: DOWNLOAD_LIST(0) gives "town1_heroin" and "town1_illust". A new array is
	/// built on every call.
	/// </summary>
	public static string[] DOWNLOAD_LIST(int town)
	{
		return new string[] { "town" + (town + 1) + "_heroin", "town" + (town + 1) + "_illust" };
	}

	/// <summary>
	/// Save keys. Those ending in an underscore are prefixes; the others are full keys.
	/// </summary>
	public const string USERINFO_INIT = "userinfo_init";
	public const string USERINFO_GUID_KEY = "userinfo_guid";
	public const string USERINFO_GOLD = "userinfo_gold";
	public const string USERINFO_PLAY_DAY = "userinfo_play_day";
	public const string USERINFO_PLAY_PROCESS = "userinfo_play_process";
	public const string USERINFO_PLAY_TOWN = "userinfo_play_town";
	/// <summary>
	/// A prefix, like every key below that ends in an underscore.
	/// </summary>
	public const string USERINFO_OPEN_TOWN = "userinfo_open_town_";
	public const string USERINFO_NICKNAME = "userinfo_nickname";
	public const string USERINFO_GOLD_EVENT = "userinfo_gold_event_";
	public const string USERINFO_SOUND_ONOFF = "userinfo_sound_onoff";
	public const string USERINFO_ITEM_EQUIP = "userinfo_item_equip_";
	public const string USERINFO_ATK = "userinfo_atk";
	public const string USERINFO_CHA = "userinfo_cha";
	public const string USERINFO_HEROIN_DAY_PROCESS = "userinfo_heroin_day_process_";
	public const string USERINFO_HEROIN_NIGHT_PROCESS = "userinfo_heroin_night_process_";
	public const string USERINFO_HEROIN_LOVE = "userinfo_heroin_love_";
	public const string USERINFO_QUEST_PROCESS = "userinfo_quest_process_";
	public const string USERINFO_BUY_NIGHT_DATE = "userinfo_buy_night_date_";
	public const string USERINFO_HAPPY_ENDING = "userinfo_happy_ending_";
	public const string USERINFO_SAVE_ILLUST = "userinfo_save_illust_";
	public const string USERINFO_SAVE_ENDING = "userinfo_save_ending_";
	public const string USERINFO_LAST_PLAY_DATE = "userinfo_last_play_date";
	public const string USERINFO_TODAY_CHECK_INDEX = "userinfo_today_check_index";
	public const string USERINFO_CLEAR_BOSS = "userinfo_clear_boss";
	public const string USERINFO_TOWN_CLEAR = "userinfo_town_clear_";
	public const string USERINFO_FIRST_CLEAR = "userinfo_first_clear_";
	public const string USERINFO_QUEST_ITEM_BUY = "userinfo_quest_item_buy_";
	public const string USERINFO_BOOM_COUNT = "userinfo_boom_count";
	public const string USERINFO_ENDING_KAS = "userinfo_ending_kas_";
	public const string USERINFO_PROLOGUE = "userinfo_prologue";
	public const string USERINFO_TUTORIAL = "userinfo_tutorial";
	public const string USERINFO_BUY_POTION = "userinfo_buy_potion_";
	public const string USERINFO_FM_RESPONSE_TIME = "userinfo_fm_response_time_";
	public const string USERINFO_FM_LEVEL = "userinfo_fm_level";
	public const string USERINFO_FIELD_RESPONSE_SPEED = "userinfo_field_response_speed";
	public const string USERINFO_FIELD_GOLD_UP = "userinfo_field_gold_up";
	public const string USERINFO_COUPON_USERID = "userinfo_coupon_userid";
	public const string USERINFO_UNITY_AD_COUNT = "userinfo_unity_ad_count";
	public const string USERINFO_REVIEW = "userinfo_review";
	public const string USERINFO_REVIEW_CHECK = "userinfo_review_check";
	public const string USERINFO_MIDDLE_AD_CHECK = "userinfo_middle_ad_check";
}
