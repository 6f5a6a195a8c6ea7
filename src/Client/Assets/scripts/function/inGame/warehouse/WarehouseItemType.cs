// WarehouseItemInfo.itemType 的取值：1礼包 2材料 3道具
public class WarehouseItemType
{
	public const int Material = 2;
	public const int Magic = 3;
}
