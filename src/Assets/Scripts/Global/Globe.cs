//全局常量和枚举
public class Globe
{
	//浮点数比较用的零
	public const float FLOAT_ZERO = 0.000001f;

	//商店每页获取的商品数量
	public const int SHOP_ITEMS_GET = DataConfig.ITEMS_NUM_GET_FROM_SERVER;

	//货币图标
	public const string COIN_PIC_NAME = "Common_Coin";

	public const string DIAMOND_PIC_NAME = "Common_Diamond";

	public const string HONOR_PIC_NAME = "Common_Honor";

	public const string CARD_PIC_NAME = "Common_Card";

	/// <summary>
	/// The members have no explicit values, so they count up from 0 in order: DEFAULT is 0 and
	/// CHARACTER is 6. Inserting a member shifts every value after it.
	/// </summary>
	public enum ICON_TYPE
	{
		ICON_TYPE_DEFAULT,
		ICON_TYPE_SKILL,
		ICON_TYPE_ITEM,
		ICON_TYPE_PLAYER,
		ICON_TYPE_PLAYER_PORTRAIT,
		ICON_TYPE_NPC_PORTRAIT,
		ICON_TYPE_CHARACTER,
	}

	//货币类型，同DataConfig.BALANCE_TYPE_*
	public enum CURRENCY_TYPE
	{
		/// <summary>
		/// Each value is taken from a DataConfig balance constant, so a cast between an int balance
		/// type and this enum keeps the same number.
		/// </summary>
		CURRENCY_COIN = DataConfig.BALANCE_TYPE_COIN,
		CURRENCY_DIAMOND = DataConfig.BALANCE_TYPE_DIAMOND,
		CURRENCY_HORNOUR = DataConfig.BALANCE_TYPE_HORNOR,
		CURRENCY_CARD = DataConfig.BALANCE_TYPE_CARD,
	}

	//商品类型，同DataConfig.SHOP_TYPE_*
	public enum PRODUCT_TYPE
	{
		/// <summary>
		/// As with CURRENCY_TYPE, the values mirror DataConfig shop types, so an int shop type
		/// casts straight to this enum.
		/// </summary>
		PRODUCT_TYPE_PACKAGE = DataConfig.SHOP_TYPE_PACKAGE,
		PRODUCT_TYPE_MATERIAL = DataConfig.SHOP_TYPE_MATERIAL,
		PRODUCT_TYPE_MAGIC = DataConfig.SHOP_TYPE_MAGIC,
		PRODUCT_TYPE_HORNOR = DataConfig.SHOP_TYPE_HORNOR,
	}

	public enum ERROR_TYPE
	{
		ERROR_TYPE_OK = 0,
	}

	public enum Gender
	{
		/// <summary>
		/// Values come from DataConfig's sex constants, so casts keep the stored number.
		/// </summary>
		GENDER_MALE = DataConfig.SEX_MALE,
		GENDER_FEMALE = DataConfig.SEX_FEMALE,
	}

	//男神榜，女神榜
	public enum IdolRankType
	{
		RANK_BOY = 1,
	}

	//金矿状态
	public enum OreStatus
	{
		LOCKED = 0,			//未开启
		OPEN = 1,			//可开启
		NOT_EXPLOIT = 2,	//未开采
		EXPLOIT_CD = 3,		//开采CD
		LEVEL_UP_CD = 4,	//升级CD
	}

	//宝石插槽锁定原因
	public enum GRID_LOCKED_REASON
	{
		GRID_LOCKED_REASON_LEVEL = 1,		//等级不够
		GRID_LOCKED_REASON_NOT_OPEN = 2,	//需用材料开启
	}

	//装备类型
	public enum EquipType
	{
		EQUIP_TYPE_GEM = 1,
	}
}
