using UnityEngine;

public class BuyEventConfig
{
		/// <summary>
		/// 战吼
		/// </summary>
		public const int IAP_BATTLE_CRY = 1;

		/// <summary>
		/// 体力
		/// </summary>
		public const int IAP_BUY_UNIT_PHYSICAL = 2;

		/// <summary>
		/// 摇骰子冷却时间
		/// </summary>
		public const int IAP_BUY_GOLD_CD = 3;
	
		/// <summary>
		/// 单挑领地恢复体力
		/// </summary>
		public const int IAP_SINGLE_PVP_ONCE = 4;

		/// <summary>
		/// 更新世界Boss资源
		/// </summary>
		public const int IAP_REFLASH_WORLD_BOSS = 5;
	
		/// <summary>
		/// 扩音喇叭
		/// </summary>
		public const int IAP_TRUMPET = 6;

		/// <summary>
		/// 钻石切割宝石
		/// </summary>
		public const int IAP_DIAMOND_CUT_GEM = 7;

		/// <summary>
		/// 钻石直接进阶第一次购买后的花费
		/// </summary>
		public const int ADVANCE_GOLD_FIR = 8;

		/// <summary>
		/// 钻石直接进阶第二次
		/// </summary>
		public const int ADVANCE_GOLD_SEC = 9;
}
