/*
 * Implements the helper interface without calling any native code. Package, version, resource
 * path, dev flag and terminal info come from the bundled config read in the constructor, and every
 * other method answers with fixed values. Login, recharge and micro-pay report their idle status,
 * asset copying reports full progress with a no-function status, and the update check reports that
 * no update is needed. Action methods do nothing, so code that polls these statuses sees an
 * immediate, inert result.
 */
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.NativeCode;
using TaltaNex.Beans;
using TaltaNex.Util;

namespace TaltaNex.NativeCode
{
	public class JR_MacHelper : JR_IHelper
	{
		private JR_ConfigReader reader;
		
		public JR_MacHelper ()
		{
			// readConfig must run here, before any getter below reads from reader.
			reader = new JR_ConfigReader ();
			reader.readConfig ();
		}
		
		public string getResourcePath ()
		{
			Debug.LogError ("getResourcePath mac");
			// Logged at error level each time the path is requested, then read from the config.
			return reader.getResourcePath ();
		}
		
		public int getPlatformPayType ()
		{
			// Pay type 1 and money type 100 are constants here rather than values read from the
			// config.
			return 1;
		}
		
		public int getPlatformMoneyType ()
		{
			return 100;
		}
		
		public int getVersionCode ()
		{
			return reader.getVersionCode ();
		}
		
		public string getVersionName ()
		{
			return reader.getVersionName ();
		}
		
		public string getPackageName ()
		{
			return reader.getPackageName ();
		}
		
		public bool isDevBuild ()
		{
			return reader.isDevBuild ();
		}
	
		public JR_TerminalInfo getTerminalInfo ()
		{
			return reader.getTerminalInfo ();
		}
		
		//		--->资源加载
		public void copyResource ()
		{
			//不需要
		}
		
		public int getResCopyStatus ()
		{
			return (int)eCopyAssetsStatus.NoFuntion;
		}
		
		public int getResCopyPercent ()
		{
			// Reports full progress, so a caller polling the copy sees it already complete.
			return 100;
		}
		
		public void checkUpdate ()
		{
			//不需要
		}
		
		public int getCheckUpdateStatus ()
		{
			// Together with the empty checkUpdate, this lets update polling end at once.
			return (int)eCheckUpdateStatus.NeedNoUpdate;
		}
		
		//		配置文件中已经有resourcePath 所以肯定有sdcard
		public bool isExistSDCard ()
		{
			return true;
		}
	
		//		--->登录
		
		//		暂时没有三方登录
		public bool hasThirdLogin ()
		{
			return false;
		}
		
		//		配置文件中已经有第三方了，所以暂时不做
		public int getLoginPlatformType ()
		{
			//不需要
			return 0;
		}
		
		//		大量采用信号机制，所以没有回调函数
		//		登录
		public void login ()
		{
		
		}

		
		//		返回登录状态
		public int getLoginStatus ()
		{
			// Stays NoLogin because login does nothing here, so login polling never advances.
			return (int)eLoginStatus.NoLogin;
		}
		
		//		查询是否更换了登录帐号，如果更换了，则需要清空message分包和pid
		public bool getIsLoginAccountChanged ()
		{
			return false;
		}

		public void setIsLoginAccountChanged(bool b)
		{

		}
		
		//		返回登录的json,里面包含code uid userName 等信息
		public JR_NativeLoginResult getLoginInfo ()
		{
			
			return null;
		}
		
		//		注销
		public void logout ()
		{
		
		}
		
		//		用户中心  android使用的sdk是要判断被拦截之后，充值没反应的再去用户中心充值
		public void userCenter ()
		{
		
		}
		
		//		充值，没有回调，定时调用getRechargeStatus
		public void recharge (JR_NativeRechargeParm parm)
		{
			
		}
		
		//		返回充值状态
		public int getRechargeStatus ()
		{
			return (int)eRechargeStatus.NoRecharge;
		}
		
		//		返回充值结果
		public JR_NativeRechargeResult getRechargeInfo ()
		{
			
			return null;
		}
		
		//		----计费点充值相关
		
		//		微信支付等是否有计费点
		public void mircoPay (JR_NativeMircoPayParm parm)
		{
		
		}
		
		public int getMircoPayStatus ()
		{
			return (int)eMircoPayStatus.NoPay;
		}
		
		// --->事件上报
		public void reportEvent (string eventId, string eventLabel)
		{
			
		}
		
		public void onExit ()
		{
			
		}
		
//		有退出耗底接口
		public bool hasQuitDeposit ()
		{
			return false;
		}
		
		public void hideFloatIcon (Dictionary<string, string> customParm)
		{

		}
		
		public void showFloatIcon (Dictionary<string, string> customParm)
		{

		}
	}
}
