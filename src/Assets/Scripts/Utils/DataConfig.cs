/*
 * Holds shared numeric and string codes for data states, mail, notices, background updates, shops,
 * currencies, matches, platforms, rewards, item types and screen sizes. Every member is a
 * compile-time constant or a nested enum, so the class keeps no state and needs no instance or
 * call order. Callers compare their own integers against these values. Several groups reuse the
 * same numbers, so a value only has meaning next to the field it came from.
 */
using UnityEngine;

public class DataConfig
{
	/// <summary>
	/// Default enum numbering gives CLEAN 0, DIRTY 1 and REFRESH_FAILED 2, so a zero-initialised
	/// DATA_STATE field reads as CLEAN.
	/// </summary>
	public enum DATA_STATE
	{
		CLEAN,
		DIRTY,
		REFRESH_FAILED
	}

	public const int USER_MAIL_UNREAD = 0;

	public const int USER_MAIL_READ = 1;

	public const int USER_NOTICE_NO_POP = 0;

	public const int USER_NOTICE_POP = 1;

	public const int USER_ANNOUNCEMENT_ACTIVITY = 1;

	public const int USER_ANNOUNCEMENT_UPDATE = 2;

	/// <summary>
	/// Holds the same value, 1, as INSTANCE_EASY_MODE further down, so the two compare equal
	/// wherever either is used.
	/// </summary>
	public const int INSTANCE_MODE_EASY = 1;

	/// <summary>
	/// The background update codes are not contiguous: 6 and 9 have no name here, and the mail and
	/// announcement codes jump to 105 and 106.
	/// </summary>
	public const int BGUPDATE_PLAYER_INFO = 1;

	public const int BGUPDATE_PLANT = 2;

	public const int BGUPDATE_MAGIC = 3;

	public const int BGUPDATE_MATERIAL = 4;

	public const int BGUPDATE_WAREHOUSE_TEMP = 5;

	public const int BGUPDATE_TASK_COMPLETE = 7;

	public const int BGUPDATE_TASK_NEW = 8;

	public const int BGUPDATE_AWARD_FINISH = 10;

	public const int BGUPDATE_GEM_LIST = 11;

	public const int BGUPDATE_MAIL = 105;

	public const int BGUPDATE_ANNOUNCEMENT = 106;

	public const int PLAYER_VIP_ENABLE = 1;

	public const int PLANT_UPGRADE = 1;

	public const int PLANT_REACH_MAX_LEVEL = 1;

	public const int MAX_STAGE_NUM = 10;

	public const int INSTANCE_EASY_MODE = 1;

	public const int INSTANCE_NOT_BOSS = 0;

	public const int INSTANCE_SMALL_BOSS = 1;

	public const int INSTANCE_BIG_BOSS = 2;

	public const int INSTANCE_OPEN = 1;

	/// <summary>
	/// These are two database file names; this class does not choose between them.
	/// </summary>
	public const string BASE_DB_FILENAME = "base.db";

	public const string BASE_DB_FILENAME_IOS = "base_ios.db";

	public const int SKILL_NATURE_INIITATIVE = 1;

	public const int SKILL_NATURE_PASSIVE = 2;

	public const int SKILL_NATURE_ALL = 3;

	public const int BALANCE_TYPE_COIN = 1;

	public const int BALANCE_TYPE_DIAMOND = 2;

	public const int BALANCE_TYPE_HORNOR = 3;

	public const int BALANCE_TYPE_CARD = 4;

	public const int SHOP_TYPE_PACKAGE = 1;

	public const int SHOP_TYPE_MATERIAL = 2;

	public const int SHOP_TYPE_MAGIC = 3;

	public const int SHOP_TYPE_HORNOR = 4;

	/// <summary>
	/// PVP_EQUAL shares 0 with PVP_BE_ATTACKED, so a result code and an attack-direction code
	/// cannot be told apart by value alone.
	/// </summary>
	public const int PVP_EQUAL = 0;

	public const int PVP_WIN = 1;

	public const int PVP_LOST = 2;

	public const int PVP_BE_ATTACKED = 0;

	public const int PVP_ATTACK = 1;

	public const int MAX_PVP_PLAYER_NUM = 5;

	public const int DEFAULT_BACKGROUND_ID = 1;

	public const int MONEY_TYPE_UC = 100;

	public const int MONEY_TYPE_ALIPAY = 101;

	public const int MONEY_TYPE_DOWNLE = 104;

	public const string KEY_DL_RECHARGE_PARMSTR = "dl_recharge_parmstr";

	public const int PLANT_ARRAY_TYPE_SIGNAL = 1;

	public const int PLANT_ARRAY_TYPE_SIGNAL_NO_LIMIT = 2;

	public const int PLANT_ARRAY_TYPE_ALL = 3;

	public const int MATCH_NOT_ENROLL = 0;

	public const int MATCH_ENROLL = 1;

	public const int MATDCH_NOT_ALLOW_ENROLL = 0;

	public const int MATCH_ALLOW_ENROLL = 1;

	public const int MATCH_STATE_NOT_BEGIN = 0;

	public const int MATCH_STATE_MATCHING = 1;

	public const int MATCH_STATE_END_NOT_PRIZE = 2;

	public const int MATCH_STATE_PRIZE_END = 3;

	public const int MATCH_STATE_CANCEL = 4;

