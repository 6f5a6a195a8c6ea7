/*
 * Requests the player's match honor history and shows it as a menu of matches, with a text panel
 * for the rankings of the selected match. GetMatchHonorList sends request 21 and shows a waiting
 * indicator. On a successful response with code 227004, the handler stores the list, rebuilds the
 * menu and shows the first match's rankings. ChangeHistoryHornorItem switches the detail text to
 * another list index. Server errors appear as a toast, and any network error just hides the
 * waiting indicator.
 */
using System.Collections.Generic;
using UnityEngine;

using TaltaNex.Network;

public class UIHistoryHornorListLayer : MonoBehaviour
{
    public UILabel m_historyContent;
    public MenuGroup m_parentMenuGroup;

    /// <summary>
    /// Menu item i is added with index i, so a menu index can be used directly in this list.
    /// </summary>
    List<PlayerMatchHornorInfo> m_playerMatchHonorInfoList = new List<PlayerMatchHornorInfo>();

    void Start()
    {
		
    }

    void Update()
    {
    }

    public void GetMatchHonorList()
    {
        GetMatchHonorListReq req = new GetMatchHonorListReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();

        // The response arrives later in onNetworkResponse, which hides the waiting indicator on
        // code 227004 and on any network error.
        NetWorkManager.getInstance().sendRequest(21, req, onNetworkResponse);

        Waiting.ShowWaiting();
    }

    void ShowHistoryHornorList()
    {
        // Clearing the menu list and its children first makes the new items start again at index
        // 0.
        m_parentMenuGroup.m_MenuGroup.Clear();
        CommonFunc.DestroyAllChild(m_parentMenuGroup.transform);
        for (int i = 0; i < m_playerMatchHonorInfoList.Count; i++)
        {
            GameObject itemObj = CommonFunc.CreateGameObjectByPath("Prefab/MatchLayer/EnrollMatchHistoryItem",m_parentMenuGroup.transform ,new Vector3(0, 0, -10));
            EnrollMatchItem item = itemObj.GetComponent<EnrollMatchItem>();
            item.SetInfo(m_playerMatchHonorInfoList[i].matchName,m_playerMatchHonorInfoList[i].matchTime);
            m_parentMenuGroup.AddMenuGroupItemByIdx(itemObj, i);
        }

        UIGrid grid = m_parentMenuGroup.GetComponent<UIGrid>();
        // Reposition lays the items out right away.
        grid.Reposition();
    }

    /// <summary>
    /// idx must be a valid index into the current list.
    /// </summary>
    void ChangeHistoryHornorItem(int idx)
    {
        ShowHistoryHornorItemDetailInfo(m_playerMatchHonorInfoList[idx]);
    }

    void ShowHistoryHornorItemDetailInfo(PlayerMatchHornorInfo info)
    {
        m_historyContent.text = string.Empty;
        // An empty player list shows the cancelled-match text. Otherwise each player is appended
        // as one line with their rank and nickname, ending in a newline.
        if (info.playerDetailList.Count == 0)
        {
            m_historyContent.text = StringInfo.getString(StringInfo.STR_MATCH_CANCEL);
        }
        else
        {
            for (int i = 0; i < info.playerDetailList.Count; i++)
            {
                m_historyContent.text += ("      第" + info.playerDetailList[i].rank + "名： " + info.playerDetailList[i].nickname + "\n");
            }
        }
    }



    void onNetworkResponse(JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg)
    {
        switch (errorType)
        {
            case JR_NetContants.MessageError.NONE:
                {
                    switch (msg.head.code)
                    {
                        case 227004:
                            {
                                Waiting.HideWaiting();

                                GetMatchHonorListResp resp = (GetMatchHonorListResp)msg.message;

                                if (resp.errorCode == 0)
                                {
                                    // With no entries, only the text changes; the earlier list and
                                    // menu stay as they were.
                                    if (resp.playerMatchHonorInfoList.Count == 0)
                                    {
                                        m_historyContent.text = StringInfo.getString(StringInfo.STR_NO_MATCH_HISTROY);
                                    }
                                    else
                                    {
                                        // Keeps a reference to the response's list instead of
                                        // copying it.
                                        m_playerMatchHonorInfoList = resp.playerMatchHonorInfoList;
                                        ShowHistoryHornorList();
                                        ShowHistoryHornorItemDetailInfo(resp.playerMatchHonorInfoList[0]);
                                    }
                                }
                                else
                                {
                                    Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                                }
                                break;
                            }

                    }
                    break;
                }

            default:
                {
                    Waiting.HideWaiting();
                    break;
                }
        }
    }
}
