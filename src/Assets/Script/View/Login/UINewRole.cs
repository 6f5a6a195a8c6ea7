/*
 * Runs the new-character screen. On Start it registers with LayerManager, requests a
 * server-generated nickname, fills each menu entry's NewRoleItem and shows the current selection.
 * Choosing a role swaps the highlights and copies the chosen item's portrait, name, description,
 * gender and icon into the detail panel; a fresh nickname is requested only when the gender
 * differs from the previous choice. Creating a role validates the nickname and sends a create
 * request; on success a demo-battle request follows, and its reply loads the demo scene. All three
 * requests share onNetworkResponse, which routes replies by message head code.
 */
using UnityEngine;
using System.Collections.Generic;

public class UINewRole : MonoBehaviour {

    public MenuGroup m_playerGroup;

    public UIInput UI_NickInput;  

    [HideInInspector]
    [SerializeField]
    public LoginSceneManager SceneManager;

    public UILabel m_beginGame;
    private string m_nick;
    private byte m_gender = 1;
    private short m_iconId = 1;

    public UITexture m_roleIcon;
    public UILabel m_roleName;
    public UILabel m_roleDesc;
    // Use this for initialization
    void Start()
    {

        m_beginGame.text = StringInfo.getString(StringInfo.STR_BEGIN_GAME);

        LayerManager.getInstance().addLayer(this.gameObject);

        // This request goes out before any role is shown, so it carries the field's initial gender
        // 1.
        requestGenNickName();
        initAllRole();
        // The idx argument is not used. chooseNewRole works from the menu group's m_oldSelectItem
        // and m_currentSelectItem.
        chooseNewRole(0);
    }

    private void initAllRole()
    {
        for (int i = 0; i < m_playerGroup.m_MenuGroup.Count; i++)
        {
            // Each entry's list position becomes its role index, so menu order decides which
            // character each entry shows.
            m_playerGroup.m_MenuGroup[i].GetComponent<NewRoleItem>().showInfo(i);
        }
    }

    private void chooseNewRole(int idx)
    {
        // The old entry is deselected before the new one is selected. If both indices are equal,
        // the entry ends up selected.
        m_playerGroup.m_MenuGroup[m_playerGroup.m_oldSelectItem].GetComponent<NewRoleItem>().notBeSelect();
        m_playerGroup.m_MenuGroup[m_playerGroup.m_currentSelectItem].GetComponent<NewRoleItem>().beSelect();
        showSelectedRoleContent(m_playerGroup.m_currentSelectItem);
        checkGenderChanged();
    }

    private void showSelectedRoleContent(int idx)
    {
        NewRoleItem roleItem = m_playerGroup.m_MenuGroup[m_playerGroup.m_currentSelectItem].GetComponent<NewRoleItem>();

        ResourceLoader.GetInstance().GetPlayerPortraitById(roleItem.Icon, m_roleIcon);
        m_roleName.text = roleItem.Name;
        m_roleDesc.text = roleItem.Desc;
        // m_gender must be set before setRoleIconFaceDirection, which reads it.
        m_gender = roleItem.Gender;
        setRoleIconFaceDirection();
        m_iconId = roleItem.Icon;
    }

    private void setRoleIconFaceDirection()
    {
        Vector3 vector3 = m_roleIcon.transform.localEulerAngles;
        // Gender 1 portraits are turned 180 degrees about Y to mirror them; all others face 0. The
        // X and Z angles are kept.
        if (m_gender == 1)
        {
            vector3 = new Vector3(vector3.x, 180, vector3.z);
        }
        else
        {
            vector3 = new Vector3(vector3.x, 0, vector3.z);
        }
        m_roleIcon.transform.localEulerAngles = vector3;
    }

    private void checkGenderChanged()
    {
        byte oldGender = m_playerGroup.m_MenuGroup[m_playerGroup.m_oldSelectItem].GetComponent<NewRoleItem>().Gender;
        byte newGender = m_playerGroup.m_MenuGroup[m_playerGroup.m_currentSelectItem].GetComponent<NewRoleItem>().Gender;
        // Moving from icon 2 to icon 5 changes gender from 1 to 2 and requests a new name. Moving
        // from icon 1 to icon 4 keeps the current nickname.
        if (oldGender != newGender)
        {
            requestGenNickName();
        }
    }

