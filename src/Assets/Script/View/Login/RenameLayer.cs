/*
 * Collects a new nickname for a role while zones are merged. The player can type a name or ask the
 * server to generate one; the gender sent with that request comes from the head icon of the entry
 * selected in the shared MergeZoneLayer. On confirmation the name is checked for emptiness and
 * length, stored on MergeZoneLayer, and that layer's enterGame is called. init clears the input
 * before the layer is reused.
 */
using UnityEngine;

public class RenameLayer : MonoBehaviour {
    public MergeZoneLayer m_mergeZone;
    public UIInput m_nickInput;
	// Use this for initialization

    public void init()
    {
        m_nickInput.text = string.Empty;
    }

    private void OnNickRoll(GameObject go)
    {
        request_GenNickNameReq();
    }

    private void OnModifyPlayerName()
    {
        string strName = m_nickInput.text;
        // The empty check runs before the length check, so an empty field shows the input prompt
        // rather than the invalid-name message.
        if (!IfNameNotNull(strName))
        {
            Toast.showToast(StringInfo.getString(StringInfo.STR_INPUT_NICKNAME), ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        if (!CheckNameLength(strName))
        {
            Toast.showToast(StringInfo.getString(StringInfo.STR_NICKNAME_INVALID), ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        // This layer only hands the name over; entering the game happens in
        // MergeZoneLayer.enterGame.
        m_mergeZone.newName = strName;
        m_mergeZone.enterGame();
    }

    private void request_GenNickNameReq()
    {
        GenNickNameReq req = new GenNickNameReq();
        req.zoneId = UserAccountData.GetInstance().GetCurrectZoneId();
        req.gender = getNewRoleGender();
        NetWorkManager.getInstance().sendRequest(20, req, response_GenNickNameResp);
        // The response handler hides the waiting overlay on the success path and the failure path
        // alike.
        Waiting.ShowWaiting();
    }

    private  void response_GenNickNameResp(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message recvData)
    {
        Waiting.HideWaiting();
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NoError)
        {
            GenNickNameResp resp = (GenNickNameResp)recvData.message;
            if (resp.errorCode == 0)
            {
                // A successful generation overwrites whatever the player had typed.
                m_nickInput.text = resp.nickName;
            }
            else
            {
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
        }
        else
        {
            Debug.LogError("GenNickName Error");
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
        }
    }

    private byte getNewRoleGender()
    {
        // Reads the merge player list at the layer's selectRoleIdx, so that index must be valid
        // for the list.
        short headIconId = MergeZoneData.getInstance().MergePlayerList[m_mergeZone.selectRoleIdx].headIcon;
        if (headIconId == 1 || headIconId == 2 || headIconId == 3 || headIconId == 4)
        {
            return 1;

        }

        return 2;
    }

    private bool CheckNameLength(string name)
    {
        int nameLength = CommonFunc.GetTextLength(name, false);
        // Accepts lengths from 3 to 8 inclusive, as measured by CommonFunc.GetTextLength. A length
        // of 2 or 9 fails.
        if (nameLength > 8 || nameLength < 3)
        {
            return false;
        }

        return true;
    }

    private bool IfNameNotNull(string name)
    {
        // Only the empty string is rejected here; whitespace-only text passes.
        if (name == string.Empty) return false;
        return true;
    }
}
