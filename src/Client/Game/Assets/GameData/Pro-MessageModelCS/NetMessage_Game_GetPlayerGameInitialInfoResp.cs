/*
 * Response that loads the player's starting state in one message: unlocked magic, material and
 * plant grid counts with their items, packages, main and daily tasks, lineups, instance progress
 * and grades, skills, events, chat app info, and per-plant lock, gem, VIP and appearance data. It
 * ends with two float bonus ratios, one for different plants and one for plants with the same
 * attribute. Smaller responses such as the plant house, gem and instance-progress ones return
 * subsets of the same list types.
 */
using TaltaNex.Network;
using System.Collections.Generic;

/// <summary>
/// Pairs with request code 121607; each unlock count is a byte, from 0 to 255.
/// </summary>
[JR_MessageAttribute(messageCode = 221607, encrypt = true, autoRetry = true, waitResponse = true)]
public class GetPlayerGameInitialInfoResp : ResponseGameHead
{
    // 已解锁的法术格子
    [JR_FieldAttribute(fieldIndex = 20)]
    public byte unlockMagicGridsNum;

    // 拥有的（已解锁）的魔法物品信息
    [JR_FieldAttribute(fieldIndex = 21)]
    public List<PlayerMagicInfo> magicInfoList;

    // （背包类）拥有的物品信息，包含魔法物品、宠物、误导
    [JR_FieldAttribute(fieldIndex = 22)]
    public List<PlayerPackageInfo> playerPackageInfoList;

    // 已解锁材料格子数
    [JR_FieldAttribute(fieldIndex = 23)]
    public byte unlockMaterialGridsNum;

    // 材料信息
    [JR_FieldAttribute(fieldIndex = 24)]
    public List<PlayerMateriallnfo> materialInfoList;

    // 已解锁的植物格子数
    [JR_FieldAttribute(fieldIndex = 25)]
    public byte unlockPlantGridsNum;

    // 植物信息详细列表
    [JR_FieldAttribute(fieldIndex = 26)]
    public List<PlayerPlantDetailInfo> plantInfoList;

    // 任务信息
    [JR_FieldAttribute(fieldIndex = 27)]
    public List<TaskInfo> taskInfo;
    /// <summary>
    /// Player lineups; the instance-progress response returns the same type at fieldIndex 22.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 28)]
    public List<PlayerArrayInfo> playerArrayInfoList;
    /// <summary>
    /// Deepest stage finished per instance; the instance-progress response returns this at
    /// fieldIndex 23.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 29)]
    public List<InstancesStageInfo> instancesFinishMaxDepthInfoList;

    // 第三方聊天应用信息
    [JR_FieldAttribute(fieldIndex = 30)]
    public ThirdChatAppInfo thirdChatAppInfo;
    /// <summary>
    /// Skills owned by the player.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 31)]
    public List<SkillInfo> skillInfoList;
    /// <summary>
    /// Grades for each instance stage; the instance-progress response returns this at fieldIndex
    /// 24.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 32)]
    public List<InstancesStageGrade> instancesStageGradeList;
    /// <summary>
    /// Current event entries.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 33)]
    public List<ExcitingActivities> excitingActivitiesList;

    // 获取每日任务信息
    [JR_FieldAttribute(fieldIndex = 34)]
    public List<TaskInfo> dailyTaskInfoList;

    // 植物锁定信息
    [JR_FieldAttribute(fieldIndex = 35)]
    public List<PlayerPlantLockedInfo> playerPlantLockedInfoList;
    /// <summary>
    /// Player property lineups.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 36)]
    public List<PlayerPropertyArray> playerPropertyArrayList;

    // 植物宝石镶嵌信息
    [JR_FieldAttribute(fieldIndex = 37)]
    public List<PlayerPlantGemGridInfo> playerPlantGemGridInfoList;
    /// <summary>
    /// VIP data for each plant; the plant house response returns the same type at fieldIndex 25.
    /// </summary>
    [JR_FieldAttribute(fieldIndex = 38)]
    public List<PlayerPlantVipInfo> playerPlantVipInfoList;

    // 植物外观等级信息
    [JR_FieldAttribute(fieldIndex = 39)]
    public List<PlayerPlantAdvanceInfo> playerPlantAdvanceInfoList;

    // 不同植物加成系数
    [JR_FieldAttribute(fieldIndex = 40)]
    public float diffPlantBonusRatio;

    // 同属性植物加成系数
    [JR_FieldAttribute(fieldIndex = 41)]
    public float samePlantBonusRatio;
}
