/*
 * Drives an identity-management panel with two tabs, one for changing the password and one for
 * binding an email. The static idManagerContent records which tab is shown. The Show methods set
 * it, recolour the two tab buttons and toggle the two panels, and OKButtonClick reads it to decide
 * which request to build. Each request is validated, filled with the stored user id and token plus
 * the panel's input text, and sent through the network manager. The reply comes back to
 * onNetworkResponse, which shows a toast and hides the waiting indicator.
 */
using UnityEngine;
using TaltaNex.Protocol.Request.UserInfo.Request;
using TaltaNex.Network;
using TaltaNex.Protocol.Response.UserInfo.Response;

public class IdManager : MonoBehaviour {

	/// <summary>
	/// 修改密码页面的点击按钮引用.
	/// </summary>
	public UIButton m_tapModifyPassword;

	/// <summary>
	/// 绑定邮箱的点击按钮.
	/// </summary>
	public UIButton m_tapBindEmail;

	/// <summary>
	/// 修改密码的面板.
	/// </summary>
	public GameObject m_modifyPasswordPanel;

	/// <summary>
	/// 绑定邮箱的面板.
	/// </summary>
	public GameObject m_bindEmailPanel;

	/// <summary>
	/// okButton按钮.用于提交修改.
	/// </summary>
	public UIButton m_OKButton;

	/// <summary>
	/// 身份管理的内容.修改密码/绑定邮箱
	/// </summary>
	enum IdManagerContent
	{
		ModifyPassword,
		BindEmail

	}



	/// <summary>
	/// 初始化当前页面内容.
	/// </summary>
	static IdManagerContent idManagerContent = IdManagerContent.ModifyPassword;
	/// <summary>
	/// Every time the object is enabled the view goes back to the password tab. idManagerContent is
	/// static, so it may still hold the tab from an earlier visit, and this call overwrites it.
	/// </summary>
	void OnEnable()
	{
		ShowModifyPassword();
	}

