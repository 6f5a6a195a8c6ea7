/*
 * Lazily created singleton whose private constructor picks one JR_IHelper implementation for the
 * running platform and forwards every call to it unchanged. Android and iPhone players get their
 * own helpers, and the macOS player and editor share the Mac helper. Every other platform,
 * including the Windows editor, falls through to the Windows helper. The choice is fixed for the
 * process, since m_Helper is set once and never reassigned. Two wrappers rename interface methods:
 * getIsLoginAccountChange and setIsLoginAccountChange call the Changed variants.
 */
using System.Collections.Generic;
using UnityEngine;
using TaltaNex.Beans;

namespace TaltaNex.NativeCode
{
	public class JR_NativeHelper
	{
		private static JR_NativeHelper m_Instance = null;
		
		private JR_IHelper m_Helper;
		
		/// <summary>
		/// Private, so instances only come from getInstance, and the platform check runs once, on
		/// first access.
		/// </summary>
		private JR_NativeHelper ()
		{
			if (Application.platform == RuntimePlatform.Android) {
				m_Helper = new JR_AndroidHelper ();
			} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
				m_Helper = new JR_iOSHelper ();
			} else if (Application.platform == RuntimePlatform.OSXPlayer
				|| Application.platform == RuntimePlatform.OSXEditor) {
				m_Helper = new JR_MacHelper ();
			} else {
				m_Helper = new JR_WinHelper ();
			}
		}
		
		public static JR_NativeHelper getInstance ()
		{
			if (m_Instance == null) {
				m_Instance = new JR_NativeHelper ();
			}
			return m_Instance;
		}
		
		/// <summary>
		/// None of the wrappers below add checks, so null arguments and failures behave exactly as
		/// they do in the platform helper.
		/// </summary>
		public string getResourcePath ()
		{
			return m_Helper.getResourcePath ();
		}
		
		public int getPlatformPayType ()
		{
			return m_Helper.getPlatformPayType ();
		}
		
		public int getPlatformMoneyType ()
		{
			return m_Helper.getPlatformMoneyType ();
		}
		
		public int getVersionCode ()
		{
			return m_Helper.getVersionCode ();
		}
		
		public string getVersionName ()
		{
			return m_Helper.getVersionName ();
		}
		
		public string getPackageName ()
		{
			return m_Helper.getPackageName ();
		}
		
		public bool isDevBuild ()
		{
			return m_Helper.isDevBuild ();
		}
		
		public JR_TerminalInfo getTerminalInfo ()
		{
			return m_Helper.getTerminalInfo ();
		}
		
		public void copyResource ()
		{
			m_Helper.copyResource ();
		}
		
		public int getResCopyStatus ()
		{
			return m_Helper.getResCopyStatus ();
		}
		
		public int getResCopyPercent ()
		{
			return m_Helper.getResCopyPercent ();
		}
		
		public void checkUpdate ()
		{
			m_Helper.checkUpdate ();
		}
		
		public int getCheckUpdateStatus ()
		{
			return m_Helper.getCheckUpdateStatus ();
		}
		
		public bool isExistSDCard ()
		{
			return m_Helper.isExistSDCard ();
		}
		
		public bool hasThirdLogin ()
		{
			return m_Helper.hasThirdLogin ();
		}
		
		public int getLoginPlatformType ()
		{
			return m_Helper.getLoginPlatformType ();
		}
		
		public void login ()
		{
			m_Helper.login ();
		}
		
		public int getLoginStatus ()
		{
			return m_Helper.getLoginStatus ();
		}
		
		public JR_NativeLoginResult getLoginInfo ()
		{
			return m_Helper.getLoginInfo ();
		}
		
		public bool getIsLoginAccountChange ()
		{
			return m_Helper.getIsLoginAccountChanged ();
		}
		
		public void setIsLoginAccountChange (bool b)
		{
			m_Helper.setIsLoginAccountChanged (b);
		}
		
		public void logout ()
		{
			m_Helper.logout ();
		}
		
		public void userCenter ()
		{
			m_Helper.userCenter ();
		}
		
		public void recharge (JR_NativeRechargeParm parm)
		{
			m_Helper.recharge (parm);
		}
		
		public int getRechargeStatus ()
		{
			return m_Helper.getRechargeStatus ();
		}
		
		public JR_NativeRechargeResult getRechargeInfo ()
		{
			return m_Helper.getRechargeInfo ();
		}
		
		public bool hasQuitDeposit ()
		{
			return m_Helper.hasQuitDeposit ();
		}
		
		public void hideFloatIcon (Dictionary<string, string> customParm)
		{
			m_Helper.hideFloatIcon (customParm);
		}
		
		public void showFloatIcon (Dictionary<string, string> customParm)
		{
			m_Helper.showFloatIcon (customParm);
		}
	}
}
