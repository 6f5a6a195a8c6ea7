/*
 * Shows whether the current account has an email bound, switching between a bound panel and an
 * unbound panel plus the IdManager OK button. Each time the object is enabled it hides everything,
 * then relies on a non-empty email in the local persisted account data. Only when that email is
 * empty does it ask the server for the profile. A server reply that carries an email is written
 * back to local data, so later enables take the local path without a request.
 */
using UnityEngine;
using TaltaNex.Network;

public class BindEmail : MonoBehaviour {

	public GameObject m_IdManagerObj;
	public GameObject m_binded;
	public GameObject m_unBinded;
	public UILabel	  m_bindEmail;
	public UILabel	  m_unBindEmail;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnEnable()
	{
		// Hiding first means nothing from the previous state shows while the server request is
		// pending.
		HideBindedAndUnBinded ();
		if (CheckBindEmailOrNotInLocalData ()) {
			ShowBinded();
				} else {
						CheckBindEmailOrNotInServer ();		
				}
	}

	void HideBindedAndUnBinded()
	{
		m_IdManagerObj.GetComponent<IdManager> ().m_OKButton.gameObject.SetActive (false);
		m_binded.gameObject.SetActive (false);
		m_unBinded.gameObject.SetActive (false);
	}
	public void ShowBinded()
	{
		m_IdManagerObj.GetComponent<IdManager> ().m_OKButton.gameObject.SetActive (false);
		m_binded.gameObject.SetActive (true);
		m_unBinded.gameObject.SetActive (false);
	}

	public void ShowUnBinded()
	{
		m_IdManagerObj.GetComponent<IdManager> ().m_OKButton.gameObject.SetActive (true);
		m_binded.gameObject.SetActive (false);
		m_unBinded.gameObject.SetActive (true);
	}

	bool CheckBindEmailOrNotInLocalData()
	{
		// An empty string counts as unbound, and the account is looked up by the current username.
		if (PersistenceUserData.GetInstance ().GetAccount (UserAccountData.GetInstance ().GetUsername ()).email != string.Empty) 
		{
			m_bindEmail.text = "邮箱:  " + PersistenceUserData.GetInstance ().GetAccount (UserAccountData.GetInstance ().GetUsername ()).email;
			return true; 
		}
		return false;
	}

	void CheckBindEmailOrNotInServer()
	{
		GetProfileReq getEmail = new GetProfileReq ();
		// int.Parse throws if the stored third-party id is not a whole number, and the request is
		// then never sent.
		getEmail.userId = int.Parse(UserAccountData.GetInstance ().GetThirdPartUserId());
		getEmail.token = UserAccountData.GetInstance ().GetThirdPartUserToken();
		NetWorkManager.getInstance ().sendRequest (1, getEmail, onNetworkResponse);
		// The waiting indicator is hidden in onNetworkResponse on every path for response code
		// 200020. On an unsuccessful reply it is hidden only when the code is 100020.
		Waiting.ShowWaiting ();
	}

	private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
	{
		if (errorType == JR_NetContants.MessageError.SUCCESS) 
		{
			switch (msg.head.code)
			{
			case 200020:
			{
				GetProfileResp resp = ((GetProfileResp)msg.message);
				if( resp.errorCode == 0 )
				{
					if( resp.userInfo.email != string.Empty )
					{
						
						// The email is stored before the label is built, so the label shows the
						// persisted value.
						PersistenceUserData.GetInstance().UpdateAccountEmail( resp.userInfo.email , UserAccountData.GetInstance().GetUsername() );
						m_bindEmail.text = "邮箱:  " + PersistenceUserData.GetInstance().GetAccount(UserAccountData.GetInstance().GetUsername()).email;
						ShowBinded();
					}
					else
					{
						ShowUnBinded();
						// In the unbound state the OK button is also relabelled; ShowUnBinded only
						// makes it visible.
						m_IdManagerObj.GetComponent<IdManager>().m_OKButton.GetComponentInChildren<UILabel>().text = "绑定";
					}
				}
				else
				{
					Toast.showToast (resp.errorMessage, ToastConfig.ToastShowLength.longLen);
				}
				Waiting.HideWaiting();
			}
				break;
			default:
				break;
			}
			
			
		} else {
			switch (msg.head.code)
			{
			case 100020:
				Waiting.HideWaiting();
				break;
			}
			
		}
	}
	
	private void onNetworkFail(JR_Message sendData)
	{
	}
}
