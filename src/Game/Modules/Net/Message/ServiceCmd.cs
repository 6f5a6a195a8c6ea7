/*
 * Int constants in the btmsg namespace that name nine grid, gift, repository and trade response
 * codes from MessageCodeConfig. Because they are const, they can serve as switch case labels
 * against an int message code.
 */
namespace btmsg
{
    public class ServiceCmd
    {
        public const int CMD_UNLOCK_GRID = MessageCodeConfig.UnlockGridResp_Code;
        public const int CMD_OPEN_GIFT_PACKAGE = MessageCodeConfig.OpenGiftPackageResp_Code;
        public const int CMD_USE_REPO_MAGIC = MessageCodeConfig.UseRepoMagicResp_Code;
        public const int CMD_EXCHANGE_GOODS = MessageCodeConfig.ExchangeGoodsResp_Code;
        public const int CMD_GET_TEMPORARY_REPOSITORY_INFORMATION = MessageCodeConfig.GetTempRepositoryResp_Code;
        public const int CMD_RECEIVE_TEMP_GOODS = MessageCodeConfig.ReceiveTempGoodsResp_Code;
        public const int CMD_QUICK_TRADE = MessageCodeConfig.QuickTradeResp_Code;
        public const int CMD_BATCH_OPEN_GIFT_PACKAGE = MessageCodeConfig.BatchOpenGiftPackageResp_Code;
        public const int CMD_BATCH_RECEIVE_TEMP_GOODS = MessageCodeConfig.BatchReceiveTempGoodsResp_Code;
    }
}
