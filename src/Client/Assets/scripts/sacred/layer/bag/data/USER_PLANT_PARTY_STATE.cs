// 精灵的出战状态（PlayerPlantDetailInfo.isArray），同user_plant.PLANT_STUTAS_*
public enum USER_PLANT_PARTY_STATE
{
    STATE_NONE = 0,     // 未上阵
    STATE_IN_PVE = 1,   // 在阵型中
    STATE_IN_PVP = 2,   // 在比赛阵型中
    STATE_IN_BOTH = 4,  // 两者都在
}