	public const int MATCH_STATE_CANCEL_BACK_COIN = 5;

	public const int MATCH_SET_PLANT_ARRAY_ENROLL = 0;

	public const int MATCH_SET_PLANT_ARRAY_CHANGE_PLANT = 1;

	public const int MATCH_ICON_TYPE_PLAYER = 1;

	public const int MATCH_ICON_TYPE_PLANT = 2;

	public const int PLANT_FAMILY_WIND = 1;

	public const int PLANT_FAMILY_FIRE = 2;

	public const int PLANT_FAMILY_WATER = 3;

	public const int PLANT_FAMILY_GOD = 4;

	public const int PLANT_FAMILY_SPIRIT = 5;

	public const int PLANT_FAMILY_COMMON = 0;

	public const int ITEMS_NUM_GET_FROM_SERVER = 99;

	public const int PLANT_DAMAGE_TYPE_PHYSICAL = 1;

	public const int PLANT_DAMAGE_TYPE_MAGIC = 2;

	public const int PLANT_DAMAGE_TYPE_ALL = 3;

	public const int SKILL_DAMAGE_TYPE_PHYSICAL = 1;

	public const int SKILL_DAMAGE_TYPE_MAGIC = 2;

	public const int SKILL_DAMAGE_TYPE_FIXED = 3;

	public const int SKILL_DAMAGE_TYPE_BUFF = 4;

	public const int SKILL_DAMAGE_ATTACK = 5;

	public const int MAGIC_TYPE_PATCH = 7;

	public const int LOTTERY_STATUS_CLOSE = 0;

	public const int LOTTERY_STATUS_OPEN = 1;

	/// <summary>
	/// Platform ids are not in numeric order and are separate from the money type codes; for
	/// example, PLATFORM_UC is 5 while MONEY_TYPE_UC is 100.
	/// </summary>
	public const int PLATFORM_XIAOMI = 15;

	public const int PLATFORM_UC = 5;

	public const int PLATFORM_APPCHINA = 16;

	public const int PLATFORM_360 = 17;

	public const int PLATFORM_91 = 3;

	public const int PLATFORM_IOS = 20;

	public const int PLATFORM_IOS_91 = 19;

	public const int PLATFORM_PP = 23;

	public const int PLATFORM_Lenovo = 29;

	public const int PLATFORM_LeGang = 27;

	public const int MONEY_TYPE_SKY = 110;

	public const int MONEY_TYPE_IOS = 10;

	public const int PLATFORM_CMGE = 13;

	public const int FREE_TIME_TYPE_LOTTERY = 2;

	public const int ACTIVITY_OPEN = 1;

	/// <summary>
	/// The background base size exceeds the base screen size by 100 in width and 20 in height, a
	/// width ratio of 900/800 = 1.125 and a height ratio of 500/480 ≈ 1.04.
	/// </summary>
	public const int BASE_BG_SCREEN_WIDTH = 900;

	public const int BASE_BG_SCREEN_HEIGHT = 500;

	public const int BASE_SCREEN_WIDTH = 800;

	public const int BASE_SCREEN_HEIGHT = 480;

	/// <summary>
	/// The award status groups use different encodings. Here 0 means taken and -1 means not taken,
	/// the AWARD_ group uses 1 for taken, and the novice group uses 1 to 3. Compare each status
	/// only against its own group.
	/// </summary>
	public const int PRIZE_AWARD_GETTED = 0;

	public const int PRIZE_AWARD_NOT_GETTED = -1;

	public const int AWARD_NOT_ARRIVE = -1;

	public const int AWARD_NOT_GETED = 0;

	public const int AWARD_GETED = 1;

	public const int NOVICE_AND_TREASURE_AWARD_GETED = 1;

	public const int NOVICE_AND_TREASURE_AWARD_NOT_GETED = 2;

	public const int NOVICE_AND_TREASURE_AWARD_NOT_ARRIVE = 3;

	public const int ACTIVITY_TREASURE_STATE_CLOSE = 0;

	public const int ACTIVITY_TREASURE_STATE_OPEN_AND_NOT_BUY = 1;

	public const int ACTIVITY_TREASURE_STATE_OPEN_AND_BUY = 2;

	public const int SEX_UNKOWN = 0;

	public const int SEX_MALE = 1;

	public const int SEX_FEMALE = 2;

	/// <summary>
	/// Item type codes run contiguously from 0 to 14, so a value outside that range matches none of
	/// them.
	/// </summary>
	public const int PRODUCT = 0;

	public const int MONEY = 1;

	public const int DIAMOND = 2;

	public const int PLANT = 3;

	public const int MAGIC = 4;

	public const int MATERIAL = 5;

	public const int PACKAGE = 6;

	public const int HONOR_POINT = 7;

	public const int DAILY_TASK_POINT = 8;

	public const int EXP = 9;

	public const int REAL_GOODS = 10;

	public const int PET_CARD = 11;

	public const int PHYSICAL = 12;

	public const int ROSE = 13;

	public const int GEM = 14;

	/// <summary>
	/// Online is 1 and offline is 0, so a zero-initialised state reads as offline.
	/// </summary>
	public const int FRIEND_STATE_IS_ONLINE = 1;

	public const int FRIEND_STATE_IS_NOT_ONLINE = 0;
}
