/*
 * Runs a shop screen that lists products by category and buys them over the network. InitValue
 * clears the item grid and its MenuGroup, stores the category in m_type, then either requests the
 * panic-buy activity list or shows the lists cached in ShopData, fetching further pages when
 * ShopData reports an update is needed. Every request is answered through onNetworkResponse, which
 * dispatches on the response code to extend the list, apply purchase results to balances and
 * warehouse data, or advance the guide. The MenuGroup selection index is used on mItemList or
 * m_productActivityList depending on m_type, so the chosen list must match the grid's children.
 * Buying goes through Purchase, which fills the UIPurchase dialog, then SendPurchaseRequest, which
 * checks the diamond balance outside guide mode before sending.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;

public class UIShopLayer : MonoBehaviour
{
    public UIWarehouse m_uiWarehouse;
    public UIItemDetail m_uiItemDetail;
    public WarehouseBalance m_warehouseBalance;
    public ShopItemSimpleInfo mShopItemSimpleInfo;
    /// <summary>
    /// Cached products of the current non-panic category, reassigned from ShopData by
    /// GetNativeShopListData; indexed by the MenuGroup selection whenever m_type is not panic buy.
    /// </summary>
    private List<ProductInfo> mItemList = new List<ProductInfo>();
    /// <summary>
    /// Filled only from a successful activity list response; indexed by the MenuGroup selection
    /// while m_type is panic buy, and its remainNum values are overwritten by purchase responses.
    /// </summary>
    private List<ProductActivity> m_productActivityList = new List<ProductActivity>();
    public UIGrid m_itemParent;
    /// <summary>
    /// True while the first page request for an empty category is pending; the page response then
    /// hides the spinner and selects item 0, which later silent page loads skip.
    /// </summary>
    bool m_isInFirstUpdating;

    /// <summary>
    /// Categories shown by the shop; the first three map to Globe.PRODUCT_TYPE values in
    /// UpdateShopData and SendNormalPurchaseRequest, while panic buy uses separate activity
    /// requests.
    /// </summary>
    public enum SHOP_TYPE
    {
        SHOP_TYPE_PACKAGE,
        SHOP_TYPE_MAGIC,
        SHOP_TYPE_HORNOR,
        SHOP_TYPE_PANIC_BUY,
        SHOP_TYPE_NONE,
    }

    public static int BUY_MAX_NUM = 99;

    /// <summary>
    /// Also used by the page-request callback to drop responses for a category that is no longer
    /// shown.
    /// </summary>
    private SHOP_TYPE m_type = SHOP_TYPE.SHOP_TYPE_MAGIC;
    public UIPurchase m_uiPurchase;

    /// <summary>
    /// Hides the purchase dialog and opens the screen on the panic-buy category.
    /// </summary>
    void Start()
    {
        m_uiPurchase.gameObject.SetActive(false);
        InitValue(SHOP_TYPE.SHOP_TYPE_PANIC_BUY);
    }

    /// <summary>
    /// Maps a tab index to a category: 1 magic, 2 package, 3 honour, and any other value, such as 0
    /// or 4, panic buy. The item detail is closed first so it does not stay open over the new list.
    /// </summary>
    void ShopTypeChange(int idx)
    {
        m_uiItemDetail.Close();
        if(idx == 1)
        {
            InitValue(SHOP_TYPE.SHOP_TYPE_MAGIC);
        }
        else if(idx == 2)
        {
            // Only the package tab advances the guide, using the camera found among this object's
            // parents.
            Camera cam = NGUITools.FindInParents<Camera>(gameObject);
            GuideManager.getInstance().AddStep(cam);
            InitValue(SHOP_TYPE.SHOP_TYPE_PACKAGE);
        }
        else if (idx == 3)
        {
            InitValue(SHOP_TYPE.SHOP_TYPE_HORNOR);
        }
        else
        {
            InitValue(SHOP_TYPE.SHOP_TYPE_PANIC_BUY);
        }
    }

    /// <summary>
    /// Requests one page of products for the given category; the page number comes from ShopData,
    /// which the response handler advances.
    /// </summary>
    void UpdateShopData(SHOP_TYPE type, bool showWaiting)
    {
        GetProductReq req = new GetProductReq();

        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();

        req.pageNo = (byte)(ShopData.GetInstance().GetCurrentPage(type));//当前页码
        req.pageSize = (byte)(Globe.SHOP_ITEMS_GET);//每页数量

        // For panic buy or none, productType is left at its default value.
        if (type == SHOP_TYPE.SHOP_TYPE_HORNOR)
        {
            req.productType = (int)Globe.PRODUCT_TYPE.PRODUCT_TYPE_HORNOR;
        }
        else if (type == SHOP_TYPE.SHOP_TYPE_MAGIC)
        {
            req.productType = (int)Globe.PRODUCT_TYPE.PRODUCT_TYPE_MAGIC;
        }
        else if (type == SHOP_TYPE.SHOP_TYPE_PACKAGE)
        {
            req.productType = (int)Globe.PRODUCT_TYPE.PRODUCT_TYPE_PACKAGE;
        }

        // The response is forwarded only if the category is still current, e.g. a magic page that
        // arrives after switching to honour is ignored.
        NetWorkManager.getInstance().sendRequest(20, req, (errorType, msg) =>
        {
            if (type == m_type)
                onNetworkResponse(errorType, msg);
        });

        if (showWaiting)
            Waiting.ShowWaiting();
    }

    /// <summary>
    /// Unlike page requests, this response is not filtered by category before reaching
    /// onNetworkResponse.
    /// </summary>
    void SendPanicBuyReq()
    {
        GetActivityProductListReq req = new GetActivityProductListReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
        Waiting.ShowWaiting();
    }

    void InitShopItem(SHOP_TYPE type)
    {
        // Panic-buy data is always fetched from the server; the other categories first use the
        // ShopData cache.
        if (type == SHOP_TYPE.SHOP_TYPE_PANIC_BUY)
        {
            //发送获取抢购数据请求
            SendPanicBuyReq();
        }
        else
        {
            GetNativeShopListData(type);
            if (ShopData.GetInstance().IsNeedUpdate(type))
            {
                // With an empty cache the grid stays empty until the first page arrives, so the
                // spinner is shown and the first-update flag is set for the response handler.
                if (mItemList.Count == 0)//第一次需要等待，需要显示转圈圈
                {
                    Waiting.ShowWaiting();
                    m_isInFirstUpdating = true;
                    UpdateShopData(type, true);
                }
                else
                {
                    // Cached items are shown at once and the remaining pages are fetched without a
                    // spinner, then appended to the grid.
                    InitDataAndShowList(mItemList);
                    if (mItemList.Count > 0)
                    {
                        ShowShopItemSimpleInfo(0);
                    }
                    UpdateShopData(type, false);
                }
            }
            else
            {
                // The cache is complete, so the list is built with no request.
                InitDataAndShowList(mItemList);
                if (mItemList.Count > 0)
                {
                    ShowShopItemSimpleInfo(0);
                }
            }
        }
    }

    /// <summary>
    /// Resets the grid and menu, then loads the given category; m_type is set before InitShopItem
    /// because the request filtering and ShowShopItemSimpleInfo read it.
    /// </summary>
    public void  InitValue(SHOP_TYPE type)
    {
        CommonFunc.DestroyAllChild(m_itemParent.transform);
        MenuGroup menu = m_itemParent.GetComponent<MenuGroup>();
        menu.DelAllItem();
        mShopItemSimpleInfo.Hide();
        m_type = type;
        InitShopItem(type);
    }

    /// <summary>
    /// The quantity is narrowed to short for the request, as in the normal purchase request.
    /// </summary>
    private void SendActivityPurchaseRequest(int num, int activityId)
    {
        PurchaseActivityProductReq req = new PurchaseActivityProductReq();

        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.activityId = activityId;
        req.purchaseNum = (short)num;
        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
        Waiting.ShowWaiting();
    }

    private void SendNormalPurchaseRequest(int num, int productId)
    {
        PurchaseProductReq req = new PurchaseProductReq();

        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();

        req.buyNum = (short)num;

        Debug.Log("buyNum" + req.buyNum);


        // The product type comes from the currently shown category, not from the item, so it
        // matches the tab the item was picked from.
        if (m_type == SHOP_TYPE.SHOP_TYPE_HORNOR)
        {
            req.productType = (int)Globe.PRODUCT_TYPE.PRODUCT_TYPE_HORNOR;
        }
        else if (m_type == SHOP_TYPE.SHOP_TYPE_MAGIC)
        {
            req.productType = (int)Globe.PRODUCT_TYPE.PRODUCT_TYPE_MAGIC;
        }
        else if (m_type == SHOP_TYPE.SHOP_TYPE_PACKAGE)
        {
            req.productType = (int)Globe.PRODUCT_TYPE.PRODUCT_TYPE_PACKAGE;
        }
        req.productId = productId;

        NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
        Waiting.ShowWaiting();
    }

    /// <summary>
    /// Buys num of the selected grid item, picking an activity or a product by m_type.
    /// </summary>
    public void SendPurchaseRequest(int num)
    {
        MenuGroup menu = m_itemParent.GetComponent<MenuGroup>();
        int selectItem = menu.GetSelectItem();
        // During the guide the diamond check is skipped and the request is sent directly.
        if (!GuideManager.getInstance().IsGuidingState())
        {
            bool needDiamond = false;
            if (m_type == SHOP_TYPE.SHOP_TYPE_PANIC_BUY)
            {
                if (m_productActivityList[selectItem].payType == (int)Globe.CURRENCY_TYPE.CURRENCY_DIAMOND)
                {
                    needDiamond = true;
                }
            }
            else
            {
                if (mItemList[selectItem].productPayType == (int)Globe.CURRENCY_TYPE.CURRENCY_DIAMOND)
                {
                    needDiamond = true;
                }
            }
            // The total is parsed from the info panel's label text, so int.Parse throws if that
            // text is not a plain integer; with too few diamonds the recharge dialog opens and
            // nothing is sent.
            if (needDiamond
                && !CommonFunc.CheckDiamondBalance(int.Parse(mShopItemSimpleInfo.mTotalPrice.text)))
            {
                CommonFunc.RechargeDialog(gameObject);
                return;
            }
        }
        if (m_type == SHOP_TYPE.SHOP_TYPE_PANIC_BUY)
        {
            SendActivityPurchaseRequest(num, m_productActivityList[selectItem].activityId);
        }
        else
        {
            SendNormalPurchaseRequest(num, mItemList[selectItem].productId);
        }
    }

    /// <summary>
    /// Opens the purchase dialog filled with the selected entry from the list that matches m_type.
    /// </summary>
    private void Purchase(GameObject item)
    {
        m_uiPurchase.gameObject.SetActive(true);
        MenuGroup menu = m_itemParent.GetComponent<MenuGroup>();
        if (m_type == SHOP_TYPE.SHOP_TYPE_PANIC_BUY)
        {
            m_uiPurchase.SetInfo(m_productActivityList[menu.GetSelectItem()]);
        }
        else
        {
            ProductInfo info = mItemList[menu.GetSelectItem()];
            m_uiPurchase.SetInfo(info);
        }
    }

    private void Charge(GameObject item)
    {
        Recharge();
    }

    void Recharge()
    {
        // Opens recharge with null; Charge ignores the clicked object and calls this.
        CommonFunc.Recharge(null);
    }

    void Awake()
    {
        // Awake runs before Start, so the flag is clear before the first InitValue.
        m_isInFirstUpdating = false;
    }

    /// <summary>
    /// 更新pop info界面
    /// </summary>
    /// <param name="idx"></param>
    void ShowShopItemSimpleInfo(int idx)
    {
        // idx must be valid for the list matching m_type; internal callers pass 0 only after
        // checking that list is non-empty.
        if (m_type == SHOP_TYPE.SHOP_TYPE_PANIC_BUY)
        {
            mShopItemSimpleInfo.SetInfo(m_productActivityList[idx]);
        }
        else
        {
            mShopItemSimpleInfo.SetInfo(mItemList[idx]);
        }
    }

    /// <summary>
    /// Grid item last clicked in panic-buy mode; the activity purchase handler refreshes it and
    /// looks it up from the selection if it is still null.
    /// </summary>
    private ActivityShopItem m_ActivityShopItem;
    private void OnClickItem(int index)
    {
        // Clicking the same item again while its shop detail is open only extends the detail's
        // hide time instead of rebuilding it.
        GuideManager.getInstance().AddStep();
        //刷新显示在下面sip内容，然后再确认是否显示详情对话框
        MenuGroup menu = m_itemParent.GetComponent<MenuGroup>();
        //查看道具详情.
        if(menu.GetSelectItem() == menu.GetOldSelectItem() 
            && m_uiItemDetail.m_isShopItem 
            && m_uiItemDetail.gameObject.activeSelf)
        {
            m_uiItemDetail.ReCalculateHideTime();
            return;
        }
        ShowShopItemSimpleInfo(index);

        m_uiItemDetail.gameObject.SetActive(true);
        // The detail panel is placed at a fixed local position each time it opens.
        m_uiItemDetail.transform.localPosition = new Vector3(154, -148, -200);

        if (m_type == SHOP_TYPE.SHOP_TYPE_PANIC_BUY)
        {
            // The activity entry is converted to a ProductInfo so the same detail SetInfo call
            // serves both modes.
            ProductInfo productInfo = CommonFunc.ProductActivityToProductInfo(m_productActivityList[menu.GetSelectItem()]);
            m_uiItemDetail.SetInfo(productInfo.productName, productInfo.productIconId, productInfo.productDetailDescrption, productInfo.productPayType,
				productInfo.productType, productInfo.discountProductPrice, true, false, string.Empty, false);

            m_ActivityShopItem = menu.m_MenuGroup[index].GetComponent<ActivityShopItem>();
        }
        else
        {

            m_uiItemDetail.SetInfo(mItemList[menu.GetSelectItem()].productName, mItemList[menu.GetSelectItem()].productIconId, mItemList[menu.GetSelectItem()].productDetailDescrption,
				mItemList[menu.GetSelectItem()].productPayType, mItemList[menu.GetSelectItem()].productType, mItemList[menu.GetSelectItem()].discountProductPrice, true, false, string.Empty, false);
        }
    }

    /// <summary>
    /// Replaces mItemList with the ShopData list for the category; for panic buy or none it logs
    /// and returns mItemList unchanged.
    /// </summary>
    List<ProductInfo> GetNativeShopListData(SHOP_TYPE type)
    {
        if (type == SHOP_TYPE.SHOP_TYPE_HORNOR)
        {
            mItemList = ShopData.GetInstance().GetHonourList();
        }
        else if (type == SHOP_TYPE.SHOP_TYPE_MAGIC)
        {
            mItemList = ShopData.GetInstance().GetMagicList();
        }
        else if (type == SHOP_TYPE.SHOP_TYPE_PACKAGE)
        {
            mItemList = ShopData.GetInstance().GetPackageList();
        }
        else
        {
            print("####ERROR GetShopList type is error type =" + type);
        }
        return mItemList;
    }

    /// <summary>
    /// Appends one ShopItem per product to the grid instead of replacing existing ones.
    /// </summary>
    void InitDataAndShowList(List<ProductInfo> itemList)
    {
        int existedCount = m_itemParent.transform.childCount;

        MenuGroup menu = m_itemParent.GetComponent<MenuGroup>();

		for (int i = 0; i < itemList.Count; i++) {
			GameObject obj = CommonFunc.CreateGameObjectByPath ("Prefab/ShopScene/ShopItem", m_itemParent.transform, new Vector3(0, 0, 0));
			ShopItem item = obj.GetComponent<ShopItem> ();
			item.SetInfo (itemList [i]);
			// Names and menu indices continue after the existing children, e.g. 10 existing items
			// and 5 new ones get indices 10 to 14, so selection indices line up with the growing
			// cached list.
			obj.name = "" + (i + existedCount);
			menu.AddMenuGroupItemByIdx (obj, i + existedCount);
		}

		// Asks the grid to lay out its children again on its next update.
		m_itemParent.repositionNow = true;
        int curCount = existedCount + itemList.Count;
        // The info panel is shown as soon as the grid holds any item, counting items from earlier
        // pages.
        if(curCount != 0)
        {
            //有数据的时候，显示psg层
            mShopItemSimpleInfo.Show();
        }
    }

    /// <summary>
    /// Builds the panic-buy grid with indices from 0, relying on InitValue having cleared the grid
    /// and menu.
    /// </summary>
    private void CreateActivityProductList(List<ProductActivity> productActivityList)
    {
        MenuGroup menu = m_itemParent.GetComponent<MenuGroup>();

        for (int i = 0; i < productActivityList.Count; i++)
        {
            GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/ShopScene/ActivityShopItem", m_itemParent.transform, new Vector3(0, 0, 0));
            ActivityShopItem item = obj.GetComponent<ActivityShopItem>();
            item.SetInfo(productActivityList[i]);
            obj.name = "" + i;
            menu.AddMenuGroupItemByIdx(obj, i);
        }
        // With at least one activity the info panel shows the first entry; with none it stays
        // hidden.
        if (productActivityList.Count > 0)
        {
            mShopItemSimpleInfo.Show();
            ShowShopItemSimpleInfo(0);
        }
        m_itemParent.repositionNow = true;

    }

    /// <summary>
    /// Applies an activity purchase result: 0 updates balances, warehouse data and the remaining
    /// count; 1 means sold out and sets the count to 0; any other code only shows the message.
    /// </summary>
    private void DealPurchaseActivityProductResp(System.Object message)
    {
        Waiting.HideWaiting();
        PurchaseActivityProductResp respMsg = (PurchaseActivityProductResp)message;
        MenuGroup menu = m_itemParent.GetComponent<MenuGroup>();
        // Falls back to the selected grid item when no item has been clicked in panic-buy mode.
        if (m_ActivityShopItem == null)
        {
            m_ActivityShopItem = menu.m_MenuGroup[menu.GetSelectItem()].GetComponent<ActivityShopItem>();
        }
        if (respMsg.errorCode == 0)
        {
            m_warehouseBalance.SetBalance(respMsg.balanceInfoList);


            WarehouseMagicData.GetInstance().SetPlayerPackageAndMagicList(respMsg.magicInfoList, respMsg.playerPackageInfoList);
            WarehouseMaterialData.GetInstance().SetPlayerMaterialList(respMsg.materialInfoList);

            //修改数据
            m_productActivityList[menu.GetSelectItem()].remainNum = respMsg.remainNum;

            // Redraws the item with the remaining count returned by the server.
            m_ActivityShopItem.SetInfo(m_productActivityList[menu.GetSelectItem()]);
            Toast.showToast("购买成功", ToastConfig.ToastShowLength.shortLen);

            //更新仓库
            m_uiWarehouse.UpdateWarehouse();
        }
        else if (respMsg.errorCode == 1)
        {
            //数据已经被抢光了。
            m_productActivityList[menu.GetSelectItem()].remainNum = 0;
            m_ActivityShopItem.SetInfo(m_productActivityList[menu.GetSelectItem()]);
            Toast.showToast(respMsg.errorMessage, ToastConfig.ToastShowLength.shortLen);
        }
        else
        {
            Toast.showToast(respMsg.errorMessage, ToastConfig.ToastShowLength.shortLen);
        }
    }

    private void DealGetActivityProductListResp(System.Object message)
    {
        Waiting.HideWaiting();
        GetActivityProductListResp respMsg = (GetActivityProductListResp)message;
        if (respMsg.errorCode == 0)
        {
            // Only logs the old entries before they are replaced.
            for (int i = 0; i < m_productActivityList.Count; i++)
            {
                Debug.Log("m_productActivityList.viplevel =" + m_productActivityList[i].playerMinVip);
            }
            // The list is replaced before the grid is built so selection indices point into the
            // new list.
            m_productActivityList = respMsg.productActivityList;
            CreateActivityProductList(respMsg.productActivityList);
        }
        else
        {
            Toast.showToast(respMsg.errorMessage, ToastConfig.ToastShowLength.shortLen);
        }
    }


    //服务端
    void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (errorType == JR_NetContants.MessageError.Success)//正常或者错误的逻辑
        {

            // Response codes: 221116 a product page, 221117 a normal purchase, 221167 the activity
            // list, 221168 an activity purchase; other codes are ignored.
            switch (msg.head.code)
            {
                case 221116:
                    {
                        // Only the first load showed a spinner, so later silent page responses
                        // leave it alone.
                        if(m_isInFirstUpdating)
                            Waiting.HideWaiting();
                        GetProductResp respMsg = (GetProductResp)msg.message;
                        if (respMsg.errorCode != (byte)Globe.ERROR_TYPE.ERROR_TYPE_OK)
                        {
                            Toast.showToast(respMsg.errorMessage, ToastConfig.ToastShowLength.longLen);
                            return;
                        }
                        // Stores the total page count and moves the current page on by one so the
                        // next UpdateShopData asks for the following page.
                        ShopData.GetInstance().SetMaxPage(m_type, respMsg.totalPage);
                        int currentPage = ShopData.GetInstance().GetCurrentPage(m_type);
                        ShopData.GetInstance().SetCurrentPage(m_type, currentPage+1);
                        //初始化数据，显示到界面上
                        for (int i = 0; i < respMsg.prductInfoList.Count; i++)
                        {
                            // Adds each product to the ShopData cache of the current category.
                            ShopData.GetInstance().AddInfoById(m_type, respMsg.prductInfoList[i]);
                        }
                        // The new page is appended after items already in the grid.
                        InitDataAndShowList(respMsg.prductInfoList);

                        if (m_isInFirstUpdating)
                        {
                            if (mItemList.Count > 0)
                            {
                                ShowShopItemSimpleInfo(0);
                            }
                            m_isInFirstUpdating = false;
                        }
                        // Requests are chained one page at a time until ShopData reports no update
                        // is needed.
                        if (ShopData.GetInstance().IsNeedUpdate(m_type))
                        {
                            UpdateShopData(m_type, false);
                        }
                        // Reloads mItemList from ShopData so indices of the newly appended grid
                        // items can be used on it.
                        GetNativeShopListData(m_type);
                    }
                    break;
                case 221117:
                    {
                        Waiting.HideWaiting();
                        PurchaseProductResp respMsg = (PurchaseProductResp)msg.message;
                        // A failed purchase also ends any running guide.
                        if (respMsg.errorCode != (byte)Globe.ERROR_TYPE.ERROR_TYPE_OK)
                        {
                            GuideManager.getInstance().EndGuid();
                            Toast.showToast(respMsg.errorMessage, ToastConfig.ToastShowLength.longLen);
                            return;
                        }
                        for (int i = 0; i < respMsg.balanceInfoList.Count; i++)
                        {
                            m_warehouseBalance.SetBalance(respMsg.balanceInfoList);
                        }

                        Toast.showToast(StringInfo.STR_PURCHASE_OK, ToastConfig.ToastShowLength.longLen);
                        WarehouseMagicData.GetInstance().SetPlayerPackageAndMagicList(respMsg.magicInfoList, respMsg.playerPackageInfoList);
                        WarehouseMaterialData.GetInstance().SetPlayerMaterialList(respMsg.materialInfoList);

                        //更新仓库数据
                        m_uiWarehouse.UpdateWarehouse();
                        WarehouseMagicData.GetInstance().SetPlayerPackageAndMagicList(respMsg.magicInfoList, respMsg.playerPackageInfoList);

                        // The purchase dialog closes only after a successful purchase.
                        m_uiPurchase.gameObject.SetActive(false);

                        //下一步引导
                        if (respMsg.guideId != 0)
                        {
                            GuideManager.getInstance().SetGuideId(respMsg.guideId);
                            GuideManager.GuideState curState = GuideManager.getInstance().StartGuiding();
                            if (curState == GuideManager.GuideState.BeginGuiding)
                            {
                                Camera cam = NGUITools.FindInParents<Camera>(gameObject);
                                GuideManager.getInstance().ShowGuild(cam, 0);
                            }
                        }
                        
                    }
                    break;
                case 221167:
                    {
                        DealGetActivityProductListResp(msg.message);
                        break;
                    }
                case 221168:
                    {
                        DealPurchaseActivityProductResp(msg.message);
                        break;
                    }
            }

        }
        else //网络层的错误处理
        {
            // Network-level failures report 121xxx codes matching the 221xxx responses above; only
            // the spinner is cleared.
            switch (msg.head.code)
            {
                case 121116:
                {
                    // As with a successful page response, the spinner is hidden only for the first
                    // load.
                    if (m_isInFirstUpdating)
                        Waiting.HideWaiting();
                    break;
                }
                case 121117:
                case 121167:
                case 121168:
                {
                    Waiting.HideWaiting();
                    break;
                }

            }
        }

    }

    //网络层错误回调函数
    private void onNetworkFail(JR_Message sendData)
    {
    }

}