    /**
     * 更换昵称
     */
    private void OnNickRoll(GameObject go)
    {
        requestGenNickName();
    }

    private bool CheckNameLength(string name)
    {
        int nameLength = CommonFunc.GetTextLength(name, false);
        if (nameLength > 8 || nameLength < 3)
        {
            return false;
        }

        return true;
    }

    private bool IfNameNotNull(string name)
    {
        if (name == string.Empty) return false;
        return true;
    }

    void OnDestroy()
    {
        LayerManager.removeLayer(this.gameObject);
    }

    /**
     * 关闭界面
     */
    void OnCloseClicked(GameObject item)
    {
        // Returns to the server list and then destroys this screen; OnDestroy removes the layer
        // registration.
        SceneManager.showServerList();
        Destroy(this.gameObject);
    }

    private void requestGenNickName()
    {
        // The overlay is shown before sending. Every reply path in onNetworkResponse for this
        // request hides it.
        Waiting.ShowWaiting();
        GenNickNameReq req = new GenNickNameReq();
        req.zoneId = UserAccountData.GetInstance().GetCurrectZoneId();

        req.gender = this.m_gender;
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
    }

    /**
     * 创建角色
     */
    void OnCreatRoleClick()
    {
        m_nick = UI_NickInput.text;
        if (!IfNameNotNull(m_nick))
        {
            Toast.showToast(StringInfo.getString(StringInfo.STR_INPUT_NICKNAME), ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        if (!CheckNameLength(m_nick))
        {
            Toast.showToast(StringInfo.getString(StringInfo.STR_NICKNAME_INVALID), ToastConfig.ToastShowLength.minddleLen);
            return;
        }

        // Besides the account identity and zone, the request carries the gender and icon last
        // copied by showSelectedRoleContent.
        CreateRoleReq req = new CreateRoleReq();
        req.id = UserAccountData.GetInstance().GetJoyId();
        req.token = UserAccountData.GetInstance().GetJoyToken();
        req.zoneId = UserAccountData.GetInstance().GetCurrectZoneId();
        req.nickname = this.m_nick;
        req.gender = this.m_gender;
        req.headIcon = this.m_iconId;
        req.gameId = (short)PlatformData.getInstance().getVersionCode();
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
        Waiting.ShowWaiting();
    }

    private void GetDemoBattle()
    {
        GetBattleDemoReq req = new GetBattleDemoReq();
        // Reads the player info stored from the create reply, so this must run after
        // SetPlayerInfo.
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
    }

    void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg)
    {
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NoError)
        {
            // Replies are told apart by head code. 221601 is cast to a create-role reply, 221609
            // to a nickname reply and 222013 to a demo-battle reply.
            if (msg.head.code == 221601)
            {
                CreateRoleResp resp = (CreateRoleResp)msg.message;
                if (resp.errorCode == 0)
                {
                    JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_CREATE_ROLE, UMengEventConfig.EVENT_LABEL);
                    UserData.GetInstance().SetPlayerInfo(resp.playerInfo);
                    GuideManager.getInstance().SetGuideId(resp.guideId);
                    // The waiting overlay stays up across this chained request and is hidden when
                    // the 222013 reply arrives.
                    GetDemoBattle();
                }
                else
                {
                    Waiting.HideWaiting();
                    Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                }
            }
            else if (msg.head.code == 221609)
            {
                Waiting.HideWaiting();
                GenNickNameResp resp = (GenNickNameResp)msg.message;
                if (resp.errorCode == 0)
                {
                    UI_NickInput.text = resp.nickName;
                    Debug.Log("resp.nickName=" + resp.nickName);
                }
                else
                {
                    Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                }
            }
            else if (msg.head.code == 222013)
            {
                Waiting.HideWaiting();
                GetBattleDemoResp resp = (GetBattleDemoResp)msg.message;
                if (resp.errorCode == 0)
                {
                    // Both advance-number lists are passed empty.
                    BattleProcess.getInstance().setPKInfo(resp.pkInfo,
                        new List<PkAdvanceNumInfo>(),
                        new List<PkAdvanceNumInfo>());
                    Application.LoadLevel("BattleDemoScene");
                }
                else
                {
                    Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                }
            }
        }
        else
        {
            // On a transport error only the overlay is hidden; no message is shown.
            Waiting.HideWaiting();
        }
    }
}
