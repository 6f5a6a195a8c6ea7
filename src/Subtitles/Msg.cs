/*
 * Declares paired request and response message types for a game client's network layer, plus two
 * notify types, each a plain field container tagged with JR_Message and JR_Field attributes. Every
 * response's messageCode is its request's code plus 100000, for example 121611 to 221611, and each
 * pair shares the same encrypt, autoRetry and waitResponse settings. Most requests extend
 * RequestHead and most responses extend ResponseGameHead, while GetProfileReq, LoginReq,
 * ModifyPwdReq and several responses use JR_BaseRequestHead or JR_BaseResponseHead instead.
 * GmNotify and GoodsTradeNotify extend nothing and set waitResponse = false. No class holds logic,
 * and each field is tied to the number in its fieldIndex.
 */
using System.Collections.Generic;

using TaltaNex.Network;
using TaltaNex.Beans;

// GetPlayerMergeZoneReq
[JR_Message(messageCode = 121611, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetPlayerMergeZoneReq : RequestHead{

    /// <summary>
    /// The zone is sent as an int at index 20, but GetPlayerMergeZoneResp returns only two lists
    /// and no zone id, so a caller has to keep this value to know which zone those lists belong to.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public int zoneId;

	/// <summary>
	/// This empty constructor matches the one C# would generate anyway, because no other
	/// constructor is declared. If a constructor with parameters is ever added, this one keeps
	/// no-argument creation possible.
	/// </summary>
	public GetPlayerMergeZoneReq(){}
}

// GetPlayerMergeZoneResp
[JR_Message(messageCode = 221611, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetPlayerMergeZoneResp : ResponseGameHead{

    /// <summary>
    /// Like every List field here, this starts out null, because neither the field nor the
    /// constructor creates a list. Code reading a response should not assume it finds an empty
    /// list.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public List<MergePlayer> mergePlayerList;

    [JR_Field(fieldIndex = 21)]
    public List<PlayerAttachPlant> playerAttachPlantList;

	public GetPlayerMergeZoneResp(){}
}

// GetPlayerOriginalGemReq
[JR_Message(messageCode = 121156, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerOriginalGemReq : RequestHead{

	public GetPlayerOriginalGemReq(){}
}

// GetPlayerOriginalGemResp
[JR_Message(messageCode = 221156, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerOriginalGemResp : ResponseGameHead{

    /// <summary>
    /// Indexes in this response begin at 21 while the next class begins at 20, so fieldIndex
    /// numbering can't be inferred from a neighbouring class. Read each attribute when adding a
    /// field.
    /// </summary>
    [JR_Field(fieldIndex = 21)]
    public byte originalGemType;

    [JR_Field(fieldIndex = 22)]
    public List<PlayerCuttingFreeTimes> playerCuttingFreeTimesList;

	public GetPlayerOriginalGemResp(){}
}

// GetPlayerPropertyArrayReq
[JR_Message(messageCode = 121146, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetPlayerPropertyArrayReq : RequestHead{

	public GetPlayerPropertyArrayReq(){}
}

// GetPlayerPropertyArrayResp
[JR_Message(messageCode = 221146, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetPlayerPropertyArrayResp : ResponseGameHead{

    [JR_Field(fieldIndex = 20)]
    public List<PlayerPropertyArray> playerPropertyArrayList;

	public GetPlayerPropertyArrayResp(){}
}

// GetPlayerSkillReq
[JR_Message(messageCode = 121133, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerSkillReq : RequestHead{

	public GetPlayerSkillReq(){}
}

// GetPlayerSkillResp
[JR_Message(messageCode = 221133, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerSkillResp : ResponseGameHead{

    [JR_Field(fieldIndex = 21)]
    public List<SkillInfo> skillInfoList;

	public GetPlayerSkillResp(){}
}

// GetProductReq
[JR_Message(messageCode = 121116, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetProductReq : RequestHead{

    /// <summary>
    /// pageNo, pageSize and productType are all bytes, so each accepts 0 to 255. A page number of
    /// 256 or more can't be expressed, and an unchecked cast wraps it: (byte)256 gives 0.
    /// </summary>
    [JR_Field(fieldIndex = 21)]
    public byte pageNo;

    [JR_Field(fieldIndex = 22)]
    public byte pageSize;

    [JR_Field(fieldIndex = 23)]
    public byte productType;

	public GetProductReq(){}
}

// GetProductResp
[JR_Message(messageCode = 221116, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetProductResp : ResponseGameHead{

    /// <summary>
    /// totalPage and pageSize come back as bytes, matching the request's ranges. The item list at
    /// 22 holds one page, and balanceInfo at 23 is a single object, not a list.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public byte totalPage;

    [JR_Field(fieldIndex = 21)]
    public byte pageSize;

    [JR_Field(fieldIndex = 22)]
    public List<ProductInfo> prductInfoList;

    [JR_Field(fieldIndex = 23)]
    public BalanceInfo balanceInfo;

	public GetProductResp(){}
}

// GetProfileReq
[JR_Message(messageCode = 100020, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetProfileReq : JR_BaseRequestHead{

    /// <summary>
    /// GetProfileReq, LoginReq and ModifyPwdReq, with their responses, are the pairs here coded in
    /// the 100xxx/200xxx range, and they extend the JR_Base heads rather than RequestHead and
    /// ResponseGameHead.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public int userId;

    [JR_Field(fieldIndex = 21)]
    public string token;

	public GetProfileReq(){}
}

// GetProfileResp
[JR_Message(messageCode = 200020, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetProfileResp : JR_BaseResponseHead{

    [JR_Field(fieldIndex = 20)]
    public UserAccountInfo userInfo;

	public GetProfileResp(){}
}

// GetPvPListReq
[JR_Message(messageCode = 122010, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPvPListReq : RequestHead{

	/// <summary>
	/// This request declares no fields, so it sends only what its RequestHead base carries.
	/// GetPvPListResp answers with eight fields.
	/// </summary>
	public GetPvPListReq(){}
}

// GetPvPListResp
[JR_Message(messageCode = 222010, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPvPListResp : ResponseGameHead{

    [JR_Field(fieldIndex = 20)]
    public int rank;

    [JR_Field(fieldIndex = 21)]
    public string tip;

    /// <summary>
    /// leftPKTimes is a byte here (0 to 255) but a short in MatchPKResp. Copying that value into
    /// this field needs an explicit cast that keeps only the low 8 bits, so 300 becomes 44.
    /// </summary>
    [JR_Field(fieldIndex = 22)]
    public byte leftPKTimes;

    [JR_Field(fieldIndex = 23)]
    public short extraPKCost;

    [JR_Field(fieldIndex = 24)]
    public List<PvpPlayerInfo> pvpPlayerInfoList;

    [JR_Field(fieldIndex = 25)]
    public byte newPkResult;

    [JR_Field(fieldIndex = 26)]
    public List<PvpHistoryResult> pvpHistPkList;

    [JR_Field(fieldIndex = 27)]
    public PVPDailyAggregate m_pvpDailyAggregate;

	public GetPvPListResp(){}
}

// GetRechargeOrderIdReq
[JR_Message(messageCode = 121606, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetRechargeOrderIdReq : RequestHead{

    /// <summary>
    /// moneyType and requestAmount are the only inputs. The response hands back orderId,
    /// exchangeRate, payType and sign together, and autoRetry is false on both sides of this pair.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public byte moneyType;

    [JR_Field(fieldIndex = 21)]
    public int requestAmount;

	public GetRechargeOrderIdReq(){}
}

// GetRechargeOrderIdResp
[JR_Message(messageCode = 221606, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetRechargeOrderIdResp : ResponseGameHead{

    [JR_Field(fieldIndex = 20)]
    public string orderId;

    /// <summary>
    /// exchangeRate is a float, which holds about seven significant decimal digits, so a value such
    /// as 0.1 is stored only approximately. Compare it with a tolerance rather than ==.
    /// </summary>
    [JR_Field(fieldIndex = 21)]
    public float exchangeRate;

    [JR_Field(fieldIndex = 22)]
    public byte payType;

    [JR_Field(fieldIndex = 23)]
    public string sign;

	public GetRechargeOrderIdResp(){}
}

// GetRepositoryMagicReq
[JR_Message(messageCode = 121101, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetRepositoryMagicReq : RequestHead{

	/// <summary>
	/// Like GetRepositoryMaterialReq, this request sends no fields. Both responses report
	/// unlockGridsNum as a byte at index 20, followed by their item lists.
	/// </summary>
	public GetRepositoryMagicReq(){}
}

// GetRepositoryMagicResp
[JR_Message(messageCode = 221101, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetRepositoryMagicResp : ResponseGameHead{

    [JR_Field(fieldIndex = 20)]
    public byte unlockGridsNum;

    [JR_Field(fieldIndex = 21)]
    public List<PlayerMagicInfo> magicInfoList;

    [JR_Field(fieldIndex = 22)]
    public List<PlayerPackageInfo> playerPackageInfoList;

	public GetRepositoryMagicResp(){}
}

// GetRepositoryMaterialReq
[JR_Message(messageCode = 121102, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetRepositoryMaterialReq : RequestHead{

	public GetRepositoryMaterialReq(){}
}

// GetRepositoryMaterialResp
[JR_Message(messageCode = 221102, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetRepositoryMaterialResp : ResponseGameHead{

    [JR_Field(fieldIndex = 20)]
    public byte unlockGridsNum;

    [JR_Field(fieldIndex = 21)]
    public List<PlayerMateriallnfo> materialInfoList;

	public GetRepositoryMaterialResp(){}
}

// GetShakeDiamondReq
[JR_Message(messageCode = 121136, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetShakeDiamondReq : RequestHead{

	public GetShakeDiamondReq(){}
}

// GetShakeDiamondResp
[JR_Message(messageCode = 221136, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetShakeDiamondResp : ResponseGameHead{

    [JR_Field(fieldIndex = 20)]
    public ShakeDiamond shakeDiamond;

	public GetShakeDiamondResp(){}
}

// GetSysGiftBagListReq
[JR_Message(messageCode = 121140, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetSysGiftBagListReq : RequestHead{

	public GetSysGiftBagListReq(){}
}

// GetSysGiftBagListResp
[JR_Message(messageCode = 221140, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetSysGiftBagListResp : ResponseGameHead{

    [JR_Field(fieldIndex = 20)]
    public List<SystemGiftBag> systemGiftBagList;

	public GetSysGiftBagListResp(){}
}

// GetSysGiftBagReq
[JR_Message(messageCode = 121144, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetSysGiftBagReq : RequestHead{

    /// <summary>
    /// playerPrizeId is a string, not an int. The response returns goodsInfoList and
    /// balanceInfoList as two separate lists.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public string playerPrizeId;

	public GetSysGiftBagReq(){}
}

// GetSysGiftBagResp
[JR_Message(messageCode = 221144, encrypt = true, autoRetry = false, waitResponse = true)]
public class GetSysGiftBagResp : ResponseGameHead{

    [JR_Field(fieldIndex = 20)]
    public List<GoodsInfo> goodsInfoList;

    [JR_Field(fieldIndex = 21)]
    public List<BalanceInfo> balanceInfoList;

	public GetSysGiftBagResp(){}
}

// GetTaskReq
[JR_Message(messageCode = 121030, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetTaskReq : RequestHead{

    /// <summary>
    /// Indexes start at 21 in GetTaskReq and at 22 in GetTaskResp. The response carries two
    /// List&lt;TaskInfo&gt; fields, taskInfo at 22 and dailyTaskInfoList at 23, which share one
    /// element type.
    /// </summary>
    [JR_Field(fieldIndex = 21)]
    public byte taskType;

	public GetTaskReq(){}
}

// GetTaskResp
[JR_Message(messageCode = 221030, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetTaskResp : ResponseGameHead{

    [JR_Field(fieldIndex = 22)]
    public List<TaskInfo> taskInfo;

    [JR_Field(fieldIndex = 23)]
    public List<TaskInfo> dailyTaskInfoList;

	public GetTaskResp(){}
}

// GetTempRepositoryReq
[JR_Message(messageCode = 121107, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetTempRepositoryReq : RequestHead{

    /// <summary>
    /// pageNo and pageSize have the same types and indexes as in GetProductReq. The response
    /// shifts, though: totalPage and pageSize sit at 21 and 22 here versus 20 and 21 in
    /// GetProductResp, and goodsList jumps to 24 with nothing at 23.
    /// </summary>
    [JR_Field(fieldIndex = 21)]
    public byte pageNo;

    [JR_Field(fieldIndex = 22)]
    public byte pageSize;

	public GetTempRepositoryReq(){}
}

// GetTempRepositoryResp
[JR_Message(messageCode = 221107, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetTempRepositoryResp : ResponseGameHead{

    [JR_Field(fieldIndex = 21)]
    public byte totalPage;

    [JR_Field(fieldIndex = 22)]
    public byte pageSize;

    [JR_Field(fieldIndex = 24)]
    public List<TempGoodsInfo> goodsList;

	public GetTempRepositoryResp(){}
}

// GetVIPInfoReq
[JR_Message(messageCode = 121123, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetVIPInfoReq : RequestHead{

	public GetVIPInfoReq(){}
}

// GetVIPInfoResp
[JR_Message(messageCode = 221123, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetVIPInfoResp : ResponseGameHead{

    /// <summary>
    /// playerVIPInfo at 20 is a single object while vipInfoList at 22 is a list, and no field in
    /// this class uses index 21.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public PlayerVIPInfo playerVIPInfo;

    [JR_Field(fieldIndex = 22)]
    public List<VipInfo> vipInfoList;

	public GetVIPInfoResp(){}
}

// GetWorldBossReq
[JR_Message(messageCode = 127012, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetWorldBossReq : RequestHead{

    /// <summary>
    /// bossId is the only request input. GetWorldBossResp returns the detail object at 21 and
    /// rankList at 22, with no field at 20.
    /// </summary>
    [JR_Field(fieldIndex = 21)]
    public int bossId;

	public GetWorldBossReq(){}
}

// GetWorldBossResp
[JR_Message(messageCode = 227012, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetWorldBossResp : ResponseGameHead{

    [JR_Field(fieldIndex = 21)]
    public WorldBossDetailInfo bossDetailInfo;

    [JR_Field(fieldIndex = 22)]
    public List<WorldBossChallengeRank> rankList;

	public GetWorldBossResp(){}
}

// GetZoneServerReq
[JR_Message(messageCode = 198001, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetZoneServerReq : RequestHead{

    /// <summary>
    /// terminalInfo has the same JR_TerminalInfo type as in LoginReq, sitting at index 21 here and
    /// at 23 there.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public int gameId;

    [JR_Field(fieldIndex = 21)]
    public JR_TerminalInfo terminalInfo;

	public GetZoneServerReq(){}
}

// GetZoneServerResp
[JR_Message(messageCode = 298001, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetZoneServerResp : JR_BaseResponseHead{

    /// <summary>
    /// This response extends JR_BaseResponseHead although its request extends RequestHead.
    /// zoneServerList and mergeZoneList are separate lists, and the second holds SimpleString items
    /// rather than ZoneServer.
    /// </summary>
    [JR_Field(fieldIndex = 22)]
    public List<ZoneServer> zoneServerList;

    [JR_Field(fieldIndex = 23)]
    public string maintainDesc;

    [JR_Field(fieldIndex = 24)]
    public List<SimpleString> mergeZoneList;

	public GetZoneServerResp(){}
}

// GmNotify
[JR_Message(messageCode = 325103, encrypt = true, autoRetry = false, waitResponse = false)]
public class GmNotify{

    /// <summary>
    /// GmNotify has no base class and waitResponse = false, so its only fields are action and
    /// message.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public byte action;

    [JR_Field(fieldIndex = 21)]
    public string message;

	public GmNotify(){}
}

// GoodsTradeInfoReq
[JR_Message(messageCode = 120108, encrypt = true, autoRetry = false, waitResponse = true)]
public class GoodsTradeInfoReq : RequestHead{

	/// <summary>
	/// The request extends RequestHead, but this response and the other GoodsTrade responses
	/// declare JR_BaseResponseHead as their base instead of ResponseGameHead.
	/// </summary>
	public GoodsTradeInfoReq(){}
}

// GoodsTradeInfoResp
[JR_Message(messageCode = 220108, encrypt = true, autoRetry = false, waitResponse = true)]
public class GoodsTradeInfoResp : JR_BaseResponseHead{

    [JR_Field(fieldIndex = 20)]
    public List<GoodsTradeInfo> goodsTradeInfoList;

	public GoodsTradeInfoResp(){}
}

// GoodsTradeNotify
[JR_Message(messageCode = 320109, encrypt = true, autoRetry = false, waitResponse = false)]
public class GoodsTradeNotify{

    /// <summary>
    /// This field uses the same element type, GoodsTradeInfo, and the same index 20 as
    /// GoodsTradeInfoResp.goodsTradeInfoList, so items from both can go into one
    /// List&lt;GoodsTradeInfo&gt;. The field name is singular even though it holds a list.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public List<GoodsTradeInfo> goodsTradeInfo;

	public GoodsTradeNotify(){}
}

// GoodsTradeRankInfoReq
[JR_Message(messageCode = 120111, encrypt = true, autoRetry = false, waitResponse = true)]
public class GoodsTradeRankInfoReq : RequestHead{

    /// <summary>
    /// rankType is the only input. The response declares both lastWeekList and thisWeekList plus a
    /// description string for each, at indexes 20 to 23.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public byte rankType;

	public GoodsTradeRankInfoReq(){}
}

// GoodsTradeRankInfoResp
[JR_Message(messageCode = 220111, encrypt = true, autoRetry = false, waitResponse = true)]
public class GoodsTradeRankInfoResp : JR_BaseResponseHead{

    [JR_Field(fieldIndex = 20)]
    public List<GoodsTradeRankInfo> lastWeekList;

    [JR_Field(fieldIndex = 21)]
    public List<GoodsTradeRankInfo> thisWeekList;

    [JR_Field(fieldIndex = 22)]
    public string lastWeekRewardDec;

    [JR_Field(fieldIndex = 23)]
    public string thisWeekRewardDec;

	public GoodsTradeRankInfoResp(){}
}

// GoodsTradeReq
[JR_Message(messageCode = 120109, encrypt = true, autoRetry = false, waitResponse = true)]
public class GoodsTradeReq : RequestHead{

    /// <summary>
    /// The four inputs fill indexes 20 to 23 in order, and tradeId is a string while the three
    /// others are numeric. GoodsTradeResp answers with balances, a short goodsFreeNum, an int
    /// rewardNB and a string taskId.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public int dsPlayerInfoId;

    [JR_Field(fieldIndex = 21)]
    public byte tradeType;

    [JR_Field(fieldIndex = 22)]
    public string tradeId;

    [JR_Field(fieldIndex = 23)]
    public int rewardId;

	public GoodsTradeReq(){}
}

// GoodsTradeResp
[JR_Message(messageCode = 220109, encrypt = true, autoRetry = false, waitResponse = true)]
public class GoodsTradeResp : JR_BaseResponseHead{

    [JR_Field(fieldIndex = 20)]
    public List<BalanceInfo> balanceInfoList;

    [JR_Field(fieldIndex = 21)]
    public short goodsFreeNum;

    [JR_Field(fieldIndex = 22)]
    public int rewardNB;

    [JR_Field(fieldIndex = 23)]
    public string taskId;

	public GoodsTradeResp(){}
}

// HeartbeatReq
[JR_Message(messageCode = 125100, encrypt = true, autoRetry = false, waitResponse = true)]
public class HeartbeatReq : RequestHead{

	/// <summary>
	/// Both heartbeat messages declare no fields, so each exchange carries only its base head, and
	/// autoRetry is false on both.
	/// </summary>
	public HeartbeatReq(){}
}

// HeartbeatResp
[JR_Message(messageCode = 225100, encrypt = true, autoRetry = false, waitResponse = true)]
public class HeartbeatResp : JR_BaseResponseHead{

	public HeartbeatResp(){}
}

// LoginGameReq
[JR_Message(messageCode = 121600, encrypt = true, autoRetry = true, waitResponse = true)]
public class LoginGameReq : RequestHead{

    /// <summary>
    /// gameId is a short here, but GetZoneServerReq sends an int gameId. Carrying a value across
    /// needs a cast, and 40000 cast to short becomes -25536.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public int zoneId;

    [JR_Field(fieldIndex = 21)]
    public short gameId;

	public LoginGameReq(){}
}

// LoginGameResp
[JR_Message(messageCode = 221600, encrypt = true, autoRetry = true, waitResponse = true)]
public class LoginGameResp : ResponseGameHead{

    /// <summary>
    /// needCreateRole, needChoosePlant and needMergeZone are bytes, not bools, so each can hold any
    /// value from 0 to 255. Index 25 is unused, sitting between has_finish_guide_id at 24 and
    /// refreshIMSIntervalSecond at 26.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public byte needCreateRole;

    [JR_Field(fieldIndex = 21)]
    public PlayerInfo playerInfo;

    [JR_Field(fieldIndex = 22)]
    public byte needChoosePlant;

    [JR_Field(fieldIndex = 23)]
    public List<ChoosePlantInfo> choosePlantInfoList;

    [JR_Field(fieldIndex = 24)]
    public short has_finish_guide_id;

    /// <summary>
    /// The three refresh intervals are shorts, so the largest value they can hold is 32767, a
    /// little over nine hours when counted in seconds.
    /// </summary>
    [JR_Field(fieldIndex = 26)]
    public short refreshIMSIntervalSecond;

    [JR_Field(fieldIndex = 27)]
    public short refreshScrollMsgIntervalSecond;

    [JR_Field(fieldIndex = 28)]
    public short refreshPhysicalIntervalSecond;

    [JR_Field(fieldIndex = 29)]
    public byte needMergeZone;

	public LoginGameResp(){}
}

// LoginReq
[JR_Message(messageCode = 100002, encrypt = true, autoRetry = true, waitResponse = true)]
public class LoginReq : JR_BaseRequestHead{

    /// <summary>
    /// LoginReq sends passwdPart1 and passwdPart2 as two long fields at 21 and 22, while
    /// ModifyPwdReq sends oldPasswd and newPasswd as strings. The two messages don't share one
    /// password representation.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public string userName;

    [JR_Field(fieldIndex = 21)]
    public long passwdPart1;

    [JR_Field(fieldIndex = 22)]
    public long passwdPart2;

    [JR_Field(fieldIndex = 23)]
    public JR_TerminalInfo terminalInfo;

	public LoginReq(){}
}

// LoginResp
[JR_Message(messageCode = 200002, encrypt = true, autoRetry = true, waitResponse = true)]
public class LoginResp : JR_BaseResponseHead{

    /// <summary>
    /// userId and token have the same types and indexes, 20 and 21, that GetProfileReq and
    /// ModifyPwdReq send. appToken at 26 is a separate string.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public int userId;

    [JR_Field(fieldIndex = 21)]
    public string token;

    [JR_Field(fieldIndex = 22)]
    public string nickname;

    [JR_Field(fieldIndex = 23)]
    public byte gender;

    [JR_Field(fieldIndex = 24)]
    public short headIcon;

    [JR_Field(fieldIndex = 25)]
    public string headIconUrl;

    [JR_Field(fieldIndex = 26)]
    public string appToken;

	public LoginResp(){}
}

// LotteryDailyPrizeReq
[JR_Message(messageCode = 121138, encrypt = true, autoRetry = false, keyMessage = true, waitResponse = true)]
public class LotteryDailyPrizeReq : RequestHead{

	/// <summary>
	/// Only this request and NewLotteryDailyPrizeReq set keyMessage = true. Their responses do not,
	/// and both pairs use autoRetry = false.
	/// </summary>
	public LotteryDailyPrizeReq(){}
}

// LotteryDailyPrizeResp
[JR_Message(messageCode = 221138, encrypt = true, autoRetry = false, waitResponse = true)]
public class LotteryDailyPrizeResp : ResponseGameHead{

    /// <summary>
    /// LotteryDailyPrizeResp and NewLotteryDailyPrizeResp declare the same four fields with the
    /// same types and indexes 20 to 23, so code that reads one can read the other field for field.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public DailyLottery dailyLottery;

    [JR_Field(fieldIndex = 21)]
    public List<BalanceInfo> balanceInfoList;

    [JR_Field(fieldIndex = 22)]
    public GoodsInfo goodsInfo;

    [JR_Field(fieldIndex = 23)]
    public byte isLastLottery;

	public LotteryDailyPrizeResp(){}
}

// LuckyEggLotteryReq
[JR_Message(messageCode = 129002, encrypt = true, autoRetry = false, waitResponse = true)]
public class LuckyEggLotteryReq : RequestHead{

    /// <summary>
    /// eggId sits at 21 with no field at 20. The response returns a single BalanceInfo rather than
    /// a list, plus a string process and an int lotteryPlantId.
    /// </summary>
    [JR_Field(fieldIndex = 21)]
    public int eggId;

	public LuckyEggLotteryReq(){}
}

// LuckyEggLotteryResp
[JR_Message(messageCode = 229002, encrypt = true, autoRetry = false, waitResponse = true)]
public class LuckyEggLotteryResp : ResponseGameHead{

    [JR_Field(fieldIndex = 21)]
    public BalanceInfo balanceInfo;

    [JR_Field(fieldIndex = 22)]
    public string process;

    [JR_Field(fieldIndex = 23)]
    public int lotteryPlantId;

	public LuckyEggLotteryResp(){}
}

// MatchPKReq
[JR_Message(messageCode = 127007, encrypt = true, autoRetry = false, waitResponse = true)]
public class MatchPKReq : RequestHead{

    /// <summary>
    /// dstRank is an int, the same type as the curRank the response returns, while matchId is a
    /// string.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public int dstRank;

    [JR_Field(fieldIndex = 21)]
    public string matchId;

	public MatchPKReq(){}
}

// MatchPKResp
[JR_Message(messageCode = 227007, encrypt = true, autoRetry = false, waitResponse = true)]
public class MatchPKResp : ResponseGameHead{

    [JR_Field(fieldIndex = 20)]
    public PKInfo pkInfo;

    [JR_Field(fieldIndex = 21)]
    public int curRank;

    [JR_Field(fieldIndex = 22)]
    public short leftPKTimes;

    [JR_Field(fieldIndex = 23)]
    public List<PlayerMatchRank> playerMatchRankList;

    [JR_Field(fieldIndex = 24)]
    public byte newPkResult;

    /// <summary>
    /// The two PkAdvanceNumInfo lists sit at 29 and 30, which leaves indexes 25 to 28 unused in
    /// this class. The attacker and resister lists share one element type.
    /// </summary>
    [JR_Field(fieldIndex = 29)]
    public List<PkAdvanceNumInfo> attackerPkAdvanceNumInfoList;

    [JR_Field(fieldIndex = 30)]
    public List<PkAdvanceNumInfo> resisterPkAdvanceNumInfoList;

	public MatchPKResp(){}
}

// MergeZoneReq
[JR_Message(messageCode = 121612, encrypt = true, autoRetry = false, waitResponse = true)]
public class MergeZoneReq : RequestHead{

    /// <summary>
    /// The request sends four int ids and two strings, and attachPlayerPlantId is a string while
    /// the other ids are ints.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public int dstZoneId;

    [JR_Field(fieldIndex = 21)]
    public int selectPlayerInfoId;

    [JR_Field(fieldIndex = 22)]
    public int selectZoneId;

    [JR_Field(fieldIndex = 23)]
    public int attachPlayerInfoId;

    [JR_Field(fieldIndex = 24)]
    public string attachPlayerPlantId;

    [JR_Field(fieldIndex = 25)]
    public string nickName;

	public MergeZoneReq(){}
}

// MergeZoneResp
[JR_Message(messageCode = 221612, encrypt = true, autoRetry = false, waitResponse = true)]
public class MergeZoneResp : ResponseGameHead{

    /// <summary>
    /// The fields from playerInfo through refreshPhysicalIntervalSecond match LoginGameResp by name
    /// and type but sit one or two indexes lower. For example, playerInfo is 20 here and 21 there,
    /// and refreshIMSIntervalSecond is 24 here and 26 there. This class also lacks needCreateRole
    /// and needMergeZone.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public PlayerInfo playerInfo;

    [JR_Field(fieldIndex = 21)]
    public byte needChoosePlant;

    [JR_Field(fieldIndex = 22)]
    public List<ChoosePlantInfo> choosePlantInfoList;

    [JR_Field(fieldIndex = 23)]
    public short has_finish_guide_id;

    [JR_Field(fieldIndex = 24)]
    public short refreshIMSIntervalSecond;

    [JR_Field(fieldIndex = 25)]
    public short refreshScrollMsgIntervalSecond;

    [JR_Field(fieldIndex = 26)]
    public short refreshPhysicalIntervalSecond;

	public MergeZoneResp(){}
}

// ModifyPlayerPlantNameReq
[JR_Message(messageCode = 121128, encrypt = true, autoRetry = false, waitResponse = true)]
public class ModifyPlayerPlantNameReq : RequestHead{

    /// <summary>
    /// playerPlantId is a string, the same type as MergeZoneReq.attachPlayerPlantId. The response
    /// declares no fields beyond its ResponseGameHead base.
    /// </summary>
    [JR_Field(fieldIndex = 21)]
    public string playerPlantId;

    [JR_Field(fieldIndex = 22)]
    public string nickName;

	public ModifyPlayerPlantNameReq(){}
}

// ModifyPlayerPlantNameResp
[JR_Message(messageCode = 221128, encrypt = true, autoRetry = false, waitResponse = true)]
public class ModifyPlayerPlantNameResp : ResponseGameHead{

	public ModifyPlayerPlantNameResp(){}
}

// ModifyPwdReq
[JR_Message(messageCode = 100003, encrypt = true, autoRetry = true, waitResponse = true)]
public class ModifyPwdReq : JR_BaseRequestHead{

    /// <summary>
    /// oldPasswd and newPasswd follow userId and token at 22 and 23, and ModifyPwdResp declares no
    /// fields of its own.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public int userId;

    [JR_Field(fieldIndex = 21)]
    public string token;

    [JR_Field(fieldIndex = 22)]
    public string oldPasswd;

    [JR_Field(fieldIndex = 23)]
    public string newPasswd;

	public ModifyPwdReq(){}
}

// ModifyPwdResp
[JR_Message(messageCode = 200003, encrypt = true, autoRetry = true, waitResponse = true)]
public class ModifyPwdResp : JR_BaseResponseHead{

	public ModifyPwdResp(){}
}

// MosaictPlayerGemReq
[JR_Message(messageCode = 121153, encrypt = true, autoRetry = false, waitResponse = true)]
public class MosaictPlayerGemReq : RequestHead{

    /// <summary>
    /// The request holds one PlayerPlantEquipArray object at index 22, not a list, with indexes 20
    /// and 21 unused. Its response declares no fields.
    /// </summary>
    [JR_Field(fieldIndex = 22)]
    public PlayerPlantEquipArray playerPlantEquipList;

	public MosaictPlayerGemReq(){}
}

// MosaictPlayerGemResp
[JR_Message(messageCode = 221153, encrypt = true, autoRetry = false, waitResponse = true)]
public class MosaictPlayerGemResp : ResponseGameHead{

	public MosaictPlayerGemResp(){}
}

// NewLotteryDailyPrizeReq
[JR_Message(messageCode = 121173, encrypt = true, autoRetry = false, keyMessage = true, waitResponse = true)]
public class NewLotteryDailyPrizeReq : RequestHead{

    /// <summary>
    /// lotteryId at 20 is the only field that sets this request apart from LotteryDailyPrizeReq,
    /// which sends no fields.
    /// </summary>
    [JR_Field(fieldIndex = 20)]
    public int lotteryId;

	public NewLotteryDailyPrizeReq(){}
}

// NewLotteryDailyPrizeResp
[JR_Message(messageCode = 221173, encrypt = true, autoRetry = false, waitResponse = true)]
public class NewLotteryDailyPrizeResp : ResponseGameHead{

    [JR_Field(fieldIndex = 20)]
    public DailyLottery dailyLottery;

    [JR_Field(fieldIndex = 21)]
    public List<BalanceInfo> balanceInfoList;

    [JR_Field(fieldIndex = 22)]
    public GoodsInfo goodsInfo;

    [JR_Field(fieldIndex = 23)]
    public byte isLastLottery;

	public NewLotteryDailyPrizeResp(){}
}

// OpenGiftPackageReq
[JR_Message(messageCode = 121104, encrypt = true, autoRetry = false, waitResponse = true)]
public class OpenGiftPackageReq : RequestHead{

    /// <summary>
    /// packageId sits at 21. The response places balanceInfoList at 22 and goodsInfoList at 24,
    /// leaving 20, 21 and 23 unused there.
    /// </summary>
    [JR_Field(fieldIndex = 21)]
    public int packageId;

	public OpenGiftPackageReq(){}
}

// OpenGiftPackageResp
[JR_Message(messageCode = 221104, encrypt = true, autoRetry = false, waitResponse = true)]
public class OpenGiftPackageResp : ResponseGameHead{

    [JR_Field(fieldIndex = 22)]
    public List<BalanceInfo> balanceInfoList;

    [JR_Field(fieldIndex = 24)]
    public List<GoodsInfo> goodsInfoList;

	public OpenGiftPackageResp(){}
}
