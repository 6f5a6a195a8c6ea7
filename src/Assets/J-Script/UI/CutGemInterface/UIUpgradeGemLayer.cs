/*
 * Builds the screen where one gem is upgraded by fusing other gems into it. InitGemList shows
 * every other gem not bound to a plant as a selectable item, and OnItemClicked toggles picks by
 * list index, up to six, updating the slot display and the total experience. OnUpgradeGem sends
 * the target gem id and the picked gem ids to the server, and onNetworkResponse applies a
 * successful result to the shared gem data and resets the selection. A data-change notification
 * registered in Start reruns InitGemList for the current gem; OnDestroy unregisters it and
 * restores the click threshold.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using TaltaNex.Network;

public class UIUpgradeGemLayer : BackDeal
{
    public UILabel m_tip;
    public UIGrid listGrid;
    public UIDraggablePanel dragPanel;
    private GameObject m_CacheGameObject;

    public UIUpgradeGemSlotManager m_UIUpgradeGemSlotManager;
    public UIGemDetailInfo m_UIGemDetailInfo;
    public UILabel m_ExpTotal;

    /// <summary>
    /// Sorted list behind the grid; each item's CellIndex and every entry in addedGemIndexList is a
    /// position in this list.
    /// </summary>
    private List<UserGemInfo> m_AvisibleGemList;
    private List<int> addedGemIndexList = new List<int>();

    private UserGemInfo m_CurrentUserGemInfo;

    /// <summary>
    /// Gems picked for fusion, rebuilt by GetUserGemInfoByIdxList on every selection change;
    /// OnUpgradeGem sends exactly this list.
    /// </summary>
    private List<UserGemInfo> m_mixGemList = new List<UserGemInfo>();

    /// <summary>
    /// Set from SetCurrentGem; while true, OnItemClicked refuses all selection.
    /// </summary>
    private bool m_isArriveMaxLevel;

    void Awake()
    {
        m_CacheGameObject = gameObject;
    }

    void Start()
    {
        UICutGemDataManager.GetInstance().AddNotify(new DataChangeNotify(Reflash));
        // The click threshold is zeroed while this layer is open and set back to 0.5 in OnDestroy.
        UICameraConfig.m_onClickDelta = 0.0f;

        LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject, true);
        BackDealManager.getInstance().Add(this);
    }

    void OnDestroy()
    {
        UICutGemDataManager.GetInstance().RemoveNotify(new DataChangeNotify(Reflash));
        UICameraConfig.m_onClickDelta = 0.5f;
        BackDealManager.getInstance().Del(this);

        LayerManager.removeOnSpeicalCommonLayer(gameObject);
    }

    private void Reflash()
    {
        InitGemList(m_CurrentUserGemInfo);
    }

    private List<UserGemInfo> GetVisibleGemList(List<UserGemInfo> gemList, UserGemInfo currentGemInfo)
    {
        List<UserGemInfo> result = new List<UserGemInfo>();

        foreach (UserGemInfo info in gemList)
        {
            if (info.m_PlayerGemstoneDetailInfo.playerGemId != currentGemInfo.m_PlayerGemstoneDetailInfo.playerGemId)
            {
                // Only gems whose plant id is exactly the empty string are offered; a null plant
                // id does not match and is left out, as is the target gem itself.
                if (info.m_PlayerGemstoneDetailInfo.playerPlantId == string.Empty)
                {
                    result.Add(info);
                }
            }
        }
        return result;
    }

    //刷新宝石
    public void InitGemList(UserGemInfo userGemInfo)
    {
        m_CurrentUserGemInfo = userGemInfo;
        m_isArriveMaxLevel = m_UIGemDetailInfo.SetCurrentGem(userGemInfo, false);

        List<UserGemInfo> gemList = UICutGemDataManager.GetInstance().GetPlayerGemInfoList();
        CommonFunc.DestroyAllChild(listGrid.transform);
        // The no-gem tip is set first and cleared only when at least one gem remains, so the
        // null-list early return leaves an empty grid with the tip showing.
        m_tip.text = StringInfo.getString(StringInfo.STR_NO_GEM);
        dragPanel.ResetPositionByOrigiPosition();

        if (gemList == null)
        {
            Debug.LogError("initGemList$ gemList is null");
            return;
        }
        m_AvisibleGemList = GetVisibleGemList(gemList, m_CurrentUserGemInfo);

        // Sorting happens before the items are created, so the index stored in each CellIndex
        // matches this sorted order.
        m_AvisibleGemList.Sort(new UserGemInfoAscComparer());

        if (m_AvisibleGemList.Count > 0)
        {
            m_tip.text = string.Empty;
        }

        for (int i = 0; i < m_AvisibleGemList.Count; i++)
        {
            GameObject cacheItem = CommonFunc.CreateGameObjectByPath("Prefab/CutGem/UIUpgradeGemItem", listGrid.transform, Vector3.zero);
            UIUpgradeGemItem cacheGemItem = cacheItem.GetComponent<UIUpgradeGemItem>();
            cacheGemItem.SetInfo(m_AvisibleGemList[i], this.gameObject);
            cacheItem.GetComponent<CellIndex>().m_index = i;
        }

        listGrid.Reposition();
    }

    public override void DealBackKey()
    {
        OnExit(null);
    }

    private void OnExit(GameObject item)
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// Maps picked indices back to gems in selection order, e.g. [2, 0] gives [visible[2],
    /// visible[0]], and stores the result in m_mixGemList as a side effect.
    /// </summary>
    private List<UserGemInfo> GetUserGemInfoByIdxList(List<int> idxList)
    {
        List<UserGemInfo> result = new List<UserGemInfo>();

        for (int i = 0; i < idxList.Count; i++)
        {
            UserGemInfo userGemInfo = m_AvisibleGemList[idxList[i]];
            result.Add(userGemInfo);
        }
        m_mixGemList = result;
        return result;
    }

    /// <summary>
    /// Sums gemExp over the picks; an empty list gives 0, and gems worth 30 and 50 give 80.
    /// </summary>
    private int GetExpTotal(List<UserGemInfo> userGemInfoList)
    {
        int result = 0;
        for (int i = 0; i < userGemInfoList.Count; i++)
        {
            result += userGemInfoList[i].m_PlayerGemstoneDetailInfo.gemExp;
        }
        return result;
    }

    private void OnItemClicked(GameObject item)
    {
        if (m_isArriveMaxLevel)
        {
            Toast.showToast("宝石已达最大等级。", ToastConfig.ToastShowLength.shortLen);
            return;
        }
        
        int cacheIndex = item.GetComponent<CellIndex>().m_index;
        UIUpgradeGemItem cacheGemItem = item.GetComponent<UIUpgradeGemItem>();

        // The highlight is toggled before any check, so the cap branch below toggles it again to
        // undo the change.
        cacheGemItem.SwitchSelectEffect();

        if (addedGemIndexList.Contains(cacheIndex))
        {
            addedGemIndexList.Remove(cacheIndex);
            List<UserGemInfo> userGemInfoList = GetUserGemInfoByIdxList(addedGemIndexList);
            m_UIUpgradeGemSlotManager.Reflash(userGemInfoList);
            m_ExpTotal.text = "获得经验  " + GetExpTotal(userGemInfoList);

        }
        else
        {
            // With six already picked, a seventh click is rejected and nothing is added.
            if (addedGemIndexList.Count >= 6)
            {
                Toast.showToast("一次融合最多只能选择6个宝石", ToastConfig.ToastShowLength.shortLen);
                cacheGemItem.SwitchSelectEffect();
                return;
            }
            addedGemIndexList.Add(cacheIndex);
            List<UserGemInfo> userGemInfoList = GetUserGemInfoByIdxList(addedGemIndexList);

            m_UIUpgradeGemSlotManager.Reflash(userGemInfoList);
            m_ExpTotal.text = "获得经验  " + GetExpTotal(userGemInfoList);
        }
    }

    private void OnUpgradeGem(GameObject item)
    {
        if (m_mixGemList.Count > 0)
        {
            UpgradePlayerGemReq upgradePlayerGemReq = new UpgradePlayerGemReq();
            upgradePlayerGemReq.id = UserData.GetInstance().GetPlayerInfoId();
            upgradePlayerGemReq.token = UserData.GetInstance().GetPlayerInfoToken();
            upgradePlayerGemReq.playerGemId = m_CurrentUserGemInfo.m_PlayerGemstoneDetailInfo.playerGemId;
            upgradePlayerGemReq.mixPlayerGemInfoList = new List<SimpleString>();

            foreach (UserGemInfo info in m_mixGemList)
            {
                SimpleString simpleString = new SimpleString();
                simpleString.m_str = info.m_PlayerGemstoneDetailInfo.playerGemId;
                upgradePlayerGemReq.mixPlayerGemInfoList.Add(simpleString);
            }

            // The waiting overlay shown here is hidden at the start of onNetworkResponse, whatever
            // the outcome.
            NetWorkManager.getInstance().sendRequest(20, upgradePlayerGemReq, onNetworkResponse);
            Waiting.ShowWaiting();
        }
        else
        {
            Toast.showToast("请选择宝石", ToastConfig.ToastShowLength.minddleLen);
        }
    }

    private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        Waiting.HideWaiting();
        // Only a successful transport result with code 221152 is handled; any other error or code
        // just closes the waiting overlay.
        if (errorType == JR_NetContants.MessageError.SC_Success)
        {
            switch (msg.head.code)
            {
                case 221152:
                    UpgradePlayerGemResp upgradePlayerGemResp = (UpgradePlayerGemResp)msg.message;
                    if (upgradePlayerGemResp.errorCode == 0)
                    {
                        //刷新宝石上方信息
                        m_CurrentUserGemInfo = new UserGemInfo(upgradePlayerGemResp.playerGemstoneDetailInfo);

                        UICutGemDataManager.GetInstance().ChangePlayerGemstone(upgradePlayerGemResp.playerGemstoneDetailInfo);
                        // The consumed gems are deleted from the shared data, and the local
                        // selection state is then reset to match.
                        UICutGemDataManager.GetInstance().DelGemList(m_mixGemList);

                        Toast.showToast("升级成功", ToastConfig.ToastShowLength.shortLen);

                        m_ExpTotal.text = "获得经验  0";

                        addedGemIndexList.Clear();
                        List<UserGemInfo> userGemInfoList = new List<UserGemInfo>();
                        m_UIUpgradeGemSlotManager.Reflash(userGemInfoList);

                        m_mixGemList.Clear();
                    }
                    else
                    {
                        // On a server-side failure the message is shown and the selection, slots
                        // and experience total stay as they were.
                        Toast.showToast(upgradePlayerGemResp.errorMessage, ToastConfig.ToastShowLength.shortLen);
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
