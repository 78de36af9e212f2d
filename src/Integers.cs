/*
 * Holds fixed tuning values and lookup tables as constants and static readonly arrays. The array
 * references cannot be reassigned, but their elements can still be changed at runtime. Most tables
 * are read by position, so their lengths have to match the ranges of the indexes that read them.
 */
using UnityEngine;

public struct Integers {


	public const int ASSETBUNDLE_VERSION = 2; 
	public const int ZERO = 0;
	public const int ONE = 1;
	public const int DAY = 0;
	public const int NIGHT = 1;
	public const int DAY_MAX = 15;
	public const int TOWN_MAX = 3;

	public const int HEROIN_QUEST_LOVE = 10;
	public const int HEROIN_NIGHT_LOVE = 5;
	public const int GOLD_BOOM = 2000;
	public const int GOLD_POTION = 3000;
	public const int GOLD_UNITY_AD = 300;
	public const int GOLD_KAS = 300;
	public const int GOLD_REVIEW = 500;

	public const int BOOM_COUNT = 5;

	public const int XML_TYPE_TALK = 1;
	public const int XML_TYPE_CHOICE = 2;
	public const int XML_TYPE_QUEST_START = 3;
	public const int XML_TYPE_QUEST_END = 4;
	public const int XML_TYPE_ILLUST = 5;
	public const int XML_TYPE_CUT = 10;
	public const int XML_TYPE_DREAM_START = 11;
	public const int XML_TYPE_DREAM_MESSAGE = 12;
	public const int XML_TYPE_DREAM_END = 13;
	public const int XML_TYPE_NIGHT_DATE = 15;
	public const int XML_TYPE_ANIMATION_START = 20;
	public const int XML_TYPE_ANIMATION_END = 21;

	public const int MAX_HEROIN_DAY = 15;
	public const int MAX_HEROIN_NIGHT = 7;
	public const int MAX_ATK = 100;
	public const int MAX_CHA = 50;
	public const int MAX_LOVE = 100;
	public const int AD_TOUCH = 10;

	public const int ALBAR_GOLD = 5;

	public static readonly int[] TOWN_PROCESS = {0, 0, 0, 1};
	/// <summary>
	/// Both HEROIN_NEED tables have nine entries.
	/// </summary>
	public static readonly int[] HEROIN_NEED_CHA = {5, 9, 13, 15, 19, 23, 25, 35, 45};
	public static readonly int[] HEROIN_NEED_LOVE = {40, 55, 70, 50, 65, 80, 60, 75, 90};

	/// <summary>
	/// Both INAPP tables have three entries.
	/// </summary>
	public static readonly int[] INAPP_GOLD = {50000, 10000, 300000};
	public static readonly int[] INAPP_WON = {5000, 10000, 30000};

	public static readonly int[] GOLD_BOSS = {1000, 2000, 3000};
	public static readonly int[] GOLD_EVENT = {500, 500, 500, 500, 500};
	/// <summary>
	/// There are fifteen entries, one for each day up to DAY_MAX; every fifth entry is larger, and
	/// the last is 2000.
	/// </summary>
	public static readonly int[] GOLD_TODAY = {	500, 500, 500, 500, 1000, 
												500, 500, 500, 500, 1000, 
												500, 500, 500, 500, 2000};
	public static readonly int[] GOLD_NIGHT_DATE = {300, 400, 500};
	/// <summary>
	/// This is a 3 by 6 table of ints.
	/// </summary>
	public static readonly int[,] POSITION_QUEST_ICON =  {{-91, -87, -41, -87, -91, -87}
														 ,{-72, -87, -53, -87, -83, -64}
														 ,{-68, -87, -96, -87, -55, -102}}; 
	/// <summary>
	/// There are three entries, as in GOLD_BOSS.
	/// </summary>
	public static readonly int[] BOSS_HP = {15000, 75000, 300000};
	
	
	/// <summary>
	/// The FIELD_* tables are indexed by the field monster level, from 0 to 2. At level 0 the
	/// hidden chance is 0, so its hidden gold of 0 is never paid.
	/// </summary>
	public static readonly int[] FIELD_MONSTER_HP = {100, 300, 500};
	public static readonly int[] FIELD_MONSTER_GOLD = {3, 5, 7};
	public static readonly int[] FIELD_HIDDEN_MONSTER_P = {0, 5, 5};
	public static readonly int[] FIELD_HIDDEN_MONSTER_GOLD = {0, 20, 50};

	/// <summary>
	/// These are seconds counted down with Time.deltaTime, so they are floats; every level waits 7
	/// seconds before any item reduction.
	/// </summary>
	public static readonly float[] FIELD_MONSTER_RESPONE_TIME = {7, 7, 7};

}
