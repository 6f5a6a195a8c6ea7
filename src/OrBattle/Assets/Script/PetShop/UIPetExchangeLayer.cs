/*
 * Loads a paged list of exchangeable pet products from the server, builds a selectable grid from
 * it, and sends exchange requests for the chosen product. GetPlantProduct requests a page, and
 * onNetworkResponse handles both list pages and exchange replies through one callback. For list
 * pages it stores or appends the products, rebuilds the whole grid, and requests the next page
 * until the server's total page count is reached. Each rebuild selects the first item, which fills
 * the detail panel, model and star row. SelectPlantIdx, set by OnPlantClick, indexes
 * m_petProductInfoList for ExchangePlant, so the list order and the grid child order must match.
 */
using UnityEngine;
using TaltaNex.Network;
using System.Collections.Generic;

public class UIPetExchangeLayer : MonoBehaviour
{
    public PetShopUI petShopUI;
    public UILabel m_needExchangeCard;
    /// <summary>
    /// Holds the products from all pages loaded so far. Page 1 replaces the list and later pages
    /// append to it.
    /// </summary>
    private List<PetProductInfo> m_petProductInfoList;
    public UIGrid m_plantListGridParent;

    /// <summary>
    /// Stays -1 until OnPlantClick runs, and ExchangePlant uses it as an index into
    /// m_petProductInfoList.
    /// </summary>
    private int SelectPlantIdx = -1;

    /// <summary>
    /// Static, so every instance shares it. It records the page of the latest request, and the
    /// response handler reads it to choose between replacing and appending.
    /// </summary>
    static byte currentPage = 1;

