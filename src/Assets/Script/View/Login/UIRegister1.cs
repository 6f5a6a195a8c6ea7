/*
 * Runs the account registration panel with a quick tab and a normal tab. The tab choice is kept in
 * a static registerType, which decides both which inputs are validated and which request
 * OnRegister sends. A normal registration finishes with the returned credentials. A quick
 * registration returns a generated account, and a follow-up password-change request then replaces
 * its password with the one the player typed. Either way the success panel shows the credentials,
 * the account is saved locally, and the returned id and tokens are kept for StartGame to pass to
 * the scene manager.
 */
using UnityEngine;

public class UIRegister : MonoBehaviour {

    enum RegisterType
    {
        QuickRegister = 0x00,
        NormalRegister = 0x01,
    }

    [HideInInspector]
    public LoginSceneManager SceneManager;

    public UIButton m_tapNormalRegister;
    public UIButton m_tapQuickRegister;
    public GameObject m_userInputContent;
    public GameObject m_protocol;
    public GameObject m_registering;
    public GameObject m_registerSuccess;
    public UILabel m_registerSuccessUserName;
    public UILabel m_registerSuccessPassword;
    private string strRegisterSuccessUserName;
    private string strRegisterSuccessPassword;
    private int registerSuccessUserId;
    private string registerSuccessToken;
    private string registerSuccessAppToken;

    /// <summary>
    /// Static, so the last tab chosen carries over between instances until Start resets it to
    /// quick.
    /// </summary>
    private static RegisterType registerType = RegisterType.QuickRegister;

    // Use this for initialization
    void Start()
    {
        LayerManager.getInstance().addLayer(gameObject);

        // Each opening starts in the input state, on the quick tab, with the protocol panel
        // hidden.
        ShowRegistering();
        ShowQuickRegister();
        m_userInputContent.GetComponent<UserInputContent>().Init();
        HideProtocol();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        LayerManager.removeLayer(gameObject);
    }

    private void CloseButtonClicked()
    {
        Destroy(this.gameObject);
    }

    private void ShowNomalRegister()
    {
        registerType = RegisterType.NormalRegister;

        SetTapButtonSelected(m_tapNormalRegister.gameObject);
        SetTapButtonNotSelected(m_tapQuickRegister.gameObject);
        m_userInputContent.GetComponent<UserInputContent>().ShowNormalRegisterTapPage();
    }

    private void ShowQuickRegister()
    {
        registerType = RegisterType.QuickRegister;

        SetTapButtonSelected(m_tapQuickRegister.gameObject);
        SetTapButtonNotSelected(m_tapNormalRegister.gameObject);
        m_userInputContent.GetComponent<UserInputContent>().ShowQuickRegisterTapPage();
    }

    private void SetTapButtonSelected(GameObject obj)
    {
        // The selected tab is tinted white and the unselected one gray. Only the first UISprite
        // and UILabel found under each button are changed.
        obj.GetComponentInChildren<UISprite>().color = Color.white;
        obj.GetComponentInChildren<UILabel>().color = Color.white;
    }

    private void SetTapButtonNotSelected(GameObject obj)
    {
        obj.GetComponentInChildren<UISprite>().color = Color.gray;
        obj.GetComponentInChildren<UILabel>().color = Color.gray;
    }

    private void CheckInputRegulation()
    {
        // The agreement flag is a static on UserInputContent and is read from there.
        if (!UserInputContent.agreeProtocol)
        {
            Toast.showToast("请阅读服务协议", ToastConfig.ToastShowLength.minddleLen);
            return;
        }

        switch (registerType)
        {
            case RegisterType.QuickRegister:
                // Quick registration checks only the password, because the username field is
                // hidden on that tab. Normal registration checks both fields.
                if (CommonFunc.CheckRegisterAndLoginInputText(m_userInputContent.GetComponent<UserInputContent>().m_password.GetComponentInChildren<UIInput>().text))
                {
                    OnRegister();
                }
                break;
            case RegisterType.NormalRegister:
                if (CommonFunc.CheckRegisterAndLoginInputText(m_userInputContent.GetComponent<UserInputContent>().m_userName.GetComponentInChildren<UIInput>().text,
                    m_userInputContent.GetComponent<UserInputContent>().m_password.GetComponentInChildren<UIInput>().text))
                {
                    OnRegister();
                }
                break;

        }
    }

    private void OnRegister()
    {
        switch (registerType)
        {
            case RegisterType.QuickRegister:
                RegisterReq quickRegisterReq = new RegisterReq();
                // quick = 1 asks for a generated account, so no username or password is sent.
                // source is 1 for both kinds.
                quickRegisterReq.quick = 1;
                quickRegisterReq.source = 1;
                quickRegisterReq.terminalInfo = PlatformData.getInstance().getTerminalInfo();
                NetWorkManager.getInstance().sendRequest(1, quickRegisterReq, onNetworkResponse);
                Waiting.ShowWaiting();
                break;
            case RegisterType.NormalRegister:
                RegisterReq normalRegisterReq = new RegisterReq();
                normalRegisterReq.quick = 0;
                normalRegisterReq.source = 1;
                normalRegisterReq.userName = m_userInputContent.GetComponent<UserInputContent>().m_userName.GetComponentInChildren<UIInput>().text;
                normalRegisterReq.passwd = m_userInputContent.GetComponent<UserInputContent>().m_password.GetComponentInChildren<UIInput>().text;
                normalRegisterReq.terminalInfo = PlatformData.getInstance().getTerminalInfo();
                NetWorkManager.getInstance().sendRequest(1, normalRegisterReq, onNetworkResponse);
                Waiting.ShowWaiting();
                break;
        }
    }

