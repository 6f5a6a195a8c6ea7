/*
 * Forwards platform queries and actions to a Java singleton through Unity's AndroidJavaObject
 * bridge, calling each Java method by name. The singleton is obtained once in the constructor.
 * Structured inputs (recharge, micro-pay and float-icon parameters) are serialized to JSON with
 * JsonMapper before the call. Terminal and login info come back as JSON strings and are parsed
 * into bean objects. Long operations such as asset copying, update checks, login and recharge are
 * started by a void call, and their outcome is read back by polling the matching status or
 * progress getter.
 */
using System;
using UnityEngine;
using TaltaNex.Util;
using TaltaNex.Beans;

namespace TaltaNex.NativeCode
{
	public class JR_AndroidHelper : JR_IHelper
	{
		/// <summary>
		/// Java-side instance that almost every call goes through; it is set in the constructor and
		/// released in the finalizer.
		/// </summary>
		private AndroidJavaObject m_JniGameLib = null;
		
		public JR_AndroidHelper ()
		{
			var jcGameLib = new AndroidJavaClass ("com.android.gamelib.JniGameLib");
			// The static getInstance call returns the Java-side object; the class handle itself is
			// not kept.
			m_JniGameLib = jcGameLib.CallStatic<AndroidJavaObject> ("getInstance");
		}
		
		~JR_AndroidHelper ()
		{
			// AndroidJavaObject holds a JNI reference that Dispose releases; the null check skips
			// this when the constructor never assigned the field.
			if (m_JniGameLib != null) {
				m_JniGameLib.Dispose ();
				m_JniGameLib = null;
			}
		}
		
		public string getResourcePath ()
		{
			return m_JniGameLib.Call<String> ("getResourcePath");
		}
		
		public int  getPlatformPayType ()
		{
			return m_JniGameLib.Call<int> ("getRechargePayType");
		}
		
		public int getPlatformMoneyType ()
		{
			return m_JniGameLib.Call<int> ("getRechargeMoneyType");
		}
		
		public int getVersionCode ()
		{
			return m_JniGameLib.Call<int> ("getVersionCode");
		}
		
		public string getVersionName ()
		{
			return m_JniGameLib.Call<string> ("getVersionName");
		}

		public bool getIsLoginAccountChanged()
		{
			// Read from the separate object JNIHelper holds rather than m_JniGameLib; the Java
			// side answers with an int, and only 1 counts as changed.
			int n = JNIHelper.m_JniUMengLib.Call<int> ("getIsLoginAccountChanged");
			return n == 1;
		}

		public void setIsLoginAccountChanged(bool b)
		{
			JNIHelper.m_JniUMengLib.Call ("setIsLoginAccountChanged");
		}
		
		public string getPackageName ()
		{
			return m_JniGameLib.Call<String> ("getPackageName");
		}
		
		public JR_NativeRechargeResult getRechargeInfo ()
		{
			return null;
		}
		
		public bool isDevBuild ()
		{
			return m_JniGameLib.Call<bool> ("isDevBuild");
		}
		
		public JR_TerminalInfo getTerminalInfo ()
		{
			string terminalInfoStr = m_JniGameLib.Call<string> ("getTerminalInfoStr");
			
			// A null or empty string yields null instead of a parsed object.
			if (!string.IsNullOrEmpty (terminalInfoStr)) {
				return JsonMapper.ToObject<JR_TerminalInfo> (terminalInfoStr);
			}
			return null;
		}
		
		//		--->资源加载
		public void copyResource ()
		{
			// Starts the copy; its state and percentage are then polled through getResCopyStatus
			// and getResCopyPercent.
			m_JniGameLib.Call ("copyAssets");
		}
		
		public int getResCopyStatus ()
		{
			return m_JniGameLib.Call<int> ("getCopyAssetsStatus");
		}
		
		public int getResCopyPercent ()
		{
			return m_JniGameLib.Call<int> ("getCopyAssetsProgress");
		}
		
		public void checkUpdate ()
		{
			// The true argument is passed straight to the Java checkUpdate; the result is polled
			// through getCheckUpdateStatus.
			m_JniGameLib.Call ("checkUpdate", true);
		}
		
		public int getCheckUpdateStatus ()
		{
			return m_JniGameLib.Call<int> ("getCheckUpdateStatus");
		}
		
		public bool isExistSDCard ()
		{
			var path = m_JniGameLib.Call<string> ("getResourcePath");
			
			// External storage is inferred from a non-empty resource path; no storage API is
			// queried here.
			if (!string.IsNullOrEmpty (path)) {
				return true;
			}
			return false;
		}
		
		//		--->登录
		
		public bool hasThirdLogin ()
		{
			bool hasThird = m_JniGameLib.Call<bool> ("hasThirdLogin");
			return hasThird;
		}
		
		public int getLoginPlatformType ()
		{
			return m_JniGameLib.Call<int> ("getLoginPlatformType");
		}

		public void login ()
		{
			// The empty string fills the Java method's string parameter; the outcome is polled
			// through getLoginStatus and fetched with getLoginInfo.
			m_JniGameLib.Call ("login", string.Empty);
			Debug.Log ("jni Call JniGameLib.login");
		}
		
		public int getLoginStatus ()
		{
			return m_JniGameLib.Call<int> ("getLoginStatus");
		}
		
		public JR_NativeLoginResult getLoginInfo ()
		{
			string s = m_JniGameLib.Call<string> ("getLoginResult");
			return JsonMapper.ToObject<JR_NativeLoginResult> (s);
		}
		
		public void logout ()
		{
			m_JniGameLib.Call ("logout", string.Empty);
		}
		
		public void userCenter ()
		{
			m_JniGameLib.Call ("userCenter", string.Empty);
		}
		
		
		public void recharge (JR_NativeRechargeParm parm)
		{
			// The bean crosses the bridge as a JSON string; getRechargeStatus then reports how the
			// recharge went.
			string paramStr = JsonMapper.ToJson (parm);
			m_JniGameLib.Call ("recharge", paramStr);
		}
		
		public int getRechargeStatus ()
		{
			return m_JniGameLib.Call<int> ("getRechargeStatus");
		}
		
		public void mircoPay (JR_NativeMircoPayParm parm)
		{
			string paramStr = JsonMapper.ToJson (parm);
			m_JniGameLib.Call ("mircoPay", paramStr);
		}
		
		public int getMircoPayStatus ()
		{
			return m_JniGameLib.Call<int> ("getMircoPayStatus");
		}
		
		public void reportEvent (string eventId, string eventLabel)
		{
			m_JniGameLib.Call ("reportEvent", eventId, eventLabel);
		}
		
		public void onExit ()
		{
			m_JniGameLib.Call ("onExit");
		}
		
		public bool hasQuitDeposit ()
		{
			// Invokes the Java quitDeposit and reports true whatever that call does.
			m_JniGameLib.Call ("quitDeposit", string.Empty);
			return true;
		}
		
		public void hideFloatIcon (System.Collections.Generic.Dictionary<string, string> customParm)
		{
			// The dictionary is sent as a JSON object string, for example {"k":"v"}; showFloatIcon
			// does the same.
			string parm = JsonMapper.ToJson (customParm);
			m_JniGameLib.Call ("hideFloatIcon", parm);
		}
		
		public void showFloatIcon (System.Collections.Generic.Dictionary<string, string> customParm)
		{
			string parm = JsonMapper.ToJson (customParm);
			m_JniGameLib.Call ("showFloatIcon", parm);
		}
	}

}
