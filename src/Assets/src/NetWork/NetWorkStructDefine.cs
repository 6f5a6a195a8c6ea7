/*
 * Declares plain data classes in which every public field carries a JR_Field attribute from
 * TaltaNex.Network with an integer index. The classes have no methods. They link only by
 * composition: one class embeds another, or a List of another, such as a rank entry wrapping a
 * PlayerRankListInfo or a round carrying a List<BattleInfo>. Index numbering restarts in each
 * class and begins at 0, 1 or 20 depending on the class, so an index only means something together
 * with its class. No class shares state with another, and none needs calls in a set order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Network;

//武林风云榜数据结构
public class PlayerRankListInfo
{
    /// <summary>
    /// Indices here run 1 to 7 without gaps. In every class of this file no two fields share an
    /// index, so a new field should take an index not yet used in its class.
    /// </summary>
    [JR_Field(fieldIndex = 1)]
    public int playerInfoId = 0;
    [JR_Field(fieldIndex = 2)]
    public int userIconId = 0;
    /// <summary>
    /// String fields have no initializer, so a freshly constructed instance holds null here, while
    /// the numeric fields start at 0.
    /// </summary>
    [JR_Field(fieldIndex = 3)]
    public string nickName;
    [JR_Field(fieldIndex = 4)]
    public short playerLevel = 0;
    [JR_Field(fieldIndex = 5)]
    public byte playerGender = 0;
    [JR_Field(fieldIndex = 6)]
    public string city;
    [JR_Field(fieldIndex = 7)]
    public byte camp = 0;
}

//调戏
public class StrangePlayerInfo
{
    /// <summary>
    /// Numbering in this class begins at 20 and runs to 25. The same playerInfoId field sits at
    /// index 1 in PlayerInfo, so indices cannot be copied between the two classes.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public int playerInfoId = 0;
    [JR_Field(fieldIndex = 21)]
    public string nickName;
    /// <summary>
    /// This icon value is a short (-32768 to 32767), whereas PlayerRankListInfo.userIconId is an
    /// int. Copying an int icon id of 40000 into this field would not fit without a cast that wraps
    /// it to -25536.
    /// </summary>
    [JR_Field(fieldIndex = 22)]
    public short headIcon;
    [JR_Field(fieldIndex = 23)]
    public byte gender = 0;
    [JR_Field(fieldIndex = 24)]
    public short playerLevel = 0;
    [JR_Field(fieldIndex = 25)]
    public short vipLevel = 0;
}

//玩家信息
public class PlayerInfo
{
    [JR_Field(fieldIndex = 1)]
    public int playerInfoId = 0;
    [JR_Field(fieldIndex = 2)]
    public string nickname;
    [JR_Field(fieldIndex = 3)]
    public byte gender = 0;
    [JR_Field(fieldIndex = 4)]
    public short headIcon;
    [JR_Field(fieldIndex = 5)]
    public byte chatBlocked = 0;
    [JR_Field(fieldIndex = 6)]
    public short level = 0;
    [JR_Field(fieldIndex = 7)]
    public int exp = 0;
    /// <summary>
    /// effortExp and expGap have no initializer, yet as ints they still start at 0. The explicit "=
    /// 0" on neighbouring fields makes no difference to a new instance.
    /// </summary>
    [JR_Field(fieldIndex = 8)]
    public int effortExp;
    [JR_Field(fieldIndex = 9)]
    public int expGap;
    [JR_Field(fieldIndex = 10)]
    public int winRound = 0;
    [JR_Field(fieldIndex = 11)]
    public int equalRound = 0;
    [JR_Field(fieldIndex = 12)]
    public int loseRound = 0;
    /// <summary>
    /// billingMoney, diamond and petCard are uint, which spans 0 to 4,294,967,295. In C#'s default
    /// unchecked context, subtracting past zero wraps: 5u - 6u yields 4,294,967,295. Adding a uint
    /// to an int promotes the result to long.
    /// </summary>
    [JR_Field(fieldIndex = 13)]
    public uint billingMoney = 0;
    [JR_Field(fieldIndex = 14)]
    public uint diamond = 0;
    [JR_Field(fieldIndex = 15)]
    public byte camp = 0;
    [JR_Field(fieldIndex = 16)]
    public short vipLevel = 0;
    [JR_Field(fieldIndex = 17)]
    public byte vipEnable = 0;
    [JR_Field(fieldIndex = 18)]
    public int honorPoint = 0;
    [JR_Field(fieldIndex = 19)]
    public uint petCard = 0;
    [JR_Field(fieldIndex = 20)]
    public short physical = 0;
    /// <summary>
    /// maxhp is an int while physical and maxphysical are shorts, so the physical pair is limited
    /// to 32767.
    /// </summary>
    [JR_Field(fieldIndex = 21)]
    public int maxhp = 0;
    [JR_Field(fieldIndex = 22)]
    public short maxphysical;
}

//升级奖品
public class UpgradePrizeInfo
{
    /// <summary>
    /// This class numbers from 0, not 1. prizeNum is a byte capped at 255, whereas
    /// PrizeInfo.prizeNum is an int.
    /// </summary>
    [JR_Field(fieldIndex = 0)]
    public string prizeName;
    [JR_Field(fieldIndex = 1)]
    public byte prizeNum;
    [JR_Field(fieldIndex = 2)]
    public int prizeIcon;
}

//玩家经验值
public class PlayerPlantExpDelta
{
    [JR_Field(fieldIndex = 1)]
    public string playerPlantId;
    [JR_Field(fieldIndex = 2)]
    public int deltaExp;
}

/// <summary>
/// Five scalar fields at indices 0 to 4 are followed by a List&lt;PrizeInfo&gt; at 5. The list has
/// no initializer, so on a new instance it is null rather than empty, and readers should test for
/// null before iterating.
/// </summary>
public class PlayerUpgradeInfo
{
    [JR_Field(fieldIndex = 0)]
    public byte isUpgrade = 0;
    [JR_Field(fieldIndex = 1)]
    public short level = 0;
    [JR_Field(fieldIndex = 2)]
    public int exp;
    [JR_Field(fieldIndex = 3)]
    public int expGap;
    [JR_Field(fieldIndex = 4)]
    public int effortExp;
    [JR_Field(fieldIndex = 5)]
    public int maxHp;

    [JR_Field(fieldIndex = 6)]
    public List<PrizeInfo> prizeInfo;
}

/// <summary>
/// Used as the element type of PlayerUpgradeInfo.prizeInfo and TaskInfo.prize, so a change here
/// affects both.
/// </summary>
public class PrizeInfo
{
    [JR_Field(fieldIndex = 0)]
    public int prizeId;
    [JR_Field(fieldIndex = 1)]
    public string prizeName;
    [JR_Field(fieldIndex = 2)]
    public int prizeSmallIconId;
    [JR_Field(fieldIndex = 3)]
    public int prizeBigIconId;
    [JR_Field(fieldIndex = 4)]
    public int prizeNum;
}

/// <summary>
/// Indices here start at 20 (20 to 24). goodsIcon is a short, while the reward id and count are
/// ints.
/// </summary>
public class RewardGoodsInfo
{
    [JR_Field(fieldIndex = 20)]
    public int rewardId;
    [JR_Field(fieldIndex = 21)]
    public int rewardNum;
    [JR_Field(fieldIndex = 22)]
    public int costDiamond;
    [JR_Field(fieldIndex = 23)]
    public short goodsIcon;
    [JR_Field(fieldIndex = 24)]
    public string goodsName;
}

/// <summary>
/// Wraps a single byte at index 1. The parameterless constructor leaves m_byte at its initializer
/// 0, and the other constructor copies its argument, so passing 7 gives m_byte == 7.
/// </summary>
public class SimpleByte : MonoBehaviour
{
    [JR_Field(fieldIndex = 1)]
    public byte m_byte = 0;

    public SimpleByte()
    {
    }

    public SimpleByte(byte b)
    {
        m_byte = b;
    }
}

/// <summary>
/// Wraps a single string at index 1 and serves as the element type of ShakeDiamond.scrollMsgList.
/// The parameterless constructor leaves m_str null.
/// </summary>
public class SimpleString
{
    [JR_Field(fieldIndex = 1)]
    public String m_str;

    public SimpleString()
    {
    }

    public SimpleString(String str)
    {
        m_str = str;
    }
}

/// <summary>
/// Wraps a single int at index 1. The parameterless constructor leaves m_i at 0, and the other
/// stores its argument unchanged.
/// </summary>
public class SimpleInt
{
    [JR_Field(fieldIndex = 1)]
    public int m_i;

    public SimpleInt()
    {
    }

    public SimpleInt(int i)
    {
        m_i = i;
    }
}

//Rank Banner
public class PlayerCaveRank
{
    /// <summary>
    /// Embeds a whole PlayerRankListInfo at index 1 rather than repeating its fields. The embedded
    /// object is null until assigned, so rank and stage can be set while the player details are
    /// still missing.
    /// </summary>
    [JR_Field(fieldIndex = 1)]
    public PlayerRankListInfo playerRankListInfo;

    [JR_Field(fieldIndex = 2)]
    public short rank;
    [JR_Field(fieldIndex = 3)]
    public short stage;
}

/// <summary>
/// level and rank are ints here, while PlayerCaveRank and PlayerLevelListInfo keep rank as a short.
/// </summary>
public class PlayerMatchRank
{
    [JR_Field(fieldIndex = 1)]
    public int playerInfoId;
    [JR_Field(fieldIndex = 2)]
    public String nickName;
    [JR_Field(fieldIndex = 3)]
    public String plantName;
    [JR_Field(fieldIndex = 4)]
    public byte iconType = 0;
    [JR_Field(fieldIndex = 5)]
    public int iconId = 0;
    [JR_Field(fieldIndex = 6)]
    public int level = 0;
    [JR_Field(fieldIndex = 7)]
    public int rank = 0;
}

public class PlayerLevelListInfo
{
    /// <summary>
    /// Same shape as PlayerCaveRank minus stage, with the embedded PlayerRankListInfo at index 1
    /// and the rank at 2.
    /// </summary>
    [JR_Field(fieldIndex = 1)]
    public PlayerRankListInfo playerRankListInfo;

    [JR_Field(fieldIndex = 2)]
    public short rank;
}

//transparent data struct
public class ReservedParameter
{
    /// <summary>
    /// Key and Value are both free strings. Nothing in the class stops a collection of these from
    /// holding the same Key twice.
    /// </summary>
    [JR_Field(fieldIndex = 0)]
    public string Key;
    [JR_Field(fieldIndex = 1)]
    public string Value;
}


//第三方SDK聊天容器
public class ThirdChatAppInfo
{
    /// <summary>
    /// zoneId at index 1 precedes the two string settings, which stay null on a new instance.
    /// </summary>
    [JR_Field(fieldIndex = 1)]
    public int zoneId = 0;
    [JR_Field(fieldIndex = 2)]
    public string appId;
    [JR_Field(fieldIndex = 3)]
    public string appKey;
}

/// <summary>
/// scrollTimes is a byte, so it holds 0 to 255. scrollMsgType is a short and the id is a string
/// rather than a number.
/// </summary>
public class ScrollMsgInfo
{
    [JR_Field(fieldIndex = 1)]
    public string scrollMsgId;
    [JR_Field(fieldIndex = 2)]
    public short scrollMsgType = 0;
    [JR_Field(fieldIndex = 3)]
    public string scrollTagName;
    [JR_Field(fieldIndex = 4)]
    public byte scrollTimes = 0;
    [JR_Field(fieldIndex = 5)]
    public string scrollMsg;

}

public class WorldBossBasicInfo {
	[JR_Field(fieldIndex = 1)]
	public int bossId;
	[JR_Field(fieldIndex = 2)]
	public string bossName;
	/// <summary>
	/// appearTime is a long while stayTime is an int, so adding them promotes stayTime to long
	/// without overflow.
	/// </summary>
	[JR_Field(fieldIndex = 3)]
	public long appearTime;
	[JR_Field(fieldIndex = 4)]
	public int stayTime;
    [JR_Field(fieldIndex = 5)]
    public int levelLimit;
}

public class WorldBossChallengeRank {
	[JR_Field(fieldIndex = 1)]
	public int playerInfoId = 0;
	[JR_Field(fieldIndex = 2)]
	public string playerNickname;
	/// <summary>
	/// damage is a float, with about seven significant digits. A value of 16,777,217 is stored as
	/// 16,777,216, so large totals lose their last units.
	/// </summary>
	[JR_Field(fieldIndex = 3)]
	public float damage = 0;
	[JR_Field(fieldIndex = 4)]
	public int rank = 0;
}

/// <summary>
/// cutting_type is a byte paired with an int count at indices 1 and 2.
/// </summary>
public class PlayerCuttingFreeTimes
{
    [JR_Field(fieldIndex = 1)]
    public byte cutting_type = 0;
    [JR_Field(fieldIndex = 2)]
    public int free_num = 0;
}


//活动商城----------开始-------------
public class ProductActivity {
    /// <summary>
    /// Fifteen fields at indices 1 to 15, with limitNum and remainNum as shorts next to each other.
    /// No code here derives one from the other.
    /// </summary>
    [JR_Field(fieldIndex = 1)]
    public int activityId = 0;
    [JR_Field(fieldIndex = 2)]
    public string productName;
    [JR_Field(fieldIndex = 3)]
    public short productIconId = 0;
    [JR_Field(fieldIndex = 4)]
    public byte productType = 0;
    [JR_Field(fieldIndex = 5)]
    public byte productLimitType = 0;
    [JR_Field(fieldIndex = 6)]
    public byte payType = 0;
    [JR_Field(fieldIndex = 7)]
    public int productPrice = 0;
    [JR_Field(fieldIndex = 8)]
    public short playerMinLevel = 0;
    [JR_Field(fieldIndex = 9)]
    public short playerMinVip = 0;
    [JR_Field(fieldIndex = 10)]
    public short limitNum = 0;
    [JR_Field(fieldIndex = 11)]
    public short remainNum = 0;
    [JR_Field(fieldIndex = 12)]
    public string simpleDesc;
    [JR_Field(fieldIndex = 13)]
    public string descrption;
    /// <summary>
    /// startTime and endTime are longs with initializer 0. The class does not check that endTime
    /// follows startTime.
    /// </summary>
    [JR_Field(fieldIndex = 14)]
    public long startTime = 0;
    [JR_Field(fieldIndex = 15)]
    public long endTime = 0;
}


/// <summary>
/// Holds productPrice, productDiscount and discountProductPrice side by side. The discounted price
/// is a separate field, not computed from the other two.
/// </summary>
public class ProductInfo {
    [JR_Field(fieldIndex = 1)]
    public int productId;
    [JR_Field(fieldIndex = 2)]
    public string productName;
    [JR_Field(fieldIndex = 3)]
    public string productSimpleDesc;
    [JR_Field(fieldIndex = 4)]
    public string productDetailDescrption;
    [JR_Field(fieldIndex = 5)]
    public float productDiscount = 0;
    [JR_Field(fieldIndex = 6)]
    public short playerMinLevel = 0;
    [JR_Field(fieldIndex = 7)]
    public short playerMinVip = 0;
    [JR_Field(fieldIndex = 8)]
    public byte productPayType = 0;
    [JR_Field(fieldIndex = 9)]
    public int productPrice = 0;
    [JR_Field(fieldIndex = 10)]
    public int discountProductPrice = 0;
    [JR_Field(fieldIndex = 11)]
    public short productIconId = 0;
    [JR_Field(fieldIndex = 12)]
    public byte productType = 0;
    [JR_Field(fieldIndex = 13)]
    public byte productQuilty = 0;
}

/// <summary>
/// Indices 0 and 1. point is a byte, so it is capped at 255.
/// </summary>
public class UserActiveAwardInfo {
    [JR_Field(fieldIndex = 0)]
    public byte point = 0;
    [JR_Field(fieldIndex = 1)]
    public string prizeName;
}
//活动商城------------------结束-------------
public class PlayerMateriallnfo {
    /// <summary>
    /// A nested object at index 0 paired with an int count at 1. The object is null on a new
    /// instance. PlayerMagicInfo and PlayerPackageInfo follow the same object-plus-count shape.
    /// </summary>
    [JR_Field(fieldIndex = 0)]
    public Materiallnfo materiallnfo;

    [JR_Field(fieldIndex = 1)]
    public int materialNum = 0;
}

public class DefenceArrayInfo {
    [JR_Field(fieldIndex = 1)]
    public string player_plant_id;
    [JR_Field(fieldIndex = 2)]
    public int plantId = 0;
    [JR_Field(fieldIndex = 3)]
    public string nickName;
    [JR_Field(fieldIndex = 4)]
    public short iconId = 0;
    [JR_Field(fieldIndex = 5)]
    public byte iconType = 0;
    [JR_Field(fieldIndex = 6)]
    public short level = 0;
    /// <summary>
    /// property1 to property10 take consecutive indices 7 to 16, so their numbering follows the
    /// number in the name plus six.
    /// </summary>
    [JR_Field(fieldIndex = 7)]
    public int property1 = 0;
    [JR_Field(fieldIndex = 8)]
    public int property2 = 0;
    [JR_Field(fieldIndex = 9)]
    public int property3 = 0;
    [JR_Field(fieldIndex = 10)]
    public int property4 = 0;
    [JR_Field(fieldIndex = 11)]
    public int property5 = 0;
    [JR_Field(fieldIndex = 12)]
    public int property6 = 0;
    [JR_Field(fieldIndex = 13)]
    public int property7 = 0;
    [JR_Field(fieldIndex = 14)]
    public int property8 = 0;
    [JR_Field(fieldIndex = 15)]
    public int property9 = 0;
    [JR_Field(fieldIndex = 16)]
    public int property10 = 0;
    [JR_Field(fieldIndex = 17)]
    public int fighting = 0;
    [JR_Field(fieldIndex = 18)]
    public int secondSkillId = 0;
    [JR_Field(fieldIndex = 19)]
    public int anger = 0;
    /// <summary>
    /// arrayPos, energyStoneType and ladder_round are bytes at indices 20 to 22, each limited to 0
    /// to 255.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public byte arrayPos = 0;
    [JR_Field(fieldIndex = 21)]
    public byte energyStoneType = 0;
    [JR_Field(fieldIndex = 22)]
    public byte ladder_round = 0;
}

/// <summary>
/// status is a byte at index 2, between the string id and the prize name.
/// </summary>
public class SystemGiftBag {
    [JR_Field(fieldIndex = 1)]
    public string playerPrizeId;
    [JR_Field(fieldIndex = 2)]
    public byte status = 0;
    [JR_Field(fieldIndex = 3)]
    public string prizeName;
    [JR_Field(fieldIndex = 4)]
    public short prizeIcon = 0;
    [JR_Field(fieldIndex = 5)]
    public string prizeDesc;
}

/// <summary>
/// Indices start at 0 here: a byte OperType followed by an int num.
/// </summary>
public class TimingOperInfo
{
    [JR_Field(fieldIndex = 0)]
    public byte OperType = 0;
    [JR_Field(fieldIndex = 1)]
    public int num = 0;
}

/// <summary>
/// Indices 20 to 22, with a short level and two strings.
/// </summary>
public class VIPPrizeInfo
{
    [JR_Field(fieldIndex = 20)]
    public short vipLevel = 0;
    [JR_Field(fieldIndex = 21)]
    public string vipPrizeName;
    [JR_Field(fieldIndex = 22)]
    public string vipPrizeDesc;
}

/// <summary>
/// Indices jump from 4 to 6, from 11 to 15 and from 15 to 17. No field uses 5, 12, 13, 14 or 16 in
/// this class.
/// </summary>
public class PlayerPlantDetailInfo
{
    [JR_Field(fieldIndex = 1)]
    public String playerPlantId;
    [JR_Field(fieldIndex = 2)]
    public int plantId;
    [JR_Field(fieldIndex = 3)]
    public String nickName;
    [JR_Field(fieldIndex = 4)]
    public short plantIconId;
    [JR_Field(fieldIndex = 6)]
    public int plantExp = 0;
    [JR_Field(fieldIndex = 7)]
    public int expGap;
    [JR_Field(fieldIndex = 8)]
    public int effortExp;
    [JR_Field(fieldIndex = 9)]
    public short plantLevel = 0;
    [JR_Field(fieldIndex = 10)]
    public short plantAnger = 0;
    [JR_Field(fieldIndex = 11)]
    public PlantPropertyInfo plantPropertyInfo;
    /// <summary>
    /// A List&lt;SkillInfo&gt; that starts null, like every list field in this file.
    /// </summary>
    [JR_Field(fieldIndex = 15)]
    public List<SkillInfo> currentSkillInfoList;
    [JR_Field(fieldIndex = 17)]
    public byte isReachMaxLevel = 0;
    [JR_Field(fieldIndex = 18)]
    public byte isArray = 0;
}

public class PlayerMagicInfo
{
    [JR_Field(fieldIndex = 0)]
    public MagicInfo magicInfo;
    [JR_Field(fieldIndex = 1)]
    public int magicNum = 0;
}

/// <summary>
/// Holds a single DefenceArrayInfo at index 20, not a list, together with an int total at 21.
/// </summary>
public class DefenceTeamArrayInfo
{
    [JR_Field(fieldIndex = 20)]
    public DefenceArrayInfo defenceArray;
    [JR_Field(fieldIndex = 21)]
    public int totalFighting = 0;
}

public class PlayerPackageInfo
{
    [JR_Field(fieldIndex = 0)]
    public PackageInfo packageInfo;

    [JR_Field(fieldIndex = 1)]
    public int packageNum = 0;
}

/// <summary>
/// array_pos is a byte and player_plant_id a string, at indices 20 and 21.
/// </summary>
public class PlayerArrayInfo
{
    [JR_Field(fieldIndex = 20)]
    public byte array_pos = 0;
    [JR_Field(fieldIndex = 21)]
    public String player_plant_id;
}

/// <summary>
/// time is kept as a string, not a number. deltaExp is a short here but an int in
/// PlayerPlantExpDelta, so the same kind of value has different ranges in the two classes.
/// </summary>
public class PvpHistoryResult
{
    [JR_Field(fieldIndex = 0)]
    public String time;
    [JR_Field(fieldIndex = 1)]
    public byte active = 0;
    [JR_Field(fieldIndex = 2)]
    public byte pkResult = 0;
    [JR_Field(fieldIndex = 3)]
    public String otherNickName;
    [JR_Field(fieldIndex = 4)]
    public int preRank = 0;
    [JR_Field(fieldIndex = 5)]
    public int postRank = 0;
    [JR_Field(fieldIndex = 6)]
    public short deltaExp;

}

public class PlayerPropertyArray
{
    /// <summary>
    /// Indices 20 to 22. PropertyArrayPlant carries two of the same fields at indices 1 and 2
    /// instead.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public byte arrayType = 0;
    [JR_Field(fieldIndex = 21)]
    public short arrayLevel = 0;
    [JR_Field(fieldIndex = 22)]
    public string playerPlantId;
}

/// <summary>
/// Repeats several PlayerPlantDetailInfo fields under different indices: plantExp is 6 there and 2
/// here, and plantPropertyInfo is 11 there and 7 here.
/// </summary>
public class PlayerPropertyArrayPlantExpInfo
{
    [JR_Field(fieldIndex = 1)]
    public String playerPlantId;
    [JR_Field(fieldIndex = 2)]
    public int plantExp;
    [JR_Field(fieldIndex = 3)]
    public int expGap;
    [JR_Field(fieldIndex = 4)]
    public int effortExp;
    [JR_Field(fieldIndex = 5)]
    public short plantLevel;
    [JR_Field(fieldIndex = 6)]
    public byte isReachMaxLevel = 0;
    [JR_Field(fieldIndex = 7)]
    public PlantPropertyInfo plantPropertyInfo;
}

/// <summary>
/// Indices start at 0. family and advanceNum are bytes, while plantFighting is an int.
/// </summary>
public class PlayerAttachPlant
{
    [JR_Field(fieldIndex = 0)]
    public int playerInfoId = 0;
    [JR_Field(fieldIndex = 1)]
    public String playerPlantId;
    [JR_Field(fieldIndex = 2)]
    public int plantId = 0;
    [JR_Field(fieldIndex = 3)]
    public String plantName;
    [JR_Field(fieldIndex = 4)]
    public short plantLevel = 0;
    [JR_Field(fieldIndex = 5)]
    public byte family = 0;
    [JR_Field(fieldIndex = 6)]
    public short plantIcon = 0;
    [JR_Field(fieldIndex = 7)]
    public int plantFighting = 0;
    [JR_Field(fieldIndex = 8)]
    public byte advanceNum = 0;
}

/// <summary>
/// gemLevel is an int, whereas plant levels elsewhere in this file are shorts. pos is a byte at
/// index 10.
/// </summary>
public class PlayerGemstoneDetailInfo
{
    [JR_Field(fieldIndex = 1)]
    public string playerGemId;
    [JR_Field(fieldIndex = 2)]
    public int gemId = 0;
    [JR_Field(fieldIndex = 3)]
    public byte gemType = 0;
    [JR_Field(fieldIndex = 4)]
    public short gemIcon = 0;
    [JR_Field(fieldIndex = 5)]
    public int gemExp = 0;
    [JR_Field(fieldIndex = 6)]
    public int expGap = 0;
    [JR_Field(fieldIndex = 7)]
    public int effortExp = 0;
    [JR_Field(fieldIndex = 8)]
    public int gemLevel = 0;
    [JR_Field(fieldIndex = 9)]
    public byte isReachMaxLevel = 0;
    [JR_Field(fieldIndex = 10)]
    public byte pos = 0;
    [JR_Field(fieldIndex = 11)]
    public string playerPlantId;
}

/// <summary>
/// isFriend is a byte at index 7 rather than a bool.
/// </summary>
public class UserInfo
{
    [JR_Field(fieldIndex = 1)]
    public int UserId = 0;
    [JR_Field(fieldIndex = 2)]
    public String UserName;
    [JR_Field(fieldIndex = 3)]
    public int PortraitId = 0;
    [JR_Field(fieldIndex = 4)]
    public string city;
    [JR_Field(fieldIndex = 5)]
    public byte gender = 0;
    [JR_Field(fieldIndex = 6)]
    public int Level = 0;
    [JR_Field(fieldIndex = 7)]
    public byte isFriend = 0;
}

/// <summary>
/// UserIcon is a string here, while icon ids in other classes are numeric.
/// </summary>
public class RecommandBuddyInfo
{
    [JR_Field(fieldIndex = 1)]
    public int UserId = 0;
    [JR_Field(fieldIndex = 2)]
    public String UseName;
    [JR_Field(fieldIndex = 3)]
    public String UserIcon;
    [JR_Field(fieldIndex = 4)]
    public byte Sex = 0;
}

/// <summary>
/// The free and fee reset counters are separate shorts, each up to 32767.
/// </summary>
public class PlayerMysteryCaveInfo
{
    [JR_Field(fieldIndex = 0)]
    public int playerInfoId = 0;
    [JR_Field(fieldIndex = 1)]
    public short passMaxStage = 0;
    [JR_Field(fieldIndex = 2)]
    public short currentStage = 0;
    [JR_Field(fieldIndex = 3)]
    public short usedFreeResetTimes = 0;
    [JR_Field(fieldIndex = 4)]
    public short usedFeeResetTimes = 0;
}

public class PlayerHornorInfo
{
    [JR_Field(fieldIndex = 1)]
    public int playerInfoId = 0;
    [JR_Field(fieldIndex = 2)]
    public string nickname;
    [JR_Field(fieldIndex = 3)]
    public int rank = 0;
}

/// <summary>
/// playerDetailList is a List&lt;PlayerHornorInfo&gt; at index 3 and is null on a new instance.
/// </summary>
public class PlayerMatchHornorInfo
{
    [JR_Field(fieldIndex = 1)]
    public string matchName;
    [JR_Field(fieldIndex = 2)]
    public string matchTime;
    [JR_Field(fieldIndex = 3)]
    public List<PlayerHornorInfo> playerDetailList;
}

/// <summary>
/// The only field sits at index 21, and the list stays null until assigned.
/// </summary>
public class RoundInfo
{
    [JR_Field(fieldIndex = 21)]
    public List<BattleInfo> battleInfoList;
}

public class SkillInfo
{
    [JR_Field(fieldIndex = 1)]
    public int skillId = 0;
    [JR_Field(fieldIndex = 2)]
    public short skillLevel = 0;

}

/// <summary>
/// buffValue is a float while buff_continue_round is a byte capped at 255.
/// </summary>
public class SkillBuffEffect
{
    [JR_Field(fieldIndex = 1)]
    public byte buffType = 0;
    [JR_Field(fieldIndex = 2)]
    public float buffValue = 0;
    [JR_Field(fieldIndex = 3)]
    public byte buff_continue_round = 0;
}

/// <summary>
/// Four fields at indices 1 to 4, with two byte settings after the id and name.
/// </summary>
public class SkillTarget
{
    [JR_Field(fieldIndex = 1)]
    public int skillId = 0;
    [JR_Field(fieldIndex = 2)]
    public String skillName;
    [JR_Field(fieldIndex = 3)]
    public byte skillAffectTarget = 0;
    [JR_Field(fieldIndex = 4)]
    public byte affectExpandRange = 0;
}

/// <summary>
/// skillId is a short here but an int in SkillInfo and SkillTarget.
/// </summary>
public class ShowSkill
{
    [JR_Field(fieldIndex = 1)]
    public short skillId = 0;
    [JR_Field(fieldIndex = 2)]
    public byte skillType = 0;
}

/// <summary>
/// Indices start at 0, and rank is an int.
/// </summary>
public class PvpPlayerInfo
{
    [JR_Field(fieldIndex = 0)]
    public int playerInfoId = 0;
    [JR_Field(fieldIndex = 1)]
    public String nickName;
    [JR_Field(fieldIndex = 2)]
    public byte gender = 0;
    [JR_Field(fieldIndex = 3)]
    public short headIcon;
    [JR_Field(fieldIndex = 4)]
    public short level = 0;
    [JR_Field(fieldIndex = 5)]
    public int rank = 0;

}

public class PlayerPlantGemGridInfo
{
    [JR_Field(fieldIndex = 1)]
    public string playerPlantId;
    [JR_Field(fieldIndex = 2)]
    public byte grid;
}

/// <summary>
/// equipPos is a byte and refId a string, at indices 1 and 2.
/// </summary>
public class PlayerPlantEquipInfo
{
    [JR_Field(fieldIndex = 1)]
    public byte equipPos;
    [JR_Field(fieldIndex = 2)]
    public string refId;
}

/// <summary>
/// Nests a List&lt;PlayerPlantEquipInfo&gt; at index 3 after the plant id and a byte refType.
/// </summary>
public class PlayerPlantEquipArray
{
    [JR_Field(fieldIndex = 1)]
    public string playerPlantId;
    [JR_Field(fieldIndex = 2)]
    public byte refType;
    [JR_Field(fieldIndex = 3)]
    public List<PlayerPlantEquipInfo> PlayerPlantEquipList;
}

public class PlayerPlantLockedInfo
{
    [JR_Field(fieldIndex = 1)]
    public string playerPlantId;
    [JR_Field(fieldIndex = 2)]
    public byte locked = 0;
}

/// <summary>
/// Embeds one SkillInfo at index 4, which is null until assigned. additionProperty is a float.
/// </summary>
public class PlayerPlantAdvanceInfo
{
    [JR_Field(fieldIndex = 1)]
    public string playerPlantId;
    [JR_Field(fieldIndex = 2)]
    public byte advanceNum = 0;
    [JR_Field(fieldIndex = 3)]
    public float additionProperty = 0;
    [JR_Field(fieldIndex = 4)]
    public SkillInfo skillInfo;
}

public class PlayerVIPInfo
{
    [JR_Field(fieldIndex = 1)]
    public short vipLevel = 0;
    [JR_Field(fieldIndex = 2)]
    public int currentDiamondAmount = 0;
    [JR_Field(fieldIndex = 3)]
    public int requireDiamondAmount = 0;
    [JR_Field(fieldIndex = 4)]
    public int currentDiamondAmountTotal = 0;
    [JR_Field(fieldIndex = 5)]
    public byte forever = 0;
    /// <summary>
    /// VIPResidualDays is a long, and forever is a byte at index 5.
    /// </summary>
    [JR_Field(fieldIndex = 6)]
    public long VIPResidualDays = 0;
}

public class PlayerPlantVipInfo
{
    [JR_Field(fieldIndex = 1)]
    public string playerPlantId;
    [JR_Field(fieldIndex = 2)]
    public short vipPlant = 0;
}

/// <summary>
/// Indices run 10 to 13 and then jump to 17 for the SimpleString list.
/// </summary>
public class ShakeDiamond
{
    [JR_Field(fieldIndex = 10)]
    public long endTime = 0;
    [JR_Field(fieldIndex = 11)]
    public int costDiamond = 0;
    [JR_Field(fieldIndex = 12)]
    public int diamondBegin = 0;
    [JR_Field(fieldIndex = 13)]
    public int diamondEnd = 0;
    [JR_Field(fieldIndex = 17)]
    public List<SimpleString> scrollMsgList;

}

public class TempGoodsInfo
{
    [JR_Field(fieldIndex = 1)]
    public string tempGoodsId;
    [JR_Field(fieldIndex = 2)]
    public byte tempGoodsType = 0;
    [JR_Field(fieldIndex = 3)]
    public string tempGoodsName;
    [JR_Field(fieldIndex = 4)]
    public int tempGoodsNum = 0;
    [JR_Field(fieldIndex = 5)]
    public byte tempGoodsQuality = 0;
    [JR_Field(fieldIndex = 6)]
    public short tempGoodsIconId = 0;
    /// <summary>
    /// The expiry value is a string, not a numeric time as in ProductActivity.
    /// </summary>
    [JR_Field(fieldIndex = 7)]
    public string tempExpireDate;
    [JR_Field(fieldIndex = 8)]
    public string tempGoodsDesc;
}

public class TaskInfo
{
    [JR_Field(fieldIndex = 0)]
    public int taskId = 0;
    [JR_Field(fieldIndex = 1)]
    public string taskName;
    [JR_Field(fieldIndex = 2)]
    public byte taskType = 0;
    [JR_Field(fieldIndex = 3)]
    public string taskDesc;
    [JR_Field(fieldIndex = 4)]
    public int iconId = 0;
    [JR_Field(fieldIndex = 5)]
    public byte taskStatus = 0;
    [JR_Field(fieldIndex = 6)]
    public string process;
    [JR_Field(fieldIndex = 7)]
    public byte taskStar = 0;
    [JR_Field(fieldIndex = 8)]
    public int levelLimit = 0;
    /// <summary>
    /// A List&lt;PrizeInfo&gt; at index 9 that starts null.
    /// </summary>
    [JR_Field(fieldIndex = 9)]
    public List<PrizeInfo> prize;
}

public class VipInfo
{
    /// <summary>
    /// Indices 20 to 24. isReceive is a byte at 24.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public short vipLevel = 0;
    [JR_Field(fieldIndex = 21)]
    public string vipName;
    [JR_Field(fieldIndex = 22)]
    public string vipDesc;
    [JR_Field(fieldIndex = 23)]
    public string packageDesc;
    [JR_Field(fieldIndex = 24)]
    public byte isReceive = 0;

}

/// <summary>
/// The same two fields as PlayerPropertyArray's arrayType and playerPlantId, but at indices 1 and 2
/// instead of 20 and 22, so the two classes are not interchangeable by index.
/// </summary>
public class PropertyArrayPlant
{
    [JR_Field(fieldIndex = 1)]
    public byte arrayType = 0;
    [JR_Field(fieldIndex = 2)]
    public string playerPlantId;
}