    void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg)
    {
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NoError)
        {
            switch (msg.head.code)
            {
                // 200001 is cast to the register reply and 200003 to the password-change reply.
                // Other codes are ignored.
                case 200001:
                    RegisterResp registerResp = (RegisterResp)msg.message;
                    if (registerResp.errorCode == 0)
                    {
                        if (registerType == RegisterType.QuickRegister)
                        {
                            // 跳转到设置密码，设置密码成功提示用户账号密码，之后进游戏
                            ModifyPwdReq modifyPwdReq = new ModifyPwdReq();
                            modifyPwdReq.userId = registerResp.userId;
                            modifyPwdReq.token = registerResp.token;
                            modifyPwdReq.oldPasswd = registerResp.password;
                            modifyPwdReq.newPasswd = m_userInputContent.GetComponent<UserInputContent>().m_password.GetComponentInChildren<UIInput>().text;
                            NetWorkManager.getInstance().sendRequest(1, modifyPwdReq, onNetworkResponse);
                            // Credentials and tokens are kept in fields so the 200003 handler can
                            // finish the flow. The waiting overlay stays up until that reply
                            // arrives.
                            strRegisterSuccessUserName = registerResp.userName;
                            strRegisterSuccessPassword = modifyPwdReq.newPasswd;

                            registerSuccessUserId = registerResp.userId;
                            registerSuccessToken = registerResp.token;
                            registerSuccessAppToken = registerResp.appToken;
                        }
                        else
                        {
                            strRegisterSuccessUserName = registerResp.userName;
                            strRegisterSuccessPassword = registerResp.password;
                            // Normal registration finishes here: the returned username and
                            // password are shown and saved, and the overlay is hidden.
                            UserAccountData.GetInstance().SetUsername(strRegisterSuccessUserName);
                            ShowRegisterSuccess(strRegisterSuccessUserName, strRegisterSuccessPassword);
                            RecordNewUserInfo(strRegisterSuccessUserName, strRegisterSuccessPassword);

                            registerSuccessUserId = registerResp.userId;
                            registerSuccessToken = registerResp.token;
                            registerSuccessAppToken = registerResp.appToken;

                            Waiting.HideWaiting();
                        }
                    }
                    else
                    {
                        Waiting.HideWaiting();
                        Toast.showToast(registerResp.errorMessage, ToastConfig.ToastShowLength.longLen);
                    }
                    break;
                case 200003:
                    ModifyPwdResp modifyPwdResp = (ModifyPwdResp)msg.message;
                    if (modifyPwdResp.errorCode == 0)
                    {
                        // The quick flow completes only once the password change succeeds, using
                        // the values stored from the 200001 reply.
                        UserAccountData.GetInstance().SetUsername(strRegisterSuccessUserName);
                        ShowRegisterSuccess(strRegisterSuccessUserName, strRegisterSuccessPassword);
                        RecordNewUserInfo(strRegisterSuccessUserName, strRegisterSuccessPassword);
                        Waiting.HideWaiting();
                    }
                    else
                    {
                        // On failure the stored credentials and tokens are cleared, so a later
                        // StartGame would receive 0 and null values.
                        strRegisterSuccessUserName = null;
                        strRegisterSuccessPassword = null;

                        registerSuccessUserId = 0;
                        registerSuccessToken = null;
                        registerSuccessAppToken = null;
                        Waiting.HideWaiting();
                        Toast.showToast(modifyPwdResp.errorMessage, ToastConfig.ToastShowLength.longLen);
                    }
                    break;
            }
        }
        else
        {
            // On a network error the overlay is hidden only for head codes 100001 and 100003.
            // Other codes leave it showing.
            switch (msg.head.code)
            {
                case 100001:
                    Waiting.HideWaiting();
                    break;
                case 100003:
                    Waiting.HideWaiting();
                    break;
            }
        }
    }

    void ShowProtocol()
    {
        m_protocol.gameObject.SetActive(true);
        // Resets the scroll content to the origin and sets a fixed clip rectangle, so the
        // agreement text opens at the same position and clip area each time.
        m_protocol.GetComponentInChildren<UIDraggablePanel>().gameObject.transform.localPosition = new Vector3(0, 0, 0);
        m_protocol.GetComponentInChildren<UIDraggablePanel>().gameObject.GetComponent<UIPanel>().clipRange = new Vector4(0, -3, 340, 290);
    }

    void HideProtocol()
    {
        m_protocol.gameObject.SetActive(false);
    }

    void ShowRegistering()
    {
        m_registering.gameObject.SetActive(true);
        m_registerSuccess.gameObject.SetActive(false);
    }

    void ShowRegisterSuccess(string username, string password)
    {
        m_registering.gameObject.SetActive(false);
        m_registerSuccess.gameObject.SetActive(true);
        m_registerSuccessUserName.text = "您的账号：" + username;
        m_registerSuccessPassword.text = "您的密码：" + password;
    }

    void StartGame()
    {
        // Passes the id and tokens stored from the register reply.
        SceneManager.userLoginDidSuccessed(registerSuccessUserId, registerSuccessToken, registerSuccessAppToken);
    }

    private void RecordNewUserInfo(string username, string password)
    {
        Account myAccount = new Account();
        myAccount.username = username;
        myAccount.password = password;
        PersistenceUserData.GetInstance().AddAccount(myAccount);
        // The new account is added to the locally persisted list, then DeleteExcessAccount trims
        // that list.
        PersistenceUserData.GetInstance().DeleteExcessAccount();
    }
}
