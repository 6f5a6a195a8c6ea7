using UnityEngine;

public class ModifyPassword : MonoBehaviour {

	/// <summary>
	/// 用户名称
	/// </summary>
	public UILabel m_userName;

	/// <summary>
	///头部父对象的引用(获取 okButton)
	/// </summary>
	public GameObject m_IdManagerObj;

	/// <summary>
	/// 旧的密码.
	/// </summary>
	public UIInput m_oldPassword;

	/// <summary>
	/// 新的密码.
	/// </summary>
	public UIInput m_newPassword;


	/// <summary>
	/// 重置界面的输入数据.
	/// </summary>
	public void resetInputText()
	{
		m_oldPassword.text = string.Empty;
		m_newPassword.text  = string.Empty;
	}

	void OnEnable()
	{
		m_userName.text = "账号:  " + GetUserName();
		InitModifyPasswordPanel();
	}

	/// <summary>
	/// 初始化界面
	/// </summary>
	void InitModifyPasswordPanel()
	{
		m_IdManagerObj.GetComponent<IdManager>().m_OKButton.gameObject.SetActive(true);
		m_IdManagerObj.GetComponent<IdManager>().m_OKButton.GetComponentInChildren<UILabel>().text = "确定";
	}

	/// <summary>
	/// 获取用户名称
	/// </summary>
	/// <returns>The user name.</returns>
	string GetUserName()
	{
		return UserAccountData.GetInstance().GetUsername();
	}
}
