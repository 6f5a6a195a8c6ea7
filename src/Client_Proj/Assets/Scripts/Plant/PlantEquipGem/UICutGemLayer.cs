/*
 * Runs the gem-cutting screen. Start registers with the back-key and layer managers and builds a
 * sorted grid of the player's gems that have an empty playerPlantId, taken from
 * UICutGemDataManager. It then either shows the button costs or first asks the server for free-cut
 * counts. The normal, diamond and quick cut handlers check free counts and balance, start the cut
 * animation through m_UIShowCutTool and send a request. OnNetworkResponse stores each single-cut
 * reply in m_CuttingOriginalGemResp, starts the result flight and pushes the new counts and gems
 * into UICutGemDataManager. When the flight ends, CutGemResultAnimEnd adds the grid item and
 * applies the balance. m_UserGemInfoList is kept in the same order as the MenuGroup items, so a
 * selected index can be read straight from it.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;
/// <summary>
/// 打磨系统:分矿车、寂寞、经验三个不同的选项卡，每个选项卡有一个图片替代 分解和镶嵌ui
/// 再加一个个宝石详细信息面板，用于矿车公里宝石滑动时 signle click 矿车公里宝石更新详细信息
/// 添加新的宝石面板，传递宝石详细信息，然后调出新的宝石面板显示出来
/// 底板 北京和 资源 另外显示
/// </summary>


public class UICutGemLayer : BackDeal {

    /// <summary>
    /// Holds the instantiated gem item prefabs; its MenuGroup component is looked up lazily by
    /// GetMenuGroup.
    /// </summary>
    public UISortedGrid m_parentGrid;
    private GameObject m_gameObject;
    /// <summary>
    /// Cached on the first GetMenuGroup call; the grid is assumed to carry a MenuGroup component.
    /// </summary>
    private MenuGroup m_menuGroup;

    //在要求低的情况下:钻石个数暂时先固定
    public UILabel m_diamondCutDes;
    //是否显示钻石个数
    public UISprite m_diamondCut;
    /// <summary>
    /// Shows the remaining free diamond cuts and is emptied once none are left.
    /// </summary>
    public UILabel m_diamondFreeTime;

    //在要求低的情况下:消耗金币暂时先固定
    public UISimpleGemDesc m_UISimpleGemDesc;
    /// <summary>
    /// Shows the coin price of a normal cut; emptied while free cuts remain.
    /// </summary>
    public UILabel m_cutGemCostCoin;
    //是否显示消耗的金币个数
    public UISprite m_cutGemCost;
    /// <summary>
    /// Shows the remaining free normal cuts; emptied when the coin price is shown instead.
    /// </summary>
    public UILabel m_cutGemFreeTime;

    /// <summary>
    /// Cut-cost table, filled from PersistenceGameData on first use while empty; if the source is
    /// also empty it is queried again on every later call.
    /// </summary>
    private List<cap_original_gem> m_CutGemInfoList = new List<cap_original_gem>();

    /// <summary>
    /// Plays the cut animation; its m_cutOriginalTypeSpriteList and m_cutAnimPos supply the
    /// starting point of the result flight.
    /// </summary>
    public UIShowCutTool m_UIShowCutTool;
    /// <summary>
    /// Its m_AnimEnd event is subscribed in Start and unsubscribed in OnDestroy.
    /// </summary>
    public UICutGemResultAnimManager m_CutGemResultAnimManager;

    /// <summary>
    /// Last successful single-cut reply; ShowCutGemResultAnim reads it at once and
    /// CutGemResultAnimEnd reads it again when the flight lands, so it must be assigned before
    /// either runs.
    /// </summary>
    private CuttingOriginalGemResp m_CuttingOriginalGemResp;


    /// <summary>
    /// Set only by UpgradeGem; while null, ReflashGemTypeAndFreeTime does not rebuild the gem list.
    /// </summary>
    private UIUpgradeGemLayer m_UIUpgradeGemLayer;

    /// <summary>
    /// Same order as the MenuGroup items, so MenuGroup index i refers to element i; newly cut gems
    /// are inserted at the front.
    /// </summary>
    private List<UserGemInfo> m_UserGemInfoList;
    /// <summary>
    /// Its scroll position is reset whenever the list is rebuilt after initialisation.
    /// </summary>
    public UIDraggablePanel m_UIDraggablePanel;

    //控制UI按钮的消耗显示
    public List<GameObject> m_CostList;



    /// <summary>
    /// Lazy getter, so Start and the rebuild paths can use the menu group without fetching the
    /// component each time.
    /// </summary>
    private MenuGroup GetMenuGroup()
    {
        if (m_menuGroup == null)
        {
            m_menuGroup = m_parentGrid.GetComponent<MenuGroup>();
        }
        return m_menuGroup;
    }
    /// <summary>
    /// Caches this component's gameObject for the LayerManager calls in Start and OnDestroy.
    /// </summary>
    private GameObject GetGameObject()
    {
        if (m_gameObject == null)
        {
            m_gameObject = gameObject;
        }
        return m_gameObject;
    }
    /// <summary>
    /// Diamond price of one cut, taken from buy event 7's diamond_cost; if that event is missing
    /// the price is 200. DoDiamondCut checks the balance against this value.
    /// </summary>
    private int GetDiamondNum()
    {
        int diamondNum = 200;
        const_buy_event buyEvt = PersistenceGameData.GetInstance().getBuyEventById(7);
        if (buyEvt != null)
        {
            diamondNum = buyEvt.diamond_cost;
        }
        return diamondNum;
    }
    /// <summary>
    /// 消耗的金币数量通过矿石类型来确定
    /// </summary>
    /// <returns></returns>
    private int GetCutCoinNum()
    {
        // The table is loaded here as well because GetCutCoinNum can run before ShowCutGemBtnDes
        // has filled it.
        if (m_CutGemInfoList.Count == 0)
        {
            m_CutGemInfoList = PersistenceGameData.GetInstance().GetCutGemInfoList();
        }
        int cutCoinNum = 0;
        // Every row is scanned and the last row whose original_gem_type equals the current cut
        // type wins; with no match the cost stays 0.
        foreach (cap_original_gem tabInfo in m_CutGemInfoList)
        {
            if (tabInfo.original_gem_type == UICutGemDataManager.GetInstance().GetCurrentCutType())
            {
                cutCoinNum = tabInfo.cost_currency;
            }
        }
        return cutCoinNum;
    }
    /// <summary>
    /// 显示宝石切割按钮上的描述1. 金币还是 免费
    /// </summary>
    private void ShowCutGemBtnDes()
    {
        // With free cuts left, the cost sprite is hidden and the free count is shown; otherwise
        // the coin cost is shown and the free text is cleared.
        int freeTime = UICutGemDataManager.GetInstance().GetCutGemFreeTime();
        //如果有金币
        if (freeTime > 0)
        {
            m_cutGemFreeTime.text = "今日免费:" + freeTime + "次";
            m_cutGemCost.gameObject.SetActive(false);
            m_cutGemCostCoin.text = string.Empty;
        }
        else
        {
            if (m_CutGemInfoList.Count == 0)
            {
                m_CutGemInfoList = PersistenceGameData.GetInstance().GetCutGemInfoList();
            }
            int coinNum = GetCutCoinNum();
            m_cutGemCost.gameObject.SetActive(true);
            m_cutGemFreeTime.text = string.Empty;
            // Prefixing string.Empty turns the int cost into label text.
            m_cutGemCostCoin.text = string.Empty + coinNum;
        }
    }
    /// <summary>
    /// Same pattern as ShowCutGemBtnDes for diamond cuts; the price text falls back to "200/次" when
    /// buy event 7 is missing, matching GetDiamondNum.
    /// </summary>
    private void ShowDiamondCutGemBtnDesc()
    {
        int freeTime = UICutGemDataManager.GetInstance().GetDiamondCutGemFreeTime();
        //如果有金币
        if (freeTime > 0)
        {
            m_diamondCutDes.text = string.Empty;
            m_diamondCut.gameObject.SetActive(false);
            m_diamondFreeTime.text = "今日免费："+freeTime+"次";
        }
        else
        {
            m_diamondCut.gameObject.SetActive(true);
            const_buy_event buyEvt = PersistenceGameData.GetInstance().getBuyEventById(7);
            if (buyEvt != null)
            {
                m_diamondCutDes.text = buyEvt.diamond_cost + "/次";
            }
            else
            {
                m_diamondCutDes.text = "200/次";
            }
            m_diamondFreeTime.text = string.Empty;
        }
    }
    /// <summary>
    /// Cost widgets are made visible here, so they stay hidden from Start until free counts are
    /// available from the cache or the server.
    /// </summary>
    private void ShowBtnDesc()
    {
        ShowCostInfoList();
        ShowDiamondCutGemBtnDesc();
        ShowCutGemBtnDes();

    }
    /// <summary>
    /// Registered with UICutGemDataManager.AddNotify in Start; it redraws the button texts and
    /// rebuilds the gem list only once an upgrade layer has been opened from this screen.
    /// </summary>
    private void ReflashGemTypeAndFreeTime()
    {
        ShowBtnDesc();
        //在升级界面不要刷新
        if (m_UIUpgradeGemLayer != null)
        {
            // Passing false also resets the scroll panel's position.
            CreatePlayerGemList(false);
        }
    }
    /// <summary>
    /// 所有的免费次数是通过请求来的
    /// </summary>
    void Start()
    {
        // Start registers with the back-key manager and the special common layer; OnDestroy
        // removes both registrations.
        BackDealManager.getInstance().Add(this);

        // CutGemResultAnimEnd finishes each single cut after the result flight, so this
        // subscription must be in place before any cut is sent.
        m_CutGemResultAnimManager.m_AnimEnd += CutGemResultAnimEnd;
        LayerManager.getInstance().addOnSpeicalCommonLayer(GetGameObject(),true);

        // true skips the scroll reset during the first build.
        CreatePlayerGemList(true);

        m_UISimpleGemDesc.gameObject.SetActive(false);
        //矿石类型和免费次数发生变化通知
        UICutGemDataManager.GetInstance().AddNotify(ReflashGemTypeAndFreeTime);

        //在引导还没有完成之前，不要显示
        HideCostInfoList();

        // If the manager already holds free counts, the buttons are drawn at once; otherwise the
        // request's reply passes the counts to SetCurrentCutTypeAndFreeTime.
        List<PlayerCuttingFreeTimes> tempList = UICutGemDataManager.GetInstance().GetFreeTime();
        if (tempList.Count > 0)
        {
            ShowBtnDesc();
        }
        else
        {
            SendGetPlayerOriginalGemReq();
        }

    }
    /// <summary>
    /// Runs when the result flight ends: adds the first gem of the stored reply to the grid, which
    /// ReflashPlayerGemList skips for abandoned-mine gems, then applies the reply's balance
    /// changes. The balance therefore updates only after the animation.
    /// </summary>
    private void CutGemResultAnimEnd()
    {
        if (m_CuttingOriginalGemResp.playerGemstoneDetailInfoList.Count > 0)
        {
            PlayerGemstoneDetailInfo playerGemstoneDetailInfo = m_CuttingOriginalGemResp.playerGemstoneDetailInfoList[0];
            //可以显示一个 删除和增加的动画
            ReflashPlayerGemList(playerGemstoneDetailInfo);
        }

        UserData.GetInstance().ChangeUserBalance(m_CuttingOriginalGemResp.balanceInfoList);
    }
    /// <summary>
    /// Asks for the current cut type and free counts; the reply goes to onNetworkResponse, and the
    /// waiting indicator stays up until that reply arrives.
    /// </summary>
    private void SendGetPlayerOriginalGemReq()
    {
        GetPlayerOriginalGemReq req = new GetPlayerOriginalGemReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
        Waiting.ShowWaiting();
    }
    /// <summary>
    /// 显示一个 v型的动画
    /// </summary>
    private void ShowCutGemResultAnim(GemstoneInfo gemstoneInfo,List<PlayerGemstoneDetailInfo> playerGemstoneDetailInfoList)
    {
        
        if (m_CuttingOriginalGemResp.gemstoneInfo.gemType == UICutGemDataManager.GEM_TYPE_ABANDONED_MINE)
        {
            //切割的矿脉等于1，默认是1了，所以应该做修改
            m_CutGemResultAnimManager.SetAnimDst(playerGemstoneDetailInfoList,gemstoneInfo, m_UIShowCutTool.m_cutOriginalTypeSpriteList[m_UIShowCutTool.m_cutAnimPos - 1].transform,0);
        }
        else
        {
            //切割的矿脉等于1，默认是1了，所以应该做修改
            m_CutGemResultAnimManager.SetAnimDst(playerGemstoneDetailInfoList, gemstoneInfo, m_UIShowCutTool.m_cutOriginalTypeSpriteList[m_UIShowCutTool.m_cutAnimPos - 1].transform, 1);
        }

    }
    /// <summary>
    /// Handles only the initial free-count reply; the waiting indicator is hidden whether or not an
    /// error is reported.
    /// </summary>
    void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (errorType == JR_NetContants.MessageError.NONE)
        {
            Waiting.HideWaiting();
            switch (msg.head.code)
            {
                //表示初始化成功,要获取返回的值
                case 221156:
                    // Replies with this head code are cast to GetPlayerOriginalGemResp; a non-zero
                    // errorCode shows its message as a toast.
                    GetPlayerOriginalGemResp resp = (GetPlayerOriginalGemResp)msg.message;
                    if (resp.errorCode == 0)
                    {
                        UICutGemDataManager.GetInstance().SetCurrentCutTypeAndFreeTime(resp.originalGemType, resp.playerCuttingFreeTimesList);
                    }
                    else
                    {
                        Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.shortLen);
                    }
                    break;
            }
        }
        else
        {
            Waiting.HideWaiting();
        }
    }

    /// <summary>
    /// 显示花费的信息
    /// </summary>
    private void ShowCostInfoList()
    {
        foreach (GameObject item in m_CostList)
        {
            item.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Hides every cost widget.
    /// </summary>
    private void HideCostInfoList()
    {
        foreach (GameObject item in m_CostList)
        {
            item.gameObject.SetActive(false);
        }
    }


    /// <summary>
    /// Undoes each registration made in Start, so a destroyed layer no longer receives animation or
    /// data notifications.
    /// </summary>
    void OnDestroy()
    {
        m_CutGemResultAnimManager.m_AnimEnd -= CutGemResultAnimEnd;
        UICutGemDataManager.GetInstance().RemoveNotify(ReflashGemTypeAndFreeTime);
        BackDealManager.getInstance().Del(this);
        LayerManager.removeOnSpeicalCommonLayer(GetGameObject());
    }
    /// <summary>
    /// The back key behaves the same as the exit button.
    /// </summary>
    public override void DealBackKey()
    {
        OnExitClicked(null);
    }


    // Update is called once per frame
    void Update()
    {

    }


    void OnExitClicked(GameObject item)
    {
        CommonFunc.LoadNewLevel("MainMenuScene");
    }
    /// <summary>
    /// 发送抽钻石的切割
    /// </summary>
    private void SendDiamondOriginalGemReq()
    {
        CuttingOriginalGemReq req = new CuttingOriginalGemReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.cutting_type = (byte)UICutGemDataManager.DIAMOND_CUT;

        req.originalGemType = (byte)UICutGemDataManager.GetInstance().GetCurrentCutType();
        NetWorkManager.getInstance().sendRequest(20, req, OnNetworkResponse);
        Waiting.ShowWaiting();
    }
    private void Recharge()
    {
        CommonFunc.Recharge(null);
    }
    /// <summary>
    /// Paid diamond path: if the balance does not cover GetDiamondNum, a recharge dialog opens and
    /// neither the animation nor the request starts.
    /// </summary>
    private void DoDiamondCut()
    {
        bool balanceEy = CommonFunc.CheckDiamondBalance(GetDiamondNum());
        if (!balanceEy)
        {
            CommonFunc.RechargeDialog(gameObject);
            return;
        }
        //表示只播放动画，发送额外的请求
        m_UIShowCutTool.ShowDiamondCut();
        SendDiamondOriginalGemReq();
    }



    /// <summary>
    /// While free diamond cuts remain, the balance check is skipped; otherwise DoDiamondCut runs.
    /// </summary>
    private void DiamondCut(GameObject item)
    {
        int freeTime = UICutGemDataManager.GetInstance().GetDiamondCutGemFreeTime();
        if (freeTime > 0)
        {
            m_UIShowCutTool.ShowDiamondCut();
            SendDiamondOriginalGemReq();
        }
        else
        {
            DoDiamondCut();
        }
    }
    #region normal
    /// <summary>
    /// 发送抽金币的切割
    /// </summary>
    private void SendCuttingOriginalGemReq()
    {
        CuttingOriginalGemReq req = new CuttingOriginalGemReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.cutting_type = (byte)UICutGemDataManager.NORMAL_CUT;

        req.originalGemType = (byte)UICutGemDataManager.GetInstance().GetCurrentCutType();
        NetWorkManager.getInstance().sendRequest(20, req, OnNetworkResponse);
        Waiting.ShowWaiting();
    }
    /// <summary>
    /// Paid coin path: billingMoney is compared with the table cost. For example, a balance of 150
    /// against a cost of 200 shows a toast, and no recharge dialog opens.
    /// </summary>
    private void DoNormalCut()
    {
        //检查金币是否足够
        uint balance = UserData.GetInstance().GetPlayerInfo().billingMoney;
        if (balance < GetCutCoinNum())
        {
            Toast.showToast("您的金币不足。", ToastConfig.ToastShowLength.minddleLen);
        }
        else
        {
            //表示只播放动画，发送额外的请求
            m_UIShowCutTool.ShowCut();
            SendCuttingOriginalGemReq();
        }
    }
    /// <summary>
    /// While free normal cuts remain, the coin check is skipped.
    /// </summary>
    private void NormalCut(GameObject item)
    {
        int freeTime = UICutGemDataManager.GetInstance().GetCutGemFreeTime();
        if (freeTime > 0)
        {
            m_UIShowCutTool.ShowCut();
            SendCuttingOriginalGemReq();
        }
        else
        {
            DoNormalCut();
        }
    }
    #endregion
    #region quick
    /// <summary>
    /// Quick cut: with free cuts left it goes straight to the request, otherwise the coin check
    /// must pass first. It starts no cut animation; its reply is shown as a dialog listing the
    /// results.
    /// </summary>
    private void QuickCut(GameObject item)
    {
        int freeTime = UICutGemDataManager.GetInstance().GetCutGemFreeTime();
        if (freeTime > 0)
        {
        }
        else
        {
            //检查金币是否足够
            uint balance = UserData.GetInstance().GetPlayerInfo().billingMoney;
            if (balance < GetCutCoinNum())
            {
                Toast.showToast("您的金币不足。", ToastConfig.ToastShowLength.minddleLen);
                return;
            }
        }
        QuickCuttingOriginalGemReq req = new QuickCuttingOriginalGemReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.originalGemType = (byte)UICutGemDataManager.GetInstance().GetCurrentCutType();
        NetWorkManager.getInstance().sendRequest(20, req, OnNetworkResponse);
        Waiting.ShowWaiting();
    }
    #endregion

    /// <summary>
    /// 寂寞宝石与经验宝石不应该在这里
    /// </summary>
    /// <param name="playerGemInfoList"></param>
    /// <returns></returns>
    private List<UserGemInfo> GetAvailableGemInfoList(List<UserGemInfo> playerGemInfoList)
    {
        List<UserGemInfo> gemInfoList = new List<UserGemInfo>();
        foreach (UserGemInfo userGemInfo in playerGemInfoList)
        {
            if (userGemInfo.m_PlayerGemstoneDetailInfo.playerPlantId == string.Empty)
            {
                gemInfoList.Add(userGemInfo);
            }
        }
        return gemInfoList;
    }

    /// <summary>
    /// 要做排序,与滚动事件相关好的吧
    /// 有问题: 创建非利用率大，必须经过几步排序：1计算摧毁掉的数量。2 排序。3 删除非利用的数量。4重新排序。
    /// 利用对象池。不要删除，直接隐藏，等使用了在创建出来
    /// 没有增加删除打磨石的功能
    /// </summary>
    private void CreatePlayerGemList(bool isInit)
    {
        GetMenuGroup().DelAllItem();
        CommonFunc.DestroyAllChild(m_parentGrid.transform);
        m_parentGrid.m_childList.Clear();

        List<Transform> childList = new List<Transform>();

        //摧毁的矿脉不能显示
        List<UserGemInfo> tempUserGemInfoList = UICutGemDataManager.GetInstance().GetPlayerGemInfoList();

        //消去已经被装备的矿脉
        m_UserGemInfoList = GetAvailableGemInfoList(tempUserGemInfoList);

        // Sorting happens before the items are created, so the grid, the MenuGroup indices and
        // m_UserGemInfoList all share one order.
        m_UserGemInfoList.Sort(new UserGemInfoDescComparer());
        for (int i = 0; i < m_UserGemInfoList.Count; i++)
        {
            GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/CutGem/UICutGemItem", m_parentGrid.transform, Vector3.one);

            //显示信息
            UICutGemItem tempItem = item.GetComponent<UICutGemItem>();
            tempItem.SetInfo(m_UserGemInfoList[i]);

            childList.Add(item.transform);

            //加入到MenuGroup中
            GetMenuGroup().AddMenuGroupItemByIdx(item, i);
        }
        //需要重新定位，否则有重叠现象
        m_parentGrid.AddItemsAndReposition(childList, false);
        if (!isInit)
        {
            //重现定位scrollview的位置
            m_UIDraggablePanel.ResetPositionByOrigiPosition();
        }
    }
    /// <summary>
    /// 如果是寂寞宝石，与经验矿辰不应该出现
    /// 主要用于切割矿石每次增加一个矿脉
    /// </summary>
    /// <param name="playerGemstoneDetailInfo"></param>
    private void ReflashPlayerGemList(PlayerGemstoneDetailInfo playerGemstoneDetailInfo)
    {
        //如果是切割出矿脉矿脉矿车，还是要显示的必须在外部缓存，然后再内部销毁，否则导致多个矿车
        if (playerGemstoneDetailInfo.gemType != UICutGemDataManager.GEM_TYPE_ABANDONED_MINE)
        {
            GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/CutGem/UICutGemItem", m_parentGrid.transform, Vector3.one);

            //显示信息
            UICutGemItem tempItem = item.GetComponent<UICutGemItem>();

            UserGemInfo userGemInfo = new UserGemInfo(playerGemstoneDetailInfo);
            tempItem.SetInfo(userGemInfo);

            //加入到MenuGroup中,插入的问题
            GetMenuGroup().AddMenuGroupItemByIdx(item, 0,true);
            //动画不起作用，直接重置
            m_parentGrid.AddItemAndReposition(item.transform, true);

            //选中新的项目
            if (0 < GetMenuGroup().m_MenuGroup.Count)
            {
                GetMenuGroup().SetNewSelectItem(0);
            }
        }
    }
    /// <summary>
    /// 一次性增加多个,已经排除了 寂寞宝石，与经验矿辰不应该出现的宝石.
    /// </summary>
    /// <param name="playerGemstoneDetailInfoList"></param>
    private void ReflashPlayerGemList(List<PlayerGemstoneDetailInfo> playerGemstoneDetailInfoList)
    {
        List<Transform> childList = new List<Transform>();
        List<PlayerGemstoneDetailInfo> tempList = playerGemstoneDetailInfoList;
        int tempCount = 0;
        for (int i = 0; i < tempList.Count; i++)
        {
            if (tempList[i].gemType == UICutGemDataManager.GEM_TYPE_ABANDONED_MINE)
            {
                continue;
            }
            GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/CutGem/UICutGemItem", m_parentGrid.transform, Vector3.one);

            //显示信息
            UICutGemItem tempItem = item.GetComponent<UICutGemItem>();
            UserGemInfo userGemInfo = new UserGemInfo(tempList[i]);
            tempItem.SetInfo(userGemInfo);
            childList.Add(item.transform);

            //加入到MenuGroup中,依次加入，保证剩余矿脉到达右边的正确次序
            GetMenuGroup().AddMenuGroupItemByIdx(item, tempCount,true);
            
            tempCount++;
        }
        //增加的时候播放动画，保证上次选中的矿脉不会切换
        GetMenuGroup().ReflashIdxByOrder();

        GetMenuGroup().SetNewSelectItem(0);

        //动画不起作用，直接重置
        m_parentGrid.AddItemsAndReposition(childList, true);

    }
    /// <summary>
    /// Stores the gem tab as the PlantScene start tab before loading that scene, so the scene opens
    /// on the gem tab.
    /// </summary>
    private void EquipGem(GameObject item)
    {
        PlantSceneStartTabInfo.getInstance().setPlantSceneStartTabInfo(PlantSceneStartTab.gem);
        CommonFunc.LoadNewLevel("PlantScene");
        
    }
    /// <summary>
    /// The selected MenuGroup index is used directly on m_UserGemInfoList. Exp gems are rejected
    /// with a toast; any other gem opens the upgrade layer without a parent and passes it the
    /// selected gem.
    /// </summary>
    private void UpgradeGem(GameObject item)
    {
        int selectIdx = GetMenuGroup().GetSelectItem();
        if (m_UserGemInfoList[selectIdx].m_PlayerGemstoneDetailInfo.gemType == UICutGemDataManager.GEM_TYPE_EXP)
        {
            Toast.showToast("经验宝石无法升级!", ToastConfig.ToastShowLength.minddleLen);
        }
        else
        {
            GameObject item2 = CommonFunc.CreateGameObjectByPath("Prefab/CutGem/UIUpgradeGemLayer", null, Vector3.one);
            m_UIUpgradeGemLayer = item2.GetComponent<UIUpgradeGemLayer>();
            m_UIUpgradeGemLayer.InitGemList(m_UserGemInfoList[selectIdx]);
        }
    }

    #region 请求切割钻石
    /// <summary>
    /// Handles replies to single cuts and to quick cuts; the waiting indicator is hidden on both
    /// success and error.
    /// </summary>
    void OnNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (errorType == JR_NetContants.MessageError.NONE)
        {
            Waiting.HideWaiting();
            switch (msg.head.code)
            {
                case 221154:
                    CuttingOriginalGemResp resp = (CuttingOriginalGemResp)msg.message;
                    if (resp.errorCode == 0)
                    {
                        // Stored before ShowCutGemResultAnim, which reads it, and kept for
                        // CutGemResultAnimEnd.
                        m_CuttingOriginalGemResp = resp;
                        //可以显示切割的动画,需要传多个值，散射
                        ShowCutGemResultAnim(resp.gemstoneInfo,resp.playerGemstoneDetailInfoList);
                        //切割矿石默认不起作用，实际上卸下装备的也不能起作用
                        if (resp.gemstoneInfo.gemType == UICutGemDataManager.GEM_TYPE_ABANDONED_MINE)
                        {
                            //将当前的切割类型发送过去,显示相应的免费次数
                            UICutGemDataManager.GetInstance().SetCurrentCutTypeAndFreeTime(resp.originalGemType, resp.playerCuttingFreeTimes);

                        }
                        else
                        {
                            //有金币、钻石操作
                            if (resp.playerGemstoneDetailInfoList.Count > 0)
                            {
                                //将当前的切割类型发送过去,显示相应的免费次数
                                UICutGemDataManager.GetInstance().SetCurrentCutTypeAndFreeTimeAndAddPlayerGemstone(resp.originalGemType, resp.playerCuttingFreeTimes, resp.playerGemstoneDetailInfoList[0]);

                                UserGemInfo userGemInfo = new UserGemInfo(resp.playerGemstoneDetailInfoList[0]);
                                // The list gains the gem now, while the matching grid item is
                                // added only when the flight ends in CutGemResultAnimEnd.
                                m_UserGemInfoList.Insert(0, userGemInfo);
                            }
                            else
                            {
                                //将当前的切割类型发送过去,显示相应的免费次数
                                UICutGemDataManager.GetInstance().SetCurrentCutTypeAndFreeTime(resp.originalGemType, resp.playerCuttingFreeTimes);
                            }
                        }
                    }
                    else
                    {
                        Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                    }
                    break;
                case 221155:
                    QuickCuttingOriginalGemResp resp2 = (QuickCuttingOriginalGemResp)msg.message;
                    if (resp2.errorCode == 0)
                    {
                        //将当前的切割类型发送过去,显示相应的免费次数
                        UICutGemDataManager.GetInstance().SetCurrentCutTypeAndFreeTimeAndAddPlayerGemstoneList(resp2.originalGemType, resp2.playerCuttingFreeTimes, resp2.playerGemstoneDetailInfoList);

                        // Iterating backwards while inserting at the front keeps the reply order:
                        // [A, B, C] ends up as A, B, C at the head of the list.
                        for (int i = resp2.playerGemstoneDetailInfoList.Count - 1; i >= 0; i--)
                        {
                            if (resp2.playerGemstoneDetailInfoList[i].gemType == UICutGemDataManager.GEM_TYPE_ABANDONED_MINE)
                            {
                                continue;
                            }
                            UserGemInfo userGemInfo = new UserGemInfo(resp2.playerGemstoneDetailInfoList[i]);
                            m_UserGemInfoList.Insert(0, userGemInfo);
                        }
                        {
                            DialogBtnDefine dbd1 = new DialogBtnDefine();
                            dbd1.BtnText = StringInfo.getString(StringInfo.STR_OK);
                            dbd1.ClickBtnListener = gameObject;
                            DialogBtnDefine dbd2 = new DialogBtnDefine();
                            dbd2.ClickBtnListener = gameObject;
                            //应该取得前10个的值，但服务器发过来的数据不止10个
                            List<DialogIconDefine> idList = new List<DialogIconDefine>();
                            // At most 10 icons are shown: 14 results show the first 10, and 3
                            // results show all 3.
                            for (int jj = 0; jj < Mathf.Min(10,resp2.gemstoneInfoList.Count); jj++)
                            {
                                DialogIconDefine r = new DialogIconDefine();
                                r.IconId = resp2.gemstoneInfoList[jj].gemIcon;
                                r.Number = 1;
                                r.name = resp2.gemstoneInfoList[jj].gemName;
                                idList.Add(r);
                            }
                            string content = "您消耗了" + resp2.costMoneyTatol + "金币，获得了：";
                            DialogManager.showCommonMoreIconListDialog(
                                content, dbd1, dbd2, idList);
                        }
                        // Quick-cut results skip the flight animation, so the grid and the balance
                        // are updated right away.
                        ReflashPlayerGemList(resp2.playerGemstoneDetailInfoList);
                        UserData.GetInstance().ChangeUserBalance(resp2.balanceInfoList);
                    }
                    else
                    {
                        Toast.showToast(resp2.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                    }

                    break;
            }
        }
        else
        {
            Waiting.HideWaiting();
        }
    }
    #endregion

    /// <summary>
    /// 单击显示宝石的详细信息
    /// </summary>
    /// <param name="idx"></param>
    private void ClickGem(int idx)
    {
        m_UISimpleGemDesc.gameObject.SetActive(true);
        m_UISimpleGemDesc.SetInfo(m_UserGemInfoList[idx]);
    }
}
