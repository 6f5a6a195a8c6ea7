/*
 * Declares the per-platform native interface that JR_NativeHelper forwards to: resource paths and
 * copying, update checks, third-party login, recharge, and float icon control. Long operations
 * come as a void start call plus a separate int status getter, such as copyResource with
 * getResCopyStatus, login with getLoginStatus, and recharge with getRechargeStatus. The enums
 * below name the status numbers that platforms without a feature return so the flow can continue.
 */
using System.Collections.Generic;
using TaltaNex.Beans;

namespace TaltaNex.NativeCode
{
	// 各平台原生接口(Android/iOS/Mac/Win)
	public interface JR_IHelper
	{
		string getResourcePath ();
		int getPlatformPayType ();
		int getPlatformMoneyType ();
		int getVersionCode ();
		string getVersionName ();
		string getPackageName ();
		bool isDevBuild ();
		JR_TerminalInfo getTerminalInfo ();

		void copyResource ();
		int getResCopyStatus ();
		int getResCopyPercent ();
		void checkUpdate ();
		int getCheckUpdateStatus ();
		bool isExistSDCard ();

		bool hasThirdLogin ();
		int getLoginPlatformType ();
		void login ();
		int getLoginStatus ();
		JR_NativeLoginResult getLoginInfo ();
		bool getIsLoginAccountChanged ();
		void setIsLoginAccountChanged (bool b);
		void logout ();
		void userCenter ();

		void recharge (JR_NativeRechargeParm parm);
		int getRechargeStatus ();
		JR_NativeRechargeResult getRechargeInfo ();

		bool hasQuitDeposit ();
		void hideFloatIcon (Dictionary<string, string> customParm);
		void showFloatIcon (Dictionary<string, string> customParm);
	}

	// 状态值同JNIConfig; 平台无此功能时(No*)取能让流程继续的值
	public enum eCopyAssetsStatus
	{
		NoFuntion = 82,	// = ASSETS_COPY_SUCCESS
	}

	public enum eCheckUpdateStatus
	{
		NeedNoUpdate = 18,	// = UPGRADE_NOUPGRADE
	}

	public enum eLoginStatus
	{
		NoLogin = 33,	// = LOGIN_FAIL
	}

	public enum eRechargeStatus
	{
		NoRecharge = 65,	// = RECHANGE_FAIL
	}

	public enum eMircoPayStatus
	{
		NoPay = 49,	// = MIRCOPAY_FAIL
	}

	// 平台号同DataConfig.PLATFORM_*
	public enum JR_ThirdPartyType
	{
		XIAOMI = 15,
	}
}
