/*
 * Loads a JSON config bundled as a Unity text resource and hands its fields to JR_MacHelper.
 * readConfig must run before any getter, because every getter dereferences m_Config, which stays
 * null until then.
 */
using System;
using UnityEngine;
using TaltaNex.Util;
using TaltaNex.Beans;

namespace TaltaNex.NativeCode
{
	internal class JR_ConfigReader
	{
		private const string CONFIG_FILE_NAME = "terminalconfig";
		
		private JR_ConfigFile m_Config;
		
		public JR_ConfigReader ()
		{
		
		}

		public void readConfig ()
		{
			// Resources.Load returns null when no text asset with this name exists under a
			// Resources folder, and file.text then throws.
			TextAsset file =Resources.Load (CONFIG_FILE_NAME, typeof(TextAsset)) as TextAsset;
			m_Config = JsonMapper.ToObject<JR_ConfigFile> (file.text);
			
			JRLogger.getInstance ().printLog ("load terminalconfig file as TerminalInfo");
		}
		
		public string getResourcePath ()
		{
			return m_Config.resourcePath;
		}
		
		public JR_TerminalInfo getTerminalInfo ()
		{
			return m_Config.terminal;
		}
		
		public String getPackageName ()
		{
			return m_Config.packageName;
		}
		
		public int getVersionCode ()
		{
			return m_Config.versionCode;
		}
		
		public string getVersionName ()
		{
			return m_Config.versionName;
		}
		
		public bool isDevBuild ()
		{
			return m_Config.isDevBuild;
		}
	}
	
	class JR_ConfigFile
	{
		public JR_TerminalInfo terminal;
		public string resourcePath;
		public bool isDevBuild = true;
		public String packageName;
		public int versionCode;
		public string versionName;
	}
	
}
