/*
 * Drives the account login screen. Start registers and connects network server 1, then prefills
 * the inputs and popup from saved accounts. Login and email password-reset requests both go to
 * server 1 with one callback that dispatches on the response code; a successful login passes the
 * user id and tokens to SceneManager and saves the credentials as a local account record. The
 * waiting indicator shown before each request is hidden in that callback.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class UserLogin : MonoBehaviour {
	
	/// <summary>
	/// Hidden from the Inspector; it must be set before OnRegister or a successful login response,
	/// since both call it.
	/// </summary>
	[HideInInspector]
	public LoginSceneManager SceneManager;

	public GameObject findPwPanel;
	public UIInput accountInput, passwordInput, eMailInput;
	public UIPopupList accountRecordPopup;
	/// <summary>
	/// username and password are captured in OnLogin and read again when the response arrives, to
	/// save the account.
	/// </summary>
	private string username, password;
	private List<Account> accountRecordList;

	void Start()
	{	
		LayerManager.getInstance().addLayer(gameObject);
		findPwPanel.SetActive(false);
		// The server must be registered and connected here before any request is sent with id 1.
		addAccountServer ();
		getAccountRecord ();
	}

	void addAccountServer(){
		TaltaNex.Network.JR_NetworkManager networkManager = TaltaNex.Network.JR_NetworkManager.getInstance();
		if (PlatformData.getInstance().isDevBuild()) {
			networkManager.addServer(1,"dev.example",7010,false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP, CommonFunc.OnNetworkErr);
		} else {
			networkManager.addServer (1,"login.example",7010,false, TaltaNex.Network.JR_NetContants.ConnectionType.HTTP, CommonFunc.OnNetworkErr);
		}

		networkManager.connectServer(1);
	}
	
	void getAccountRecord(){
		accountRecordList = PersistenceUserData.GetInstance().GetAllAccount();
		List<string> accountNames = new List<string>();
		
		// The first saved account prefills both fields, and the password label is masked.
		if(accountRecordList.Count > 0){
			accountInput.text = accountRecordList[0].username;
			passwordInput.text = accountRecordList[0].password;
			passwordInput.GetComponentInChildren<UILabel>().password = true;
			for(int i=0; i<accountRecordList.Count; i++){
				accountNames.Add(accountRecordList[i].username);
			}
		}
		else{
			// With no saved accounts the popup gets a single placeholder item; OnSelectionChange
			// then returns early because the list is empty.
			accountNames.Add("无账号记录");
		}
		accountRecordPopup.items = accountNames;
	}
	
	void OnDestroy() {
		LayerManager.removeLayer(gameObject);
	}

	void OnSelectionChange(string item){
		if(accountRecordList.Count == 0){
			return;
		}
		foreach(Account account in accountRecordList){
			if(item.Equals(account.username)){
				accountInput.text = account.username;
				passwordInput.text = account.password;
				passwordInput.GetComponentInChildren<UILabel>().password = true;
			}
		}
	}

	void OnRegister() {
		SceneManager.showUserRegister ();
	}

	void OnLogin() {
		username = accountInput.text;
		password = passwordInput.text;

		if (CommonFunc.CheckRegisterAndLoginInputText (username, password)) {
			requestLogin ();
		}
	}

	void OnFindPw() {
		findPwPanel.SetActive(true);
	}

	void OnFindPwConfirm() {
		string eMail = eMailInput.text;

		if(CommonFunc.CheckEmailInputText(eMail)) {
			requestResetEmailPwd(eMail);
		}

	}

	void OnFindPwExit() {
		findPwPanel.SetActive(false);
	}


	void requestLogin() {
		Waiting.ShowWaiting();
		// The password becomes two longs sent as passwdPart1 and passwdPart2; the plain text stays
		// in the field so it can be saved after success.
		long[] passwdPart = PasswordUtil.encryptPassword (password);
		LoginReq request = new LoginReq();
		request.userName = username;
		request.passwdPart1 = passwdPart[0];
		request.passwdPart2 = passwdPart[1];
		request.terminalInfo = PlatformData.getInstance().getTerminalInfo();

		NetWorkManager.getInstance().sendRequest(1, request , onNetworkResponse);
	}

	void requestResetEmailPwd(string email) {
		Waiting.ShowWaiting();
		ResetEmailPwdReq request = new ResetEmailPwdReq();
		// Only the email identifies the account for reset; username is sent empty.
		request.username = string.Empty;
		request.Email = email;
		
		NetWorkManager.getInstance().sendRequest(1, request , onNetworkResponse);
	}

	/// <summary>
	/// Shared handler for both requests; a transport error only hides the waiting indicator.
	/// </summary>
	void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg) {
		if (errorType == TaltaNex.Network.JR_NetContants.MessageError.None) {
			switch (msg.head.code) {
			case (int)NetMessageResp.LOGIN : {
				LoginResp response = (LoginResp)msg.message;
				if (response.errorCode == 0) {
					SceneManager.userLoginDidSuccessed(response.userId, response.token , response.appToken);
					UserAccountData.GetInstance().SetUsername(username);

					// A new account is added and then excess records are trimmed; an existing one
					// is removed and added again with the current password.
					Account account = PersistenceUserData.GetInstance().GetAccount(username);
					if (account == null){
						account = new Account();
						account.username = username;
						account.password = password;

						PersistenceUserData.GetInstance().AddAccount(account);
						PersistenceUserData.GetInstance().DeleteExcessAccount();
					}else{
						account.password = password;
						PersistenceUserData.GetInstance().DeleteAccount(username);
						PersistenceUserData.GetInstance().AddAccount(account);
					}
				} else {
					Toast.showToast (response.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
				Waiting.HideWaiting();
				break;
			}
			case (int)NetMessageResp.RESET_EMAIL_PWD : {
				ResetEmailPwdResp response = (ResetEmailPwdResp)msg.message;
				if(response.errorCode == 0) {
					OnFindPwExit();
					// On success the panel closes and the server's message is still shown, for the
					// longer duration.
					Toast.showToast (response.errorMessage, ToastConfig.ToastShowLength.longLen);
				} else {
					Toast.showToast (response.errorMessage, ToastConfig.ToastShowLength.minddleLen);
				}
				Waiting.HideWaiting();
				break;
			}
			}
		} else {
			Waiting.HideWaiting();
		}
	}
}