	/// <summary>
	/// 显示修改密码界面
	/// </summary>
	void ShowModifyPassword()
	{
		// Unlike ShowBindEmail, this method has no early return. That lets OnEnable reapply
		// colours and panel states even when the static field already says ModifyPassword.
		idManagerContent = IdManagerContent.ModifyPassword;
		SetTapButtonSelected(m_tapModifyPassword.gameObject);
		SetTapButtonNotSelected(m_tapBindEmail.gameObject);
		m_modifyPasswordPanel.gameObject.SetActive(true);
		m_bindEmailPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// 显示绑定邮箱面板.
	/// </summary>
	void ShowBindEmail()
	{
		// A repeated tap on the email tab does nothing, so the buttons and panels are not set
		// again.
		if (idManagerContent == IdManagerContent.BindEmail)
		{
			return;
		}
		idManagerContent = IdManagerContent.BindEmail;
		SetTapButtonSelected(m_tapBindEmail.gameObject);
		SetTapButtonNotSelected(m_tapModifyPassword.gameObject);
		m_modifyPasswordPanel.gameObject.SetActive(false);
		m_bindEmailPanel.gameObject.SetActive(true);
	}

	/// <summary>
	/// 设置button选中之后的颜色显示.
	/// </summary>
	/// <param name="obj">Object.</param>
	void SetTapButtonSelected(GameObject obj)
	{
		// The tab object must have a UISprite and a UILabel among its children. Selected tabs are
		// drawn white and unselected ones gray.
		obj.GetComponentInChildren<UISprite>().color = Color.white;
		obj.GetComponentInChildren<UILabel>().color = Color.white;
	}

	/// <summary>
	/// 设置button未选中时的颜色.
	/// </summary>
	/// <param name="obj">Object.</param>
	void SetTapButtonNotSelected(GameObject obj)
	{
		obj.GetComponentInChildren<UISprite>().color = Color.gray;
		obj.GetComponentInChildren<UILabel>().color = Color.gray;
	}

	/// <summary>
	/// okbutton点击事件
	/// </summary>
	void OKButtonClick()
	{
		// The tab recorded in the static field decides which request the OK button sends.
		switch (idManagerContent) {
		case IdManagerContent.ModifyPassword:
			// If the old and new password inputs fail validation, the method returns before any
			// request is built.
			if(!CommonFunc.CheckOldPasswordAndNewPasswordInputText(m_modifyPasswordPanel.GetComponent<ModifyPassword>().m_oldPassword.text,m_modifyPasswordPanel.GetComponent<ModifyPassword>().m_newPassword.text))
			{
				return ;
			}
			//发送修改密码的消息.
			ModifyPwdReq req = new ModifyPwdReq();
			// The stored third-party user id is parsed as an int, so int.Parse throws if that id
			// is not numeric.
			req.userId = int.Parse(UserAccountData.GetInstance().GetThirdPartUserId());
			req.token = UserAccountData.GetInstance().GetThirdPartUserToken();
			req.oldPasswd = m_modifyPasswordPanel.GetComponent<ModifyPassword>().m_oldPassword.text;
			req.newPasswd =  m_modifyPasswordPanel.GetComponent<ModifyPassword>().m_newPassword.text;
			// The reply is delivered to onNetworkResponse. Only this branch shows the waiting
			// indicator before returning.
			NetWorkManager.getInstance().sendRequest(1,req,onNetworkResponse);
			Waiting.ShowWaiting();
			break;
		case IdManagerContent.BindEmail:
			if(!CommonFunc.CheckEmailInputText(m_bindEmailPanel.GetComponent<BindEmail>().m_unBindEmail.text))
			{
				return ;
			}
			//发送绑定邮箱的消息.
			BindEmailReq bindEmailReq = new BindEmailReq();
			bindEmailReq.userId = int.Parse(UserAccountData.GetInstance().GetThirdPartUserId());
			bindEmailReq.token = UserAccountData.GetInstance().GetThirdPartUserToken();
			bindEmailReq.email = m_bindEmailPanel.GetComponent<BindEmail>().m_unBindEmail.text;
			NetWorkManager.getInstance().sendRequest(1,bindEmailReq,onNetworkResponse);
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// 网络请求回掉函数.
	/// </summary>
	/// <param name="errorType">Error type.</param>
	/// <param name="msg">Message.</param>
	void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg)
	{
		// On success the response is routed by its head code. The password reply and the email
		// reply are each handled; other codes are ignored.
		if (errorType == TaltaNex.Network.JR_NetContants.MessageError.None) {
			switch (msg.head.code) {
			case (int)MessageCode.ModifyPasswordResp:
				ModifyPwdResp resp = (ModifyPwdResp)msg.message;
				if(resp.errorCode == 0)
				{
					PersistenceUserData.GetInstance().UpdatePassword(m_modifyPasswordPanel.GetComponent<ModifyPassword>().m_newPassword.text,UserAccountData.GetInstance().GetUsername());
					m_modifyPasswordPanel.GetComponent<ModifyPassword>().resetInputText();
					Toast.showToast("密码修改成功!",ToastConfig.ToastShowLength.longLen);
				}else
				{
					Toast.showToast(resp.errorMessage,ToastConfig.ToastShowLength.longLen);
				}
				Waiting.HideWaiting();
				break;
			case (int)MessageCode.BindEmailResp:
				BindEmailResp bindEmailResp = (BindEmailResp)msg.message;
				if(bindEmailResp.errorCode == 0)
				{
					// Both outcomes show the server's errorMessage text as the toast.
					Toast.showToast(bindEmailResp.errorMessage,ToastConfig.ToastShowLength.longLen);
				}else
				{
					Toast.showToast(bindEmailResp.errorMessage,ToastConfig.ToastShowLength.longLen);
				}
				Waiting.HideWaiting();
				break;
			default :
				break;
			}
		}else
		{
			// On a network error the head code is compared against the request codes rather than
			// the response codes, and the waiting indicator is hidden for either request.
			switch (msg.head.code) {
			case (int)MessageCode.ModifyPasswordReq:
				Waiting.HideWaiting();
				break;
			case (int)MessageCode.BindEmailReq:
				Waiting.HideWaiting();
				break;
			default :
				break;
			}
		}
	}

}
