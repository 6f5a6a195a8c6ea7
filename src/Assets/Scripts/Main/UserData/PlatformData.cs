/*
 * Holds platform values set at startup in one lazily created instance: device info, payment and
 * currency type codes, version code and name, package name and a dev-build flag. Each setter
 * simply stores its values and each getter returns them; until they are set, the numbers read 0,
 * the strings null and the flag false.
 */
using UnityEngine;

using TaltaNex.Beans;

class PlatformData
{
	//单例
	private static PlatformData m_instance = null;
	//设备信息
	private JR_TerminalInfo m_TerminalInfo;
	//平台支付类型
	private int m_PlatformPayType;
	//金钱类型
	private int m_MoneyType;
	private int m_VersionCode;
	private string m_VersionName;
	private string m_PackageName;

	//DevBuild信息
	private bool m_IsDevBuild;
	
	private PlatformData() {
		// Gives getTerminalInfo an object to return before setTerminalInfo is ever called.
		m_TerminalInfo = new JR_TerminalInfo();
	}
	
	//get
	public static PlatformData getInstance()
	{
		//不存在则创建
		if (m_instance == null)
		{
			m_instance = new PlatformData();
		}
		
		return m_instance;
	}
	
	//destroy
	public static void destroy()
	{
		if (m_instance == null)
			return;
		
		Debug.Log("PlatformData destroy");
		// The next getInstance makes a fresh instance, so every stored value returns to its
		// default.
		m_instance = null;
	}
	
	public void setTerminalInfo(JR_TerminalInfo info) {
		m_TerminalInfo = info;
	}
	
	public JR_TerminalInfo getTerminalInfo() {
		return m_TerminalInfo;
	}
	
	public void setPayParm(int payType, int moneyType) {
		m_PlatformPayType = payType;
		m_MoneyType = moneyType;
	}
	
	public int getPlatformPayType() {
		return m_PlatformPayType;
	}
	
	public int getMoneyType() {
		return m_MoneyType;
	}
	
	public void setPackageParm(int verCode, string verName, string packageName) {
		m_VersionCode = verCode;
		m_VersionName = verName;
		m_PackageName = packageName;
	}
	
	public int getVersionCode() {
		return m_VersionCode;
	}
	
	public string getVersionName() {
		return m_VersionName;
	}
	
	public string getPackageName() {
		return m_PackageName;
	}

	public void setDevBuild(bool is_Dev)
	{
		m_IsDevBuild = is_Dev;
	}

	public bool isDevBuild()
	{
		return m_IsDevBuild;
	}

}
