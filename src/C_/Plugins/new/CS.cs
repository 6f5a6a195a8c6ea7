/*
 * Declares the request and reply message classes that a game client exchanges with its server.
 * Each pair is linked by a JR_Message code in which the reply's code is the request's code plus
 * 100000; for example, 121050 pairs with 221050. Each class gets its header from a base head class
 * and adds public fields, each tagged with a JR_Field index. Every message here sets encrypt and
 * waitResponse to true, and the messages differ in autoRetry, in their base head, and, for one
 * pair, in keyMessage. None of the classes has methods, so their attributes and field types alone
 * set their shape.
 */
using System.Net.Sockets;
using System.Collections.Generic;
using TaltaNex.Beans;
using TaltaNex.Network;

/// <summary>
/// oreId is a byte, so it holds only 0 to 255. The reply at 221050 declares no fields and carries
/// only what ResponseGameHead holds.
/// </summary>
[JR_Message(messageCode = 121050, encrypt = true, autoRetry = false, waitResponse = true)]
public class OpenGoldOreReq : RequestHead
{
    [JR_Field(fieldIndex = 20)]
    public byte oreId;  
}
[JR_Message(messageCode = 221050, encrypt = true, autoRetry = false, waitResponse = true)]
public class OpenGoldOreResp : ResponseGameHead
{
}
/// <summary>
/// gridNum travels as an int and playerPlantId as a string. Indices are set per class, so the reply
/// can use index 21 for its balance list even though the request uses 21 for playerPlantId.
/// </summary>
[JR_Message(messageCode = 121151, encrypt = true, autoRetry = false, waitResponse = true)]
public class OpenPlantGemGridReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public string playerPlantId;
    [JR_Field(fieldIndex = 22)]
    public int gridNum;
}
[JR_Message(messageCode = 221151, encrypt = true, autoRetry = false, waitResponse = true)]
public class OpenPlantGemGridResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 21)]
    public List<BalanceInfo> balanceInfoList;
}
/// <summary>
/// instancesMode and instancesStageId are bytes and cannot exceed 255, while instancesId is an int
/// and tabId a string.
/// </summary>
[JR_Message(messageCode = 122015, encrypt = true, autoRetry = false, waitResponse = true)]
public class PKActivityInstancesReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public string tabId;
    [JR_Field(fieldIndex = 22)]
    public int instancesId;
    [JR_Field(fieldIndex = 23)]
    public byte instancesMode;
    [JR_Field(fieldIndex = 24)]
    public byte instancesStageId;   
}
/// <summary>
/// The reply's indices run from 21 to 27 and then jump to 29, so 28 is not taken in this class. A
/// new field must use an index that no other field in this class already uses.
/// </summary>
[JR_Message(messageCode = 222015, encrypt = true, autoRetry = false, waitResponse = true)]
public class PKActivityInstancesResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 21)]
    public short challengeNum;
    [JR_Field(fieldIndex = 22)]
    public PKInfo pkInfo;
    [JR_Field(fieldIndex = 23)]
    public List<PrizeInfo> pkLotteryPrizeInfoList;
    [JR_Field(fieldIndex = 24)]
    public List<PlayerPlantUpgradeInfo> livePlantLeveInfoList;
    [JR_Field(fieldIndex = 25)]
    public List<PlayerPlantExpDelta> playerPlantExpDeltaList;
    [JR_Field(fieldIndex = 26)]
    public short physicalValue; 
    [JR_Field(fieldIndex = 27)]
    public List<PlayerPropertyArrayPlantExpInfo> propertyArrayPlantDetailInfoList; 
    [JR_Field(fieldIndex = 29)]
    public List<PkAdvanceNumInfo> attackerPkAdvanceNumInfoList;
}
/// <summary>
/// QuickPKNPCReq declares these same two fields with the same indices and types, then adds
/// quickPkTimes at index 23.
/// </summary>
[JR_Message(messageCode = 122003, encrypt = true, autoRetry = false, waitResponse = true)]
public class PKNPCReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public List<PlayerArrayInfo> palyerArrayInfoList;
    [JR_Field(fieldIndex = 22)]
    public InstancesStageInfo instancesStageInfo;   
}
/// <summary>
/// This reply shares PKActivityInstancesResp's field names at indices 22, 23, 24, 27 and 29.
/// However, playerPlantExpDeltaList is at index 26 here and at index 25 there, so an index cannot
/// be copied from one reply to the other without checking it.
/// </summary>
[JR_Message(messageCode = 222003, encrypt = true, autoRetry = false, waitResponse = true)]
public class PKNPCResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 22)]
    public PKInfo pkInfo;
    [JR_Field(fieldIndex = 23)]
    public List<PrizeInfo> pkLotteryPrizeInfoList;
    [JR_Field(fieldIndex = 24)]
    public List<PlayerPlantUpgradeInfo> livePlantLeveInfoList;
    [JR_Field(fieldIndex = 26)]
    public List<PlayerPlantExpDelta> playerPlantExpDeltaList;
    [JR_Field(fieldIndex = 27)]
    public List<PlayerPropertyArrayPlantExpInfo> propertyArrayPlantDetailInfoList;  
    [JR_Field(fieldIndex = 29)]
    public List<PkAdvanceNumInfo> attackerPkAdvanceNumInfoList;
}
/// <summary>
/// This pair sets autoRetry to true on both the request and the reply. The other pairs that do so
/// are PullScrollMsg, QuickFinishDailyTask, Register and ResetEmailPwd. dstRank is an int.
/// </summary>
[JR_Message(messageCode = 122011, encrypt = true, autoRetry = true, waitResponse = true)]
public class PKPvPReq : RequestHead
{
    [JR_Field(fieldIndex = 20)]
    public List<PlayerArrayInfo> srcPalyerArrayInfoList;
    [JR_Field(fieldIndex = 21)]
    public int dstRank;  
}
/// <summary>
/// leftPKTimes and newPkResult are bytes (0 to 255), and deltaExp is a short (-32768 to 32767), so
/// values beyond those ranges cannot be stored. The attacker and resister advance lists are at
/// indices 29 and 30.
/// </summary>
[JR_Message(messageCode = 222011, encrypt = true, autoRetry = true, waitResponse = true)]
public class PKPvPResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 20)]
    public PKInfo pkInfo;
    [JR_Field(fieldIndex = 21)]
    public int curRank;
    [JR_Field(fieldIndex = 22)]
    public short deltaExp;
    [JR_Field(fieldIndex = 23)]
    public byte leftPKTimes;
    [JR_Field(fieldIndex = 24)]
    public List<PvpPlayerInfo> pvpPlayerInfoList;
    [JR_Field(fieldIndex = 25)]
    public byte newPkResult;
    [JR_Field(fieldIndex = 26)]
    public List<PvpHistoryResult> pvpHistPkList;
    [JR_Field(fieldIndex = 27)]
    public PVPDailyAggregate pvpDailyAggregate; 
    [JR_Field(fieldIndex = 28)]
    public PlayerUpgradeInfo playerUpgradeInfo;
    [JR_Field(fieldIndex = 29)]
    public List<PkAdvanceNumInfo> attackerPkAdvanceNumInfoList;
    [JR_Field(fieldIndex = 30)]
    public List<PkAdvanceNumInfo> resisterPkAdvanceNumInfoList;
}
/// <summary>
/// The Pay pair derives from JR_BaseRequestHead and JR_BaseResponseHead instead of RequestHead and
/// ResponseGameHead, as the Register and ResetEmailPwd pairs also do.
/// </summary>
[JR_Message(messageCode = 188401, encrypt = true, autoRetry = false, waitResponse = true)]
public class PayReq : JR_BaseRequestHead
{
    [JR_Field(fieldIndex = 21)]
    public PayInfo payInfo;    
}
/// <summary>
/// The reply adds only payOrderId, a string, to its head.
/// </summary>
[JR_Message(messageCode = 288401, encrypt = true, autoRetry = false, waitResponse = true)]
public class PayResp : JR_BaseResponseHead
{
    [JR_Field(fieldIndex = 21)]
    public string payOrderId;
}
/// <summary>
/// bossId is an int. The reply returns damage and leftCdTime as ints and a single BalanceInfo
/// rather than a list like the one in PlantDoAdvanceResp.
/// </summary>
[JR_Message(messageCode = 127013, encrypt = true, autoRetry = false, waitResponse = true)]
public class PkWorldBossReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public int bossId;
}
[JR_Message(messageCode = 227013, encrypt = true, autoRetry = false, waitResponse = true)]
public class PkWorldBossResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 21)]
    public int damage;
    [JR_Field(fieldIndex = 22)]
    public PKInfo pkInfo;
    [JR_Field(fieldIndex = 23)]
    public int leftCdTime;
    [JR_Field(fieldIndex = 24)]
    public BalanceInfo balanceInfo; 
    [JR_Field(fieldIndex = 25)]
    public List<PkAdvanceNumInfo> pkAdvanceNumInfoList;
}
/// <summary>
/// mainPlayerPlantId is a plain string, but the assisting plants go as a list of SimpleString.
/// mainCurrentStage is a byte.
/// </summary>
[JR_Message(messageCode = 121171, encrypt = true, autoRetry = false, waitResponse = true)]
public class PlantDoAdvanceReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public string mainPlayerPlantId;
    [JR_Field(fieldIndex = 22)]
    public byte mainCurrentStage;
    [JR_Field(fieldIndex = 23)]
    public List<SimpleString> assistPlayerPlantIdList;
}
/// <summary>
/// additionProperty is the only float field in these messages. advanceNum is a byte.
/// </summary>
[JR_Message(messageCode = 221171, encrypt = true, autoRetry = false, waitResponse = true)]
public class PlantDoAdvanceResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 21)]
    public byte advanceNum;
    [JR_Field(fieldIndex = 22)]
    public List<BalanceInfo> balanceInfoList;
    [JR_Field(fieldIndex = 23)]
    public float additionProperty;  
    [JR_Field(fieldIndex = 24)]
    public PlayerPlantDetailInfo playerPlantDetailInfo; 
}
/// <summary>
/// Indices here start at 20, so playerPlantId is at 20, while OpenPlantGemGridReq puts its
/// playerPlantId at 21. locked_type is a byte.
/// </summary>
[JR_Message(messageCode = 121149, encrypt = true, autoRetry = false, waitResponse = true)]
public class PlantLockedReq : RequestHead
{
    [JR_Field(fieldIndex = 20)]
    public string playerPlantId;
    [JR_Field(fieldIndex = 21)]
    public byte locked_type;
}
[JR_Message(messageCode = 221149, encrypt = true, autoRetry = false, waitResponse = true)]
public class PlantLockedResp : ResponseGameHead
{
}
/// <summary>
/// arrayLevel is a short and arrayType and costDiamondUpgrade are bytes. The reply returns its
/// balance list at index 20.
/// </summary>
[JR_Message(messageCode = 121147, encrypt = true, autoRetry = false, waitResponse = true)]
public class PlayerPropertyArrayUpgradeReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public byte arrayType;
    [JR_Field(fieldIndex = 22)]
    public short arrayLevel;
    [JR_Field(fieldIndex = 23)]
    public byte costDiamondUpgrade;
}
[JR_Message(messageCode = 221147, encrypt = true, autoRetry = false, waitResponse = true)]
public class PlayerPropertyArrayUpgradeResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 20)]
    public List<BalanceInfo> balanceInfoList;
}
/// <summary>
/// The request declares no fields, so only what RequestHead carries is sent. The reply returns a
/// list of balances.
/// </summary>
[JR_Message(messageCode = 121170, encrypt = true, autoRetry = false, waitResponse = true)]
public class PrizeChargeReturnAwardReq : RequestHead
{
}
[JR_Message(messageCode = 221170, encrypt = true, autoRetry = false, waitResponse = true)]
public class PrizeChargeReturnAwardResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 21)]
    public List<BalanceInfo> balanceInfoList;
}
[JR_Message(messageCode = 101039, encrypt = true, autoRetry = true, waitResponse = true)]
public class PullScrollMsgReq : RequestHead
{
}
/// <summary>
/// The request derives from RequestHead but this reply derives from JR_BaseResponseHead.
/// QuitChatRoom, RecommendFriend and RecviceGoodsList mix their heads the same way.
/// </summary>
[JR_Message(messageCode = 201039, encrypt = true, autoRetry = true, waitResponse = true)]
public class PullScrollMsgResp : JR_BaseResponseHead
{
    [JR_Field(fieldIndex = 20)]
    public List<ScrollMsgInfo> scrollMsgList;
}
/// <summary>
/// This is the only pair here that sets keyMessage to true. purchaseNum is a short, so a single
/// request cannot ask for more than 32767.
/// </summary>
[JR_Message(messageCode = 121168, encrypt = true, autoRetry = false, waitResponse = true, keyMessage = true)]
public class PurchaseActivityProductReq : RequestHead
{
    [JR_Field(fieldIndex = 20)]
    public int activityId;
    [JR_Field(fieldIndex = 21)]
    public short purchaseNum;
}
/// <summary>
/// The reply's indices go from 20 to 22. Its four lists at 22 to 25 have the same types as
/// PurchaseProductResp's lists at 26 to 29, and three of them also appear in QuickTradeResp at 24
/// to 26.
/// </summary>
[JR_Message(messageCode = 221168, encrypt = true, autoRetry = false, waitResponse = true, keyMessage = true)]
public class PurchaseActivityProductResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 20)]
    public short remainNum;
    [JR_Field(fieldIndex = 22)]
    public List<BalanceInfo> balanceInfoList;
    [JR_Field(fieldIndex = 23)]
    public List<PlayerMagicInfo> magicInfoList;
    [JR_Field(fieldIndex = 24)]
    public List<PlayerPackageInfo> playerPackageInfoList;
    [JR_Field(fieldIndex = 25)]
    public List<PlayerMateriallnfo> materialInfoList;
}
/// <summary>
/// buyNum is a short here but an int in QuickPurchaseReq. productType is a byte.
/// </summary>
[JR_Message(messageCode = 121117, encrypt = true, autoRetry = false, waitResponse = true)]
public class PurchaseProductReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public int productId;
    [JR_Field(fieldIndex = 22)]
    public byte productType;
    [JR_Field(fieldIndex = 23)]
    public short buyNum;
}
/// <summary>
/// The reply's fields begin at index 26 and declare nothing below it.
/// </summary>
[JR_Message(messageCode = 221117, encrypt = true, autoRetry = false, waitResponse = true)]
public class PurchaseProductResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 26)]
    public List<BalanceInfo> balanceInfoList;
    [JR_Field(fieldIndex = 27)]
    public List<PlayerMagicInfo> magicInfoList;
    [JR_Field(fieldIndex = 28)]
    public List<PlayerPackageInfo> playerPackageInfoList;
    [JR_Field(fieldIndex = 29)]
    public List<PlayerMateriallnfo> materialInfoList;
}
/// <summary>
/// purType is a byte. The reply returns balances in two separate BalanceInfo fields, nbBalanceInfo
/// and diamondBalanceInfo, rather than in a list.
/// </summary>
[JR_Message(messageCode = 121145, encrypt = true, autoRetry = false, waitResponse = true)]
public class PurchaseUpgradeSkillReq : RequestHead
{
    [JR_Field(fieldIndex = 20)]
    public int skillId;
    [JR_Field(fieldIndex = 21)]
    public byte purType;
}
[JR_Message(messageCode = 221145, encrypt = true, autoRetry = false, waitResponse = true)]
public class PurchaseUpgradeSkillResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 20)]
    public BalanceInfo nbBalanceInfo;
    [JR_Field(fieldIndex = 21)]
    public BalanceInfo diamondBalanceInfo;
}
/// <summary>
/// The request declares no fields. The reply returns passMaxStage as a short, along with prize,
/// experience and balance lists and an int at index 24.
/// </summary>
[JR_Message(messageCode = 121303, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuickChallengeCaveReq : RequestHead
{   
}
[JR_Message(messageCode = 221303, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuickChallengeCaveResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 21)]
    public short passMaxStage;
    [JR_Field(fieldIndex = 22)]
    public List<PlayerPlantUpgradeInfo> livePlantLeveInfoList;
    [JR_Field(fieldIndex = 23)]
    public List<PrizeInfo> prizeInfo;
    [JR_Field(fieldIndex = 24)]
    public int detalNb;
    [JR_Field(fieldIndex = 25)]
    public List<PlayerPlantExpDelta> playerPlantExpDeltaList;
    [JR_Field(fieldIndex = 26)]
    public List<PlayerPropertyArrayPlantExpInfo> propertyArrayPlantDetailInfoList;
    [JR_Field(fieldIndex = 27)]
    public List<BalanceInfo> balanceInfoList;
}
/// <summary>
/// originalGemType is sent as a byte and comes back in the reply at index 20, next to the gem
/// lists, the balance list and costMoneyTatol.
/// </summary>
[JR_Message(messageCode = 121155, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuickCuttingOriginalGemReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public byte originalGemType;    
}
[JR_Message(messageCode = 221155, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuickCuttingOriginalGemResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 20)]
    public byte originalGemType;
    [JR_Field(fieldIndex = 21)]
    public PlayerCuttingFreeTimes playerCuttingFreeTimes;
    [JR_Field(fieldIndex = 22)]
    public List<GemstoneInfo> gemstoneInfoList;
    [JR_Field(fieldIndex = 23)]
    public List<PlayerGemstoneDetailInfo> playerGemstoneDetailInfoList;
    [JR_Field(fieldIndex = 24)]
    public List<BalanceInfo> balanceInfoList;
    [JR_Field(fieldIndex = 25)]
    public int costMoneyTatol;
}
/// <summary>
/// Both the request and the reply set autoRetry to true. taskId is an int, and the reply returns a
/// single BalanceInfo.
/// </summary>
[JR_Message(messageCode = 121049, encrypt = true, autoRetry = true, waitResponse = true)]
public class QuickFinishDailyTaskReq : RequestHead
{
    [JR_Field(fieldIndex = 20)]
    public int taskId;    
}
[JR_Message(messageCode = 221049, encrypt = true, autoRetry = true, waitResponse = true)]
public class QuickFinishDailyTaskResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 20)]
    public BalanceInfo balanceInfo;
}
/// <summary>
/// quickPkTimes is a byte, so one request asks for at most 255 runs.
/// </summary>
[JR_Message(messageCode = 122012, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuickPKNPCReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public List<PlayerArrayInfo> palyerArrayInfoList;
    [JR_Field(fieldIndex = 22)]
    public InstancesStageInfo instancesStageInfo;
    [JR_Field(fieldIndex = 23)]
    public byte quickPkTimes;  
}
/// <summary>
/// winTimes, loseTimes, equalTimes and starLevel are bytes capped at 255, and guide_id is a short.
/// Unlike PKNPCResp, this reply has no pkInfo field.
/// </summary>
[JR_Message(messageCode = 222012, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuickPKNPCResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 21)]
    public List<PrizeInfo> pkLotteryPrizeInfoList;
    [JR_Field(fieldIndex = 22)]
    public List<PlayerPlantUpgradeInfo> livePlantLeveInfoList;
    [JR_Field(fieldIndex = 23)]
    public short guide_id;
    [JR_Field(fieldIndex = 24)]
    public int attackerPlayerDeltaExp;
    [JR_Field(fieldIndex = 25)]
    public int attackerPlayerNBDelta;
    [JR_Field(fieldIndex = 26)]
    public byte winTimes;
    [JR_Field(fieldIndex = 27)]
    public byte loseTimes;
    [JR_Field(fieldIndex = 28)]
    public byte equalTimes;
    [JR_Field(fieldIndex = 29)]
    public List<PlayerPlantExpDelta> playerPlantExpDeltaList;
    [JR_Field(fieldIndex = 30)]
    public byte starLevel;
    [JR_Field(fieldIndex = 31)]
    public List<PlayerPropertyArrayPlantExpInfo> propertyArrayPlantDetailInfoList;
}
/// <summary>
/// buyType and costType are bytes, and buyNum is an int. The reply returns physicalNum and
/// currentPhysical as ints next to one BalanceInfo.
/// </summary>
[JR_Message(messageCode = 121118, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuickPurchaseReq : RequestHead
{
    [JR_Field(fieldIndex = 20)]
    public byte buyType;
    [JR_Field(fieldIndex = 21)]
    public int buyNum;
    [JR_Field(fieldIndex = 22)]
    public byte costType;
}
[JR_Message(messageCode = 221118, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuickPurchaseResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 20)]
    public BalanceInfo balanceInfo;
    [JR_Field(fieldIndex = 21)]
    public int physicalNum;
    [JR_Field(fieldIndex = 22)]
    public int currentPhysical;
}
/// <summary>
/// goodsId is a string, goodsType a byte and goodsNum an int. The reply's fields start at index 23.
/// </summary>
[JR_Message(messageCode = 121109, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuickTradeReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public string goodsId;
    [JR_Field(fieldIndex = 22)]
    public byte goodsType;
    [JR_Field(fieldIndex = 23)]
    public int goodsNum;
}
[JR_Message(messageCode = 221109, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuickTradeResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 23)]
    public BalanceInfo balanceInfo;
    [JR_Field(fieldIndex = 24)]
    public List<PlayerMagicInfo> magicInfoList;
    [JR_Field(fieldIndex = 25)]
    public List<PlayerPackageInfo> playerPackageInfoList;
    [JR_Field(fieldIndex = 26)]
    public List<PlayerMateriallnfo> materialInfoList;
}
/// <summary>
/// Neither message declares fields, so each carries only its head.
/// </summary>
[JR_Message(messageCode = 125104, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuitChatRoomReq : RequestHead
{
}
[JR_Message(messageCode = 225104, encrypt = true, autoRetry = false, waitResponse = true)]
public class QuitChatRoomResp : JR_BaseResponseHead
{
}
/// <summary>
/// bizType is a byte here but a short in ReceiveRealPrizeReq, even though both use index 22.
/// </summary>
[JR_Message(messageCode = 121124, encrypt = true, autoRetry = false, waitResponse = true)]
public class ReceivePrizeReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public int bizId;
    [JR_Field(fieldIndex = 22)]
    public byte bizType;
}
[JR_Message(messageCode = 221124, encrypt = true, autoRetry = false, waitResponse = true)]
public class ReceivePrizeResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 20)]
    public List<BalanceInfo> balanceInfoList;
    [JR_Field(fieldIndex = 21)]
    public List<GoodsInfo> goodsInfoList; 
    [JR_Field(fieldIndex = 22)]
    public PlayerUpgradeInfo upgradeInfo;
}
/// <summary>
/// Along with bizId and bizType, this request sends qq and phone as strings. Its reply declares no
/// fields.
/// </summary>
[JR_Message(messageCode = 121129, encrypt = true, autoRetry = false, waitResponse = true)]
public class ReceiveRealPrizeReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public int bizId;
    [JR_Field(fieldIndex = 22)]
    public short bizType;
    [JR_Field(fieldIndex = 23)]
    public string qq;
    [JR_Field(fieldIndex = 24)]
    public string phone;
}
[JR_Message(messageCode = 221129, encrypt = true, autoRetry = false, waitResponse = true)]
public class ReceiveRealPrizeResp : ResponseGameHead
{
}
/// <summary>
/// tempGoodsId is a string, and the reply returns residualNum as an int.
/// </summary>
[JR_Message(messageCode = 121108, encrypt = true, autoRetry = false, waitResponse = true)]
public class ReceiveTempGoodsReq : RequestHead
{
    [JR_Field(fieldIndex = 21)]
    public string tempGoodsId;    
}
[JR_Message(messageCode = 221108, encrypt = true, autoRetry = false, waitResponse = true)]
public class ReceiveTempGoodsResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 20)]
    public int residualNum;    
}
/// <summary>
/// vipLevel is a short. The reply returns a list of balances at index 20.
/// </summary>
[JR_Message(messageCode = 121135, encrypt = true, autoRetry = true, waitResponse = true)]
public class ReceiveVipPrizeReq : RequestHead
{
    [JR_Field(fieldIndex = 20)]
    public short vipLevel;    
}
[JR_Message(messageCode = 221135, encrypt = true, autoRetry = false, waitResponse = true)]
public class ReceiveVipPrizeResp : ResponseGameHead
{
    [JR_Field(fieldIndex = 20)]
    public List<BalanceInfo> balanceInfoList;    
}
/// <summary>
/// The request declares no fields. The reply returns a list of StrangePlayerInfo at index 20.
/// </summary>
[JR_Message(messageCode = 120104, encrypt = true, autoRetry = false, waitResponse = true)]
public class RecommendFriendReq : RequestHead
{
}
[JR_Message(messageCode = 220104, encrypt = true, autoRetry = false, waitResponse = true)]
public class RecommendFriendResp : JR_BaseResponseHead
{
    [JR_Field(fieldIndex = 20)]
    public List<StrangePlayerInfo> strangePlayerInfoList;
}
/// <summary>
/// The request declares no fields. The reply adds goodsFreeNum as a short and rewardNB as an int
/// beside the balance list.
/// </summary>
[JR_Message(messageCode = 120112, encrypt = true, autoRetry = false, waitResponse = true)]
public class RecviceGoodsListReq : RequestHead
{
}
[JR_Message(messageCode = 220112, encrypt = true, autoRetry = false, waitResponse = true)]
public class RecviceGoodsListResp : JR_BaseResponseHead
{
    [JR_Field(fieldIndex = 20)]
    public List<BalanceInfo> balanceInfoList;
    [JR_Field(fieldIndex = 21)]
    public short goodsFreeNum;
    [JR_Field(fieldIndex = 22)]
    public int rewardNB; 
}
/// <summary>
/// quick and source are bytes. userName and passwd are strings, and terminalInfo is a
/// JR_TerminalInfo at index 24.
/// </summary>
[JR_Message(messageCode = 100001, encrypt = true, autoRetry = true, waitResponse = true)]
public class RegisterReq : JR_BaseRequestHead
{
    [JR_Field(fieldIndex = 20)]
    public byte quick;
    [JR_Field(fieldIndex = 21)]
    public byte source;
    [JR_Field(fieldIndex = 22)]
    public string userName;
    [JR_Field(fieldIndex = 23)]
    public string passwd;
    [JR_Field(fieldIndex = 24)]
    public JR_TerminalInfo terminalInfo;
}
/// <summary>
/// The reply returns userName, token, password and appToken as strings and userId as an int.
/// </summary>
[JR_Message(messageCode = 200001, encrypt = true, autoRetry = true, waitResponse = true)]
public class RegisterResp : JR_BaseResponseHead
{
    [JR_Field(fieldIndex = 20)]
    public string userName;
    [JR_Field(fieldIndex = 21)]
    public int userId;
    [JR_Field(fieldIndex = 22)]
    public string token;
    [JR_Field(fieldIndex = 23)]
    public string password;
    [JR_Field(fieldIndex = 24)]
    public string appToken;
}
/// <summary>
/// Sends username and Email as strings at indices 20 and 21. The reply at 200006 adds nothing to
/// JR_BaseResponseHead.
/// </summary>
[JR_Message(messageCode = 100006, encrypt = true, autoRetry = true, waitResponse = true)]
public class ResetEmailPwdReq : JR_BaseRequestHead
{    
	[JR_Field(fieldIndex = 20)]
	public string username;
    [JR_Field(fieldIndex = 21)]
    public string Email;
}
[JR_Message(messageCode = 200006, encrypt = true, autoRetry = true, waitResponse = true)]
public class ResetEmailPwdResp : JR_BaseResponseHead
{  
}