    //获取列表
    public void GetPlantProduct(byte curPage)
    {
        GetPetProductReq req = new GetPetProductReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        // Set before sending so the response handler knows which page the reply belongs to.
        currentPage = curPage;
        req.pageNo = curPage;
        req.pageSize = (byte)Globe.SHOP_ITEMS_GET;
        //请求服务器进行推送
        NetWorkManager.getInstance().sendRequest(20, req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
        // Only the first page shows the waiting indicator. Later pages load silently, and the
        // first-page success or any failure hides it.
        if (curPage == 1)
        {
            Waiting.ShowWaiting();
        }
    }


    private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (errorType == JR_NetContants.MessageError.SUCCESS)
        {
            // The reply to a list request is identified by this head code and cast to the list
            // response type.
            if (msg.head.code == 221130)
            {
                GetPetProductResp resp = (GetPetProductResp)msg.message;
                if (resp.errorCode != 0)
                {
                    Waiting.HideWaiting();
                    Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);
                }
                else
                {
                    //返回值处理
                    if (currentPage == 1)//第一页
                    {
                        Waiting.HideWaiting();
                        m_petProductInfoList = resp.petProductInfoList;
                        CreatePetProductList(0);
                    }
                    else if (currentPage != 1)//不是第一页向后面添加
                    {
                        // After appending, the whole grid is rebuilt from the full list, so each
                        // later page redraws every item and reselects the first.
                        for (int i = 0; i < resp.petProductInfoList.Count; i++)
                        {
                            m_petProductInfoList.Add(resp.petProductInfoList[i]);
                        }
                        CreatePetProductList(0);
                    }

                    // With totalPage 3, the page 1 reply requests page 2, the page 2 reply
                    // requests page 3, and the page 3 reply stops.
                    if (currentPage < resp.totalPage)
                    {
                        ++currentPage;
                        GetPlantProduct(currentPage);
                    }

                }
            }

            //兑换返回值
            if (msg.head.code == 221131)
            {
                ExchangePetResp resp = (ExchangePetResp)msg.message;
                if (resp.errorCode != 0)
                {
                    Waiting.HideWaiting();
                    Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);
                }
                else
                {
                    Waiting.HideWaiting();
                    // Applies the balance returned by the server to the cached user data.
                    UserData.GetInstance().ChangeUserBalance(resp.balanceInfo);
                    Toast.showToast("宠物兑换成功", ToastConfig.ToastShowLength.longLen);
                }
            }
        }
        else
        {
            Waiting.HideWaiting();
        }
    }

    //获取相应页码的种子列表
    private List<cap_plant> GetPetProductListByIndex()
    {
        List<cap_plant> userPlants = new List<cap_plant>();
        // Looks up each product's game data by plantId in list order, so grid item i always
        // matches m_petProductInfoList[i].
        for (int i = 0; i < m_petProductInfoList.Count; i++)
        {
            userPlants.Add(PersistenceGameData.GetInstance().GetPlantById(m_petProductInfoList[i].plantId));
        }
        return userPlants;
    }

    //创建种子列表
    private void RealCreatePetProductList(int index)
    {
        // 清除之前存储的作物
        MenuGroup menuGroup = m_plantListGridParent.GetComponent<MenuGroup>();
        // Clears the menu registrations before the children are destroyed. They are registered
        // again below with matching indices.
        menuGroup.DelAllItem();

        // 清除就列表
        CommonFunc.DestroyAllChild(m_plantListGridParent.transform);

        // 添加新列表
        List<cap_plant> userPlants = GetPetProductListByIndex();
        for (int i = 0; i < userPlants.Count; ++i)
        {
            GameObject userPlantNode = CommonFunc.CreateGameObjectByPath("Prefab/PetShop/PlantExchangeScene/UIPlantExchangeItem", m_plantListGridParent.transform, new Vector3(0, 0, 0));
            MenuGroup menu = m_plantListGridParent.gameObject.GetComponent<MenuGroup>();
            menu.AddMenuGroupItemByIdx(userPlantNode, i);

            UIPetShopItem userPlantManager = userPlantNode.GetComponent<UIPetShopItem>();
            userPlantManager.SetInfo(userPlants[i].plant_icon, userPlants[i]);
        }

        // Lays out the new children, then scrolls the draggable panel back to its start.
        m_plantListGridParent.Reposition();
        UIDraggablePanel draggablePanel = m_plantListGridParent.GetComponent<UIDraggablePanel>();
        draggablePanel.ResetPosition();
        //默认选中第一个
        if (userPlants.Count > 0)
        {
            // The detail panel is shown only when at least one item exists, and hidden when the
            // list is empty.
            if (!petShopUI.m_uiPetExchangeDetailInfo.gameObject.activeSelf)
            {
                petShopUI.m_uiPetExchangeDetailInfo.gameObject.SetActive(true);
            }
            this.OnPlantClick(0);
        }
        else
        {
            if (petShopUI.m_uiPetExchangeDetailInfo.gameObject.activeSelf)
            {
                petShopUI.m_uiPetExchangeDetailInfo.gameObject.SetActive(false);
            }
        }
    }

    private void CreatePetProductList(int index)
    {
        RealCreatePetProductList(index);
    }

    void Update()
    {

    }

    //选择植物项
    private void OnPlantClick(int idx)
    {
        this.SelectPlantIdx = idx;

        UIGrid gridPlant = m_plantListGridParent.gameObject.GetComponent<UIGrid>();
        // This price text is what ExchangePlant later compares against the player's card count.
        m_needExchangeCard.text = m_petProductInfoList[idx].price.ToString();

        UIPetShopItem petShopItem = gridPlant.transform.GetChild(idx).gameObject.GetComponent<UIPetShopItem>();
        cap_plant plant = petShopItem.GetUserPlant();
        petShopUI.m_uiPetExchangeDetailInfo.SetInfo(plant.family, plant.attact_type, plant.plant_name, plant.plant_id, petShopItem.m_icon, plant.attack_attibute, m_petProductInfoList[idx]);

        // An icon value of 0 loads the default model instead of the plant's own model.
        if (petShopItem.m_icon == 0)
        {
            petShopUI.m_model.initPlantModel(ManagePlantModel.DEFAULT_MODEL, petShopUI.m_uiPetExchangeDetailInfo.transform);
        }
        else
        {
            petShopUI.m_model.initPlantModel(plant.plant_id, petShopUI.m_uiPetExchangeDetailInfo.transform);
        }

        //清除宠物星级
        if (petShopUI.m_petExchangeStarList.transform.childCount != 0)
        {
            // Destroy takes effect at the end of the frame, so childCount does not shrink during
            // the loop and every old star is removed.
            for (int i = 0; i < petShopUI.m_petExchangeStarList.transform.childCount; i++)
            {
                Destroy(petShopUI.m_petExchangeStarList.transform.GetChild(i).gameObject);
            }
        }

        // Centres the star row. For max_plant_process 4, x = -(3)/2f*25 = -37.5.
        PlantStarManager.GetInstance().ShowPlantStar(plant, petShopUI.m_petExchangeStarList.transform, new Vector3(-(plant.max_plant_process-1)/2f*25,0,0));
        
    }

    private void ExchangePlant() 
    {
        // Both label texts are parsed as integers, and int.Parse throws if either one is not
        // numeric.
        if (int.Parse(petShopUI.m_playerExchangeCard.text.ToString()) < int.Parse(m_needExchangeCard.text.ToString()))
        {
            Toast.showToast("您的宠物卡余额不足，请参加竞技场争霸赛以获得更多宠物卡", ToastConfig.ToastShowLength.longLen);
            return;
        }

        ExchangePetReq req = new ExchangePetReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.plantId = m_petProductInfoList[SelectPlantIdx].plantId;
        // Each exchange request asks for exactly one unit.
        req.plantNum = 1;
        // Uses the same callback as the list request, and the reply is handled by the exchange
        // branch.
        NetWorkManager.getInstance().sendRequest(20, req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
        Waiting.ShowWaiting();
    }
}
