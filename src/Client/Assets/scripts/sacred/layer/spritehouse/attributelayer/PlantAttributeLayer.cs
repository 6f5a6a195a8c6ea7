using UnityEngine;

public class PartnersAddTotalAttribute
{
    /// <summary>
    /// 精灵血量重生增加基本表中的血量百分比
    /// </summary>
    public float hp_promote;

    /// <summary>
    /// 精灵物理攻击重生增加基本表中的物理攻击百分比
    /// </summary>
    public float physical_attack_promote;

    /// <summary>
    /// 精灵魔法攻击重生增加基本表中的魔法攻击百分比
    /// </summary>
    public float magic_attack_promote;

    /// <summary>
    /// 精灵物理防御重生增加基本表中的物理防御百分比
    /// </summary>
    public float physical_defense_promote;

    /// <summary>
    /// 精灵魔法防御重生增加基本表中的魔法防御百分比
    /// </summary>
    public float magic_defense_promote;

    /// <summary>
    /// 精灵暴击重生增加基本表中的暴击百分比
    /// </summary>
    public float crit_promote;

    /// <summary>
    /// 精灵魔法格挡重生增加基本表中的魔法格挡百分比
    /// </summary>
    public float magic_parry_promote;

    /// <summary>
    /// 精灵物理格挡重生增加基本表中的物理格挡百分比
    /// </summary>
    public float physical_parry_promote;
    /// <summary>
    /// 精灵强化等级
    /// </summary>
    public int plant_attack;
}

public class PlantTotalAtributeInfo
{
    public string plantHP;
    public string plantAttack;
    public string plantPhysicalDefence;
    public string plantMagicDefence;
    public string physicalParryProbability;
    public string magicParryProbability;
    public string critProbability;
}
