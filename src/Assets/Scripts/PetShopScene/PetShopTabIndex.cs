// 宠物商店的选项卡
public enum PetShopTabIndex
{
    /// <summary>
    /// Explicit values 0 to 2 keep each tab's number stable if the members move.
    /// </summary>
    LuckyEggLottey = 0,
    ActivityEggLottery = 1,
    PetLottery = 2,
}
