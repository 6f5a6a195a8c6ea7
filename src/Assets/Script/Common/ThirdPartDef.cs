// 第三方平台号, 即JR_NativeHelper.getLoginPlatformType()的值(同DataConfig.PLATFORM_*)

// 自有帐号(direct, 桌面版为0)与腾讯
public class ThirdPartPlatformDef
{
	/// <summary>
	/// These are const values, so they are copied into calling assemblies at build time, and
	/// changing one means rebuilding those assemblies.
	/// </summary>
	public const int direct = 0;
	public const int tencent = 30;
}

/// <summary>
/// The values 5 and 17 also appear in JR_ThirdPartType below.
/// </summary>
public enum ThirdPartInfo
{
	UCPlant = 5,
	MIPlant = 15,
	QH360Plant = 17,
	HuaweiPlant = 31,
	MeizuPlant = 32,
	OPPOPlant = 33,
	VIVOPlant = 34,
}

namespace TaltaNex.JRConfig
{
	public enum JR_ThirdPartType
	{
		THIRD_UCGAME = 5,
		THIRD_QIHOO = 17,
		THIRD_LENOVO = 29,
	}
}
