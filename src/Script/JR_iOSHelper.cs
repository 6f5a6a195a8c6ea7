/*
 * Bridges the helper interface to native functions linked into the iOS app binary. Each public
 * method forwards to its IOS_ counterpart. Parameter beans and dictionaries are serialized to JSON
 * before the call, and JSON strings returned for terminal, login and recharge info are parsed into
 * beans, with a null or empty string yielding null. Long operations are started by a void call and
 * their outcome is read by polling the matching status getter. Micro-pay is not forwarded to
 * native code, and storage presence is a constant true.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using TaltaNex.Util;
using TaltaNex.Beans;

namespace TaltaNex.NativeCode
{
	public class JR_iOSHelper : JR_IHelper
	{
		
		#region implemented dll method
		/// <summary>
		/// "__Internal" makes the runtime resolve each symbol in the app's own statically linked
		/// code, so every extern name must match a C function exported by the native plugin. For
		/// string returns the marshaler frees the returned char pointer, so native code must hand
		/// back heap-allocated memory.
		/// </summary>
		[DllImport ("__Internal")]
		private static extern string IOS_getResourcePath ();
		
		[DllImport ("__Internal")]
		private static extern int IOS_getRechargePayType ();
		
		[DllImport ("__Internal")]
		private static extern int IOS_getRechargeMoneyType ();
		
		[DllImport ("__Internal")]
		private static extern int IOS_getVersionCode ();
		
		[DllImport ("__Internal")]
		private static extern string IOS_getVersionName ();
		
		[DllImport ("__Internal")]
		private static extern string IOS_getPackageName ();
		
		[DllImport ("__Internal")]
		private static extern bool IOS_isDevBuild ();
		 
		[DllImport ("__Internal")]
		private static extern string IOS_getTerminalInfoStr ();
		
		[DllImport ("__Internal")]
		private static extern void IOS_copyAssets ();
		
		[DllImport ("__Internal")]
		private static extern int IOS_getCopyAssetsStatus ();
		
		[DllImport ("__Internal")]
		private static extern int IOS_getCopyAssetsProgress ();
		
		[DllImport ("__Internal")]
		private static extern void IOS_checkUpdate (bool b);
		
		[DllImport ("__Internal")]
		private static extern int IOS_getCheckUpdateStatus ();
		
		[DllImport ("__Internal")]
		private static extern bool IOS_hasThirdLogin ();
		
		[DllImport ("__Internal")]
		private static extern int IOS_getLoginPlatformType ();

		
		[DllImport ("__Internal")]
		private static extern void IOS_login (string s);
		
		[DllImport ("__Internal")]
		private static extern int IOS_getLoginStatus ();
		
		[DllImport ("__Internal")]
		private static extern bool IOS_getIsLoginAccountChanged ();
		
		[DllImport ("__Internal")]
		private static extern void IOS_setIsLoginAccountChanged (bool b);
		
		[DllImport ("__Internal")]
		private static extern string IOS_getLoginResult ();
		
		[DllImport ("__Internal")]
		private static extern string IOS_getRechargeResult ();
		
		[DllImport ("__Internal")]
		private static extern void IOS_logout (string s);
		
		[DllImport ("__Internal")]
		private static extern void IOS_userCenter (string s);
		
		[DllImport ("__Internal")]
		private static extern void IOS_onExit ();

		[DllImport ("__Internal")]
		private static extern bool IOS_hasQuitDeposit ();
		
		[DllImport ("__Internal")]
		private static extern void IOS_hideFloatIcon (string customParmStr);

		[DllImport ("__Internal")]
		private static extern void IOS_showFloatIcon (string customParmStr);
		
		[DllImport ("__Internal")]
		private static extern void IOS_recharge (string rechargeParmStr);

		[DllImport ("__Internal")]
		private static extern int IOS_getRechargeStatus ();

		[DllImport ("__Internal")]
		private static extern void IOS_mircoPay (string mircoPayParmStr);

		[DllImport ("__Internal")]
		private static extern int IOS_getMircoPayStatus ();

		[DllImport ("__Internal")]
		private static extern void IOS_reportEvent (string eventId, string eventLabel);
        #endregion
		public JR_iOSHelper ()
		{
		}
		
		public string getResourcePath ()
		{
			return IOS_getResourcePath ();
		}
		
		public int getPlatformPayType ()
		{
			return IOS_getRechargePayType ();
		}
		
		public int getPlatformMoneyType ()
		{
			return IOS_getRechargeMoneyType ();
		}
		
		public int getVersionCode ()
		{
			return IOS_getVersionCode ();
		}
		
		public string getVersionName ()
		{
			return IOS_getVersionName ();
		}
		
		public string getPackageName ()
		{
            // The native getter runs twice, once for the log line and once for the return value.
            Debug.LogError("packageName =" + IOS_getPackageName());
			return IOS_getPackageName ();
		}
		
		public bool isDevBuild ()
		{
			return IOS_isDevBuild ();
		}

		public JR_TerminalInfo getTerminalInfo ()
		{
			string terminalInfoStr = IOS_getTerminalInfoStr ();
			
			if (!string.IsNullOrEmpty (terminalInfoStr)) {
				JR_TerminalInfo ret = JsonMapper.ToObject<JR_TerminalInfo> (terminalInfoStr);
				// The channelId is logged at error level whenever terminal info parses.
				Debug.LogError ("channelId=" + ret.channelId);
				return ret;
			}
			return null;
		}
		
//		--->资源加载
		public void copyResource ()
		{
			IOS_copyAssets ();
		}
		
		public int getResCopyStatus ()
		{
			return IOS_getCopyAssetsStatus ();
		}
		
		public int getResCopyPercent ()
		{
			return IOS_getCopyAssetsProgress ();
		}

		public void checkUpdate ()
		{
			IOS_checkUpdate (true);
		}
		
		public int getCheckUpdateStatus ()
		{
			return IOS_getCheckUpdateStatus ();
		}

		public bool isExistSDCard ()
		{
			// No native call is made here; iOS always reports storage present.
			return true;
		}
		
//		--->登录

		public bool hasThirdLogin ()
		{
			return IOS_hasThirdLogin ();
		}
		
		public int getLoginPlatformType ()
		{
			return IOS_getLoginPlatformType ();
		}
		
		public void login ()
		{
			// The empty string fills the native function's string parameter; the outcome is polled
			// through getLoginStatus and fetched with getLoginInfo.
			IOS_login (string.Empty);
		}
		
		public int getLoginStatus ()
		{
			return IOS_getLoginStatus ();
		}
		
		public JR_NativeLoginResult getLoginInfo ()
		{
			string s = IOS_getLoginResult ();

			if (!string.IsNullOrEmpty (s)) {
				return JsonMapper.ToObject<JR_NativeLoginResult> (s);
			}
			return null;
		}
		
		public JR_NativeRechargeResult getRechargeInfo ()
		{
			string s = IOS_getRechargeResult ();
			
			if (!string.IsNullOrEmpty (s)) {
				return JsonMapper.ToObject<JR_NativeRechargeResult> (s);
			}
			return null;
		}

		public bool getIsLoginAccountChanged()
		{
			return IOS_getIsLoginAccountChanged();
		}
		
		public void setIsLoginAccountChanged(bool b)
		{
			// The flag is passed to native code unchanged, so it can be cleared from C# after an
			// account change has been handled.
			IOS_setIsLoginAccountChanged(b);
		}
		
		public void logout ()
		{
			IOS_logout (string.Empty);
		}
		

		public void userCenter ()
		{
			IOS_userCenter (string.Empty);
		}

		
		public void recharge (JR_NativeRechargeParm parm)
		{
			// The recharge bean is serialized with JsonMapper, and the result is then polled
			// through getRechargeStatus and read with getRechargeInfo.
			string paramStr = JsonMapper.ToJson (parm);
			IOS_recharge (paramStr);
		}

		public int getRechargeStatus ()
		{
			return IOS_getRechargeStatus ();
		}

		public void mircoPay (JR_NativeMircoPayParm parm)
		{

		}

		public int getMircoPayStatus ()
		{
			// A constant status, matching the empty mircoPay above.
			return (int)eMircoPayStatus.NoPay;
		}

		
		public void reportEvent (string eventId, string eventLabel)
		{
			IOS_reportEvent (eventId, eventLabel);
		}

		public void onExit ()
		{
			IOS_onExit ();
		}

		public bool hasQuitDeposit ()
		{
			// Unlike the other platform helpers, the native side decides this answer.
			return IOS_hasQuitDeposit ();
		}

		public void hideFloatIcon (Dictionary<string, string> customParm)
		{
			// The dictionary is sent as a JSON object string, for example {"k":"v"}; showFloatIcon
			// does the same.
			string parm = JsonMapper.ToJson (customParm);
			IOS_hideFloatIcon (parm);
		}

		public void showFloatIcon (Dictionary<string, string> customParm)
		{
			string parm = JsonMapper.ToJson (customParm);
			IOS_showFloatIcon (parm);
		}
		
		
	}
}
