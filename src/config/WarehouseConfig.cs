//仓库的配置
public class WarehouseConfig{
	

    ///仓库道具上限 WAREHOUSE_MAX_ITEMS
    public static int WAREHOUSE_MAX_ITEMS = 30;

}
