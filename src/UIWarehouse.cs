/*
 * Runs a three-tab warehouse screen. The first tab lists gift packages followed by magic items,
 * the second lists materials, and the third is a paged list of temporary goods. Each rebuild
 * destroys the grid cells, reads the lists from the singleton data stores and creates one prefab
 * cell per entry. It then pads with idle cells up to the unlocked grid count (or up to
 * TEMP_ITEM_MIN on the temp tab) and adds locked cells up to the configured maximum. Use, compose,
 * batch open, sell, take and unlock each send a request, and onNetworkResponse handles every
 * reply: it updates balances, shows dialogs whose buttons call OnUpdateList to rebuild, and
 * restores the selection from remembered ids. mSelectIdx is shared by all handlers; on the magic
 * tab it counts packages first, so magic entry k sits at package count + k. When the magic or
 * material store is dirty, Update polls each frame and rebuilds once the store is clean.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using TaltaNex.Network;
using btmsg;

public class UIWarehouse : MonoBehaviour
{
    /// <summary>
    /// Button whose new-request marker refreshWarehouseBtnStatus toggles, but only while the temp
    /// tab is not open.
    /// </summary>
    public RequestButton UI_WarehouseBtn;
    /// <summary>
    /// True while the temp tab is showing, which makes refreshWarehouseBtnStatus do nothing; the
    /// magic and material branches of WaitingNetUpdate set it back to false.
    /// </summary>
    private bool ifOpenTemplete = false;
    public static int WAREHOUSE_ITEM_MAX = 40;
    /// <summary>
    /// Minimum number of cells on the temp tab; a shorter list is padded with idle cells, so 5
    /// goods give 5 filled cells plus idle cells 5 to 11.
    /// </summary>
    public static int TEMP_ITEM_MIN = 12;

    /// <summary>
    /// Snapshot rebuilt by SetCurrentWarehouseItemByWarehouseItemType; it keeps its old value when
    /// the selection is a package, an idle cell or a lock cell.
    /// </summary>
    private WarehouseItemInfo m_currentItem = null;
    public MenuGroup m_tabGroup;
    public MenuGroup m_listGroup;
    public UIItemDetail m_uiItemDetail;
    public UISell m_uiSell = null;
    /// <summary>
    /// Looked up from the parents when needed, in OnUpdateList and in the gift-package guide
    /// branch.
    /// </summary>
    private UnityEngine.Camera m_camera = null;
    /// <summary>
    /// Set after a successful quick trade, so the Update rebuild that follows plays the sale sound
    /// and toast once and then clears it.
    /// </summary>
    private bool m_isInSelling = false;

    public WarehouseBalance m_warehouseBalance;
    public UIWarehouseItemSimpleInfo m_warehouseItemSimpleInfo;
    /// <summary>
    /// Grid count and repository type chosen in OnClickLock; the dialog callback PurchaseGridOk
    /// sends them, and the unlock reply uses the count to turn cells idle.
    /// </summary>
    private int m_pursechaseGridsNum;
    private int m_pursechaseType;
    /// <summary>
    /// Input-blocking layer created by Use and Compose and destroyed when their effect animation
    /// ends.
    /// </summary>
    private GameObject m_UITransparentMaskLayerGo;
    /// <summary>
    /// Z offset given to the filled and idle cells; lock cells are created at z 0.
    /// </summary>
    private int WarehouseItemDepth = -10;
    /// <summary>
    /// Package entries occupy grid cells 0 to Count-1 on the magic tab, ahead of the magic entries.
    /// </summary>
    private List<PlayerPackageInfo> mPlayerPackageInfoList = new List<PlayerPackageInfo>();
    private List<user_magic> m_MagicList = new List<user_magic>();
    private List<TempGoodsInfo> m_TempList = new List<TempGoodsInfo>();
    private List<user_material> m_MaterialList = new List<user_material>();
    /// <summary>
    /// Ids remembered before a rebuild so the Init methods can select the same entry again; -1
    /// means none, and each is reset to -1 after one use.
    /// </summary>
    private int m_magicId = -1;
    private int m_packageId = -1;
    private int m_materialId = -1;
    /// <summary>
    /// Set by SendSellReq when a sale should empty the last magic entry; the quick-trade reply then
    /// remembers the previous entry's id, because the sold one will be gone.
    /// </summary>
    private bool ifLastMagicNull = false;

    /// <summary>
    /// Tells Update which data store to poll; UPDATECONTENTTYPE_NONE means nothing is pending.
    /// </summary>
    enum UpdateContentType
    {
        MAGIC = 0,
        MATERIAL = 1,
        TEMP = 2,
        UPDATECONTENTTYPE_NONE,
    }
    private UpdateContentType updateContentType = UpdateContentType.UPDATECONTENTTYPE_NONE;  
    /// <summary>
    /// Buttons disabled while the use or compose effect plays; the animation-end callbacks enable
    /// them again.
    /// </summary>
    private UIButton m_useBtn;
    private UIButton m_composeBtn;

    /// <summary>
    /// Lock cells of the current tab, filled by CreateLock and emptied by DestroyAllTabItem.
    /// </summary>
    private List<GameObject> mLockList = new List<GameObject>();
    /// <summary>
    /// Index of the selected cell, or -1 for none; on the magic tab, indices below the package
    /// count are packages and higher ones are magic entries.
    /// </summary>
    private int mSelectIdx = -1;
    /// <summary>
    /// Tab indices 0, 1 and 2; the Enable*Btn helpers compare against the same literals.
    /// </summary>
    private static int TAB_MAGIC = 0;
    private static int TAB_MATERIAL = TAB_MAGIC + 1;
    private static int TAB_TEMP = TAB_MATERIAL + 1;
    /// <summary>
    /// Number of packages sent in the last batch open, kept for the result dialog title.
    /// </summary>
    private int m_batchUseNum = 0;
    /// <summary>
    /// Diamond total of the last unlock quote; OnClickLock sets it and PurchaseGridOk checks the
    /// balance against it.
    /// </summary>
    private int diamonds = 0;
	public WarehouseItemInfo GetCurrentWarehouseItem()
	{
		return m_currentItem;
	}
	public void SetCurrentWarehouseItem(WarehouseItemInfo item)
	{
		m_currentItem = item;
	}
    /// <summary>
    /// Writes the unlocked count into the store of the selected tab; the temp tab has no store
    /// here, so the call does nothing there.
    /// </summary>
    private void SetCurrentUnLockGridsNum(int num)
    {
        if (m_tabGroup.GetSelectItem() == TAB_MAGIC)
        {
            WarehouseMagicData.GetInstance().SetUnlockGridsNum(num);
        }
        else if (m_tabGroup.GetSelectItem() == TAB_MATERIAL)
        {
            WarehouseMaterialData.GetInstance().SetUnlockGridsNum(num);
        }
    }
    /// <summary>
    /// Returns 0 on the temp tab, which is why OnClickItem tests for lock cells only on the magic
    /// and material tabs.
    /// </summary>
    private int GetCurrentUnlockGridsNum()
    {
        if (m_tabGroup.GetSelectItem() == TAB_MAGIC)
        {
            return WarehouseMagicData.GetInstance().GetUnlockGridsNum();
        }
        else if (m_tabGroup.GetSelectItem() == TAB_MATERIAL)
        {
            return WarehouseMaterialData.GetInstance().GetUnlockGridsNum();
        }
        return 0;
    }
	/// <summary>
	/// Builds a WarehouseItemInfo for the selected entry and stores it as the current item. On the
	/// magic tab only magic entries qualify, and the index is shifted by the package count: with 2
	/// packages and 3 magic entries, mSelectIdx 3 reads m_MagicList[1]. Materials are indexed
	/// directly. An index outside the list leaves the previous item unchanged.
	/// </summary>
	public void SetCurrentWarehouseItemByWarehouseItemType()
	{
        int packageLen = mPlayerPackageInfoList.Count;
        if (m_tabGroup.GetSelectItem() == TAB_MAGIC)
        {
            if (mSelectIdx > mPlayerPackageInfoList.Count - 1)
            {
                // The index must fall inside the magic region (package count to package count +
                // magic count - 1), and the entry needs a detail record, because its name, icon
                // and description come from magicDetail.
                if ((mSelectIdx != -1) && (mSelectIdx <= mPlayerPackageInfoList.Count + m_MagicList.Count - 1)
                    && m_MagicList[mSelectIdx - packageLen].magicDetail != null)
                {
                    WarehouseItemInfo item = new WarehouseItemInfo();
                    item.iconId = m_MagicList[mSelectIdx - packageLen].magicDetail.magic_icon;
                    item.name = m_MagicList[mSelectIdx - packageLen].magicDetail.magic_name;
                    item.num = m_MagicList[mSelectIdx - packageLen].magicInfo.magicNum;
                    item.coin = m_MagicList[mSelectIdx - packageLen].magicInfo.magicInfo.magicSellPrice;
                    item.itemType = WarehouseItemType.Magic;
                    item.des = m_MagicList[mSelectIdx - packageLen].magicDetail.magic_desc;
					SetCurrentWarehouseItem(item);
                }
            }
        }
        else if (m_tabGroup.GetSelectItem() == TAB_MATERIAL)
        {
            // Idle and lock cells lie past the material list, so selecting them builds no item.
            if ((mSelectIdx != -1) && (mSelectIdx < m_MaterialList.Count))
            {
                WarehouseItemInfo item = new WarehouseItemInfo();
                item.iconId = m_MaterialList[mSelectIdx].materialInfo.materiallnfo.materialIconId;
                item.name = m_MaterialList[mSelectIdx].materialDetail.material_name;
                item.num = m_MaterialList[mSelectIdx].materialInfo.materialNum;
                item.coin = m_MaterialList[mSelectIdx].materialInfo.materiallnfo.materialSellPrice;
                item.itemType = WarehouseItemType.Material;
                item.des = m_MaterialList[mSelectIdx].materialDetail.material_desc;
				SetCurrentWarehouseItem(item);
            }
        }
	}
    /// <summary>
    /// Counts the filled cells of the current tab; on the magic tab, packages and magic entries
    /// share one grid, so both are counted.
    /// </summary>
    private int GetNotIdleNum()
    {
        int notIdleNum = 0;
        if (m_tabGroup.GetSelectItem() == TAB_MAGIC)
        {
            notIdleNum = m_MagicList.Count + mPlayerPackageInfoList.Count;
        }
        else if (m_tabGroup.GetSelectItem() == TAB_MATERIAL)
        {
            notIdleNum = m_MaterialList.Count;
        }
        else
        {
            notIdleNum = m_TempList.Count;
        }

        return notIdleNum;
    }
    /// <summary>
    /// Creates one idle cell and registers it with the menu group at idx, so the group's index
    /// matches the grid position.
    /// </summary>
    private void CreateIdleItem(Transform itemParent, int idx)
    {
        GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/WarehouseLayer/WarehouseItem", itemParent, new Vector3(0, 0, WarehouseItemDepth));
        m_listGroup.AddMenuGroupItemByIdx(item, idx);
        item.name = "Idle" + idx;
        WarehouseItem wItem = item.GetComponent<WarehouseItem>();
        wItem.Idle();

    }
	/// <summary>
	/// Fills the gap between the filled cells and the unlocked count; with 5 entries and 8 unlocked
	/// grids it creates idle cells 5, 6 and 7, and nothing if the entries already reach the
	/// unlocked count.
	/// </summary>
	private void CreateIdle(Transform itemParent)
	{
		int notIdleNum = GetNotIdleNum();
        for (int i = notIdleNum; i < GetCurrentUnlockGridsNum(); i++)
        {
            CreateIdleItem(itemParent, i);
        }
	}

    /// <summary>
    /// Pads the temp grid up to TEMP_ITEM_MIN starting at tempItemNum; with 9 goods it creates idle
    /// cells 9, 10 and 11.
    /// </summary>
    private void CreateTempIdle(Transform itemParent,int tempItemNum)
    {
        if (tempItemNum >= TEMP_ITEM_MIN)
        {
            return;
        }

        for (int i = tempItemNum; i < TEMP_ITEM_MIN; i++)
        {
            CreateIdleItem(itemParent, i);
        }
    }
    /// <summary>
    /// Adds lock cells from the unlocked count up to WarehouseConfig.WAREHOUSE_MAX_ITEMS and
    /// records them in lockList; the unlock reply later turns some of them idle by index.
    /// </summary>
    private void CreateLock(List<GameObject> lockList,Transform itemParent)
    {
        for (int i = GetCurrentUnlockGridsNum(); i < WarehouseConfig.WAREHOUSE_MAX_ITEMS; i++)
        {
            GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/WarehouseLayer/WarehouseItem", itemParent, new Vector3(0.0f, 0.0f, 0.0f));
            item.name = "Lock" + i;
            m_listGroup.AddMenuGroupItemByIdx(item, i);
            lockList.Add(item);
            WarehouseItem wItem = item.GetComponent<WarehouseItem>();
            wItem.Lock();
        }
        
    }

    /// <summary>
    /// Handles one page of temp goods. The first-fetch flag is taken before the page counter is
    /// raised. The page's goods are appended to the store and m_TempList is re-read, but only this
    /// page's goods are drawn. If the store still wants more, the next page is requested with the
    /// new counter, so one fetch starting at page 0 chains page 1, page 2 and so on until
    /// IsNeedToUpdage turns false.
    /// </summary>
    private void ReflashTempItemList(object message)
    {

        bool isFirstGetTempData = false;
        if(WarehouseTempleteData.GetInstance().GetCurrentPageSize() == 0){
            isFirstGetTempData = true;
        }

        GetTempRepositoryResp rsp = (GetTempRepositoryResp)message;

        int pageSize = WarehouseTempleteData.GetInstance().GetCurrentPageSize();
        // The assignment inside the argument raises the local counter and stores it in one step.
        WarehouseTempleteData.GetInstance().SetCurrentPageSize(pageSize=pageSize+1);
        WarehouseTempleteData.GetInstance().SetTotalPage(rsp.totalPage);

        foreach (TempGoodsInfo tmpInfo in rsp.goodsList)
        {
            WarehouseTempleteData.GetInstance().AddTemp(tmpInfo);
        }
        
        m_TempList = WarehouseTempleteData.GetInstance().GetTempList();
        ShowTempList(rsp.goodsList,isFirstGetTempData);

        //如果缓存不足12个，先向后去仓库物品
        if (WarehouseTempleteData.GetInstance().IsNeedToUpdage())
        {
            int pageNumber = WarehouseTempleteData.GetInstance().GetCurrentPageSize();
            GetTempItem(pageNumber);
        }
    }

    /// <summary>
    /// Draws the goods and then refreshes the buttons for the current selection.
    /// </summary>
    private void ShowTempList(List<TempGoodsInfo> tempList,bool isFirstGetTempData)
    {
        ReflashTempList(tempList);
        DealWarehouseBtnState();
    }

    /// <summary>
    /// Places packages at cells 0 to P-1 and magic entries at P to P+M-1, naming each cell after
    /// its index. Magic of type 7 passes true as SetInfo's last argument, and that same type 7 gets
    /// Compose instead of Use in DealWarehouseBtnState.
    /// </summary>
    private void ShowPackageAndMagicList()
	{
        int i = 0;
        for (i= 0; i < mPlayerPackageInfoList.Count; i++)
		{
			GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/WarehouseLayer/WarehouseItem", m_listGroup.transform, new Vector3(0.0f, 0.0f, WarehouseItemDepth));
			WarehouseItem wItem = item.GetComponent<WarehouseItem>();
			wItem.SetInfo( mPlayerPackageInfoList[i].packageInfo.packageIconId, mPlayerPackageInfoList[i].packageNum, mPlayerPackageInfoList[i].packageInfo.packageName, false);
            item.name = ""+i;
			m_listGroup.AddMenuGroupItemByIdx (item, i);
		}

        for (int j = i; j < i + m_MagicList.Count; j++)
        {
            GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/WarehouseLayer/WarehouseItem", m_listGroup.transform, new Vector3(0.0f, 0.0f, WarehouseItemDepth));
            item.name = "" + j;
            WarehouseItem wItem = item.GetComponent<WarehouseItem>();
            wItem.SetInfo(m_MagicList[j - i].magicInfo.magicInfo.magicIconId, m_MagicList[j - i].magicInfo.magicNum, m_MagicList[j - i].magicDetail.magic_name,(m_MagicList[j - i].magicInfo.magicInfo.magicType==7)?true:false);
            m_listGroup.AddMenuGroupItemByIdx(item, j);
		}
	}

	/// <summary>
	/// Enables buttons for the cell the menu group has selected, then refreshes the current item.
	/// On the magic tab everything is first switched off, and then a package enables Use and batch
	/// use, while a magic entry with details enables Sell plus either Compose (type 7) or Use. Idle
	/// and lock cells past the lists leave everything disabled.
	/// </summary>
	private void DealWarehouseBtnState()
	{
        int curId = m_listGroup.GetSelectItem();
        if (m_tabGroup.GetSelectItem() == TAB_MAGIC)
        {
            EnableSellBtn(false);
            m_warehouseItemSimpleInfo.EnableBatchUseBtn(false);
            EnableUseBtn(false);
            EnableComposeBtn(false);
            int packageLen = mPlayerPackageInfoList.Count;
            // Packages come first in the grid, so any index below the package count is a package;
            // with 2 packages, cells 0 and 1 qualify.
            if (curId <= mPlayerPackageInfoList.Count - 1)
            {
                EnableSellBtn(false);
                EnableUseBtn(true);
                m_warehouseItemSimpleInfo.EnableBatchUseBtn(true);
            }
            else if ((curId <= mPlayerPackageInfoList.Count + m_MagicList.Count - 1) && 
                (m_MagicList[curId - packageLen].magicDetail != null))
            {
                EnableSellBtn(true);
                if (m_MagicList[curId - packageLen].magicInfo.magicInfo.magicType == 7)
                {
                    EnableComposeBtn(true);
                }
                else
                {
                    EnableUseBtn(true);
                }
            }
        }
        else
            if (m_tabGroup.GetSelectItem() == TAB_MATERIAL)
            {
                EnableSellBtn(false);
                // Only real materials can be sold; idle and lock cells come after index Count-1.
                if (curId < m_MaterialList.Count)
                {
                    EnableSellBtn(true);
                }
            }
            else if (m_tabGroup.GetSelectItem() == TAB_TEMP)
            {
                EnableTake(false);
                if (curId < m_TempList.Count)
                {
                    EnableTake(true);
                }
            }
        SetCurrentWarehouseItemByWarehouseItemType();
	}

	/// <summary>
	/// Refreshes the buttons first, then handles the click. A click on a lock cell goes to the
	/// purchase prompt. A repeat click on the open detail panel only extends its hide time. Any
	/// other click stores the index and fills the detail panel from the matching entry, with
	/// arguments that differ for packages, magic, materials and temp goods. The panel is then moved
	/// to a fixed local position.
	/// </summary>
	private void OnClickItem(int idx)
	{
        DealWarehouseBtnState();
        GuideManager.getInstance().AddStep();
        if (m_tabGroup.GetSelectItem() == TAB_MAGIC || m_tabGroup.GetSelectItem() == TAB_MATERIAL)
        {
            // Cells at or past the unlocked count are locks; with 8 unlocked, a click on 10 calls
            // OnClickLock(10), which quotes 3 grids.
            if (idx >= GetCurrentUnlockGridsNum())
            {
                OnClickLock(idx);
                return;
            }
        }

        // m_isShopItem is tested so that a panel opened as a shop item is filled again instead of
        // only being kept open.
        if (idx == mSelectIdx && !m_uiItemDetail.m_isShopItem && m_uiItemDetail.gameObject.activeSelf)
        {
            m_uiItemDetail.ReCalculateHideTime();
            return;
        }
        // The index is stored even for an idle cell; no detail panel opens for such a cell,
        // because no branch below matches it.
        mSelectIdx = idx;
        int packageLen = mPlayerPackageInfoList.Count;
        if (m_tabGroup.GetSelectItem() == TAB_MAGIC)
		{
            if (idx <= mPlayerPackageInfoList.Count - 1)
            {
                m_uiItemDetail.gameObject.SetActive(true);               
                // Packages pass a price of 0 and true as the last argument, which sets them apart
                // from the magic detail below.
                m_uiItemDetail.SetInfo(mPlayerPackageInfoList[mSelectIdx].packageInfo.packageName, mPlayerPackageInfoList[mSelectIdx].packageInfo.packageIconId,
                    mPlayerPackageInfoList[mSelectIdx].packageInfo.packageDesc, 0, 1, 0, false, false, "", true);
            }
            else if ((idx <= mPlayerPackageInfoList.Count + m_MagicList.Count - 1) && 
                (m_MagicList[idx - packageLen].magicDetail != null))
            {
                m_uiItemDetail.gameObject.SetActive(true);
                m_uiItemDetail.SetInfo(m_MagicList[idx - packageLen].magicDetail.magic_name, m_MagicList[idx - packageLen].magicDetail.magic_icon,
                    m_MagicList[idx - packageLen].magicDetail.magic_desc, (int)CommonDefine.HotSaleLevel.MIDDLE, 3,
                    m_MagicList[idx - packageLen].magicInfo.magicInfo.magicSellPrice, false, false, "", false);
            }
        }
        else
            if (m_tabGroup.GetSelectItem() == TAB_MATERIAL)
            {
                if ((idx < m_MaterialList.Count))
                {
                    m_uiItemDetail.gameObject.SetActive(true);
                    m_uiItemDetail.SetInfo(
                        m_MaterialList[mSelectIdx].materialDetail.material_name,
                        m_MaterialList[mSelectIdx].materialDetail.material_icon,
                        m_MaterialList[mSelectIdx].materialDetail.material_desc,
                        (int)CommonDefine.HotSaleLevel.MIDDLE,
                        2,
                        m_MaterialList[mSelectIdx].materialInfo.materiallnfo.materialSellPrice,
                        false,
                        false,
                        "", false);
                }
            }
            else if (m_tabGroup.GetSelectItem() == TAB_TEMP)
            {
                if (idx < m_TempList.Count)
                {
                    m_uiItemDetail.gameObject.SetActive(true);
                    // Temp goods pass their expiry date and true as the eighth argument, unlike
                    // the other tabs.
                    m_uiItemDetail.SetInfo(m_TempList[mSelectIdx].tempGoodsName, m_TempList[mSelectIdx].tempGoodsIconId, m_TempList[mSelectIdx].tempGoodsDesc,
                        (int)CommonDefine.HotSaleLevel.MIDDLE, -1, 0, false, true, m_TempList[mSelectIdx].tempExpireDate, false);
                }
            }
		SetCurrentWarehouseItemByWarehouseItemType();
         m_uiItemDetail.transform.localPosition = new Vector3(-194.0f, -148.0f, -200.0f);
	}

    /// <summary>
    /// Creates one cell per material at the same index as its position in m_MaterialList, which
    /// FindMaterialId and the selection rely on.
    /// </summary>
    private void ShowMaterialList()
    {
		for (int i = 0; i < m_MaterialList.Count; i++)
		{
			GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/WarehouseLayer/WarehouseItem", m_listGroup.transform, new Vector3(0.0f, 0.0f, WarehouseItemDepth));
			WarehouseItem wItem = item.GetComponent<WarehouseItem>();

			wItem.SetInfo (m_MaterialList [i].materialInfo.materiallnfo.materialIconId, m_MaterialList [i].materialInfo.materialNum, m_MaterialList [i].materialDetail.material_name,false);
			m_listGroup.AddMenuGroupItemByIdx(item, i);
		}
	}

    /// <summary>
    /// Redraws the temp grid from the point where this page begins in the store. startIdx is the
    /// store count minus the page size; for example, 7 stored goods plus a new page of 5 gives
    /// startIdx 7. Cells from the end down to index 7 (the old idle padding) are destroyed, goods
    /// are drawn at 7 to 11, and padding follows. When goodsList is the whole list, startIdx is 0
    /// and everything is rebuilt.
    /// </summary>
    private void ReflashTempList(List<TempGoodsInfo> goodsList)
    {
        int childCount = m_listGroup.transform.childCount;
        int startIdx = m_TempList.Count - goodsList.Count;
        for (int i = childCount - 1; i >= startIdx; i--)
        {
            // DestroyImmediate is used so that childCount and GetChild reflect the removal before
            // new cells are added; RemoveAt keeps the menu group list aligned with the children.
            GameObject.DestroyImmediate(m_listGroup.transform.GetChild(i).gameObject);
            m_listGroup.m_MenuGroup.RemoveAt(i);
        }
        for (int i = startIdx; i < startIdx + goodsList.Count; i++)
        {
            GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/WarehouseLayer/WarehouseItem", m_listGroup.transform, new Vector3(0.0f, 0.0f, WarehouseItemDepth));
            WarehouseItem wItem = item.GetComponent<WarehouseItem>();

            wItem.SetInfo(goodsList[i - startIdx].tempGoodsIconId, goodsList[i - startIdx].tempGoodsNum, goodsList[i - startIdx].tempGoodsName, false);
            m_listGroup.AddMenuGroupItemByIdx(item, i);
        }
        CreateTempIdle(m_listGroup.transform, startIdx + goodsList.Count);

        // Reposition lays the grid out again after cells were destroyed and added.
        UIGrid uiGrid = m_listGroup.GetComponent<UIGrid>();
        uiGrid.Reposition();
    }

	/// <summary>
	/// Linear search over the package list; the index it returns is also the cell index, because
	/// packages start at cell 0.
	/// </summary>
	private int FindPackageId(int packageId)
	{
        for (int i = 0; i < mPlayerPackageInfoList.Count; i++)
		{
            if (mPlayerPackageInfoList[i].packageInfo.packageId == packageId)
			{
				return i;
			}
		}
		return -1;
	}

	private int FindMaterialId(int materialId)
	{
		for (int i = 0; i < m_MaterialList.Count; i++)
		{
			if (m_MaterialList[i].materialInfo.materiallnfo.materialId == materialId)
			{
				return i;
			}
		}
		return -1;
	}

    /// <summary>
    /// Returns an index into m_MagicList only; callers add the package count to get the cell index.
    /// </summary>
    private int FindMagicIdx(int magicId)
    {
        for (int i = 0; i < m_MagicList.Count; i++)
        {
            if (m_MagicList[i].magicInfo.magicInfo.magicId == magicId)
            {
                return i;
            }
        }
        return -1;
    }

    /// <summary>
    /// Reads m_materialId rather than its parameter; the only caller passes that same field. If the
    /// material is gone, for example sold out, it falls back to the cell before the old selection,
    /// so a selection of 4 becomes 3, and it uses 0 if that lies outside the list.
    /// </summary>
    private int ChangePositionByOldMaterialId(int packageId)
    {
        int newSelectId = 0;
        if (m_materialId != -1)
        {
            newSelectId = FindMaterialId(m_materialId);
            if (newSelectId == -1)
            {
                //没有在返回前的仓库父里，向前一个位置（可能就发生在删除了道具选项）
                newSelectId = mSelectIdx - 1;
                if (newSelectId < 0 || newSelectId >= m_MaterialList.Count)
                {
                    newSelectId = 0;
                }
            }

        }

        return newSelectId;
    }

    /// <summary>
    /// Finds the remembered package again after a rebuild. If the package was used up, it falls
    /// back to the previous cell, and to 0 when that is negative or past the package list.
    /// </summary>
    private int ChangePositionByOldPackageId(int packageId)
    {
        int newSelectId = 0;
        if (packageId != -1)
        {
            newSelectId = FindPackageId(packageId);
            if (newSelectId == -1)
            {
                //没有在返回前的仓库父里，向前一个位置（可能就发生在删除了道具选项）
                newSelectId = mSelectIdx - 1;
                if (newSelectId < 0 || newSelectId >=  mPlayerPackageInfoList.Count)
                {
                    newSelectId = 0;
                }
            }
        }

        return newSelectId;
    }

    /// <summary>
    /// A magic id that is found maps to its cell by adding the package count. An id that is gone
    /// falls back to the previous cell, which must lie between the package count and the child
    /// count; otherwise the first magic cell is used. With 2 packages and an old selection of 5,
    /// the result is 4. childCount also includes idle and lock cells.
    /// </summary>
    private int ChangePositionByOldMagicId(int magicId)
    {
        int newSelectId = 0;
        if (magicId != -1)
        {
            newSelectId = FindMagicIdx(magicId);
            if (newSelectId == -1)
            {
                //没有在返回前的仓库父里，向前一个位置（可能就发生在删除了道具选项）
                newSelectId = mSelectIdx - 1;
                if (newSelectId < mPlayerPackageInfoList.Count || 
                    newSelectId >= m_listGroup.transform.childCount)
                {
                    newSelectId = mPlayerPackageInfoList.Count;
                    if (newSelectId < 0)
                    {
                        newSelectId = 0;
                    }
                }
            }
            else
            {
                newSelectId = mPlayerPackageInfoList.Count + newSelectId;
            }
        }

        return newSelectId;
    }

    //魔法
    private void InitMagicItemAndShowList()
    {

        mPlayerPackageInfoList = WarehouseMagicData.GetInstance().GetPlayerPackageList();
        m_MagicList = WarehouseMagicData.GetInstance().GetPlayerMagicList();
        ShowPackageAndMagicList();
        CreateIdle(m_listGroup.transform);
        CreateLock(mLockList, m_listGroup.transform);
        UIGrid uiGrid = m_listGroup.GetComponent<UIGrid>();
         uiGrid.Reposition();
		if (mPlayerPackageInfoList.Count + m_MagicList.Count > 0)
         {
             int newSelectId = 0;
             if (m_packageId != -1)
             {
                 newSelectId = ChangePositionByOldPackageId(m_packageId);
                 m_packageId = -1;
             }

             if (m_magicId != -1)
             {
                 newSelectId = ChangePositionByOldMagicId(m_magicId);
                 m_magicId = -1;
             }

             m_listGroup.SetNewSelectItem(newSelectId);
             mSelectIdx = newSelectId;
         }
        DealWarehouseBtnState();
	}

    //材料
    private void InitMaterialItemAndShowList()
    {
		m_MaterialList = WarehouseMaterialData.GetInstance().GetPlayerMaterialList();
		ShowMaterialList();
		CreateIdle(m_listGroup.transform);
        CreateLock(mLockList, m_listGroup.transform);
		UIGrid uiGrid = m_listGroup.GetComponent<UIGrid>();
		uiGrid.Reposition();
        if (m_MaterialList.Count > 0)
        {
            int newSelectId = 0;
            if (m_materialId != -1)
            {
                newSelectId = ChangePositionByOldMaterialId(m_materialId);
                m_materialId = -1;
            }
            
            m_listGroup.SetNewSelectItem(newSelectId);
            mSelectIdx = newSelectId;
        }
        DealWarehouseBtnState();
	}

    /// <summary>
    /// The temp tab is not handled here; WaitingNetUpdate loads it from the temp store or over the
    /// network.
    /// </summary>
    private void InitDataAndShowList()
    {
        if (m_tabGroup.GetSelectItem() == TAB_MAGIC)
        {
            InitMagicItemAndShowList();
        }
        else if (m_tabGroup.GetSelectItem() == TAB_MATERIAL)
        {
            InitMaterialItemAndShowList();
        }
    }

    /// <summary>
    /// Requests one page of temp goods with a fixed page size of 99. The page number is cast to
    /// byte, so only pages 0 to 255 can be expressed. The waiting overlay appears only for page 0,
    /// so chained follow-up pages load without it.
    /// </summary>
    private void GetTempItem(int page)
    {
        GetTempRepositoryReq req = new GetTempRepositoryReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.pageNo = (byte)page;
        req.pageSize = 99;
        NetWorkManager.getInstance().sendRequest(20, req,
                                            new JR_NetworkManager.ResponseDelegate(this.onNetworkResponse));
        if (page == 0)
        {
            Waiting.ShowWaiting();
        }
    }

    /// <summary>
    /// Decides how the selected tab is filled. For magic or material it leaves temp mode and
    /// refreshes the marker. If the store is dirty, it records which store Update should poll and
    /// shows waiting; otherwise it builds the list at once. For the temp tab it clears the temp
    /// list in the store and then reads the zero-cleaned list. If entries remain, they are drawn
    /// and further pages may be fetched; if none remain, the page counter is reset and page 0 is
    /// requested.
    /// </summary>
    private void WaitingNetUpdate()
    {
        if (m_tabGroup.GetSelectItem() == TAB_MAGIC)
        {
            ifOpenTemplete = false;
            refreshWarehouseBtnStatus(WarehouseTempleteData.GetInstance().NewTemplete);

            if (WarehouseMagicData.GetInstance().GetDataStat() == DataConfig.DATA_STATE.DIRTY)
            {
                updateContentType = UpdateContentType.MAGIC;
                Waiting.ShowWaiting();
            }
            else
            {
                InitDataAndShowList();
            }
        }
        else
            if (m_tabGroup.GetSelectItem() == TAB_MATERIAL)
            {
            ifOpenTemplete = false;
            refreshWarehouseBtnStatus(WarehouseTempleteData.GetInstance().NewTemplete);
                if (WarehouseMaterialData.GetInstance().GetDataStat() == DataConfig.DATA_STATE.DIRTY)
                {
                    updateContentType = UpdateContentType.MATERIAL;
                    Waiting.ShowWaiting();
                }
                else
                {
                    InitDataAndShowList();
                }
            }
            else
            {
                WarehouseTempleteData.GetInstance().showFlag(false);
                ifOpenTemplete = true;

                WarehouseTempleteData.GetInstance().ClearTempList();
                Toast.showToast(StringInfo.STR_TAKE_INSTRUCTION, ToastConfig.ToastShowLength.minddleLen);
                m_TempList = WarehouseTempleteData.GetInstance().GetTempListCleanZeroGoods();
                if (m_TempList.Count > 0)
                {
                    ShowTempList(m_TempList, true);

                    //如果缓存不足12个，先向后去仓库物品
                    if (WarehouseTempleteData.GetInstance().IsNeedToUpdage())
                    {
                        int pageNumber = WarehouseTempleteData.GetInstance().GetCurrentPageSize();
                        GetTempItem(pageNumber);
                    }

                }
                else
                {
                    //重置到起始
                    WarehouseTempleteData.GetInstance().SetCurrentPageSize(0);
                    GetTempItem(0);
                }

            }        
    }

    private void InitValue()
    {
        WaitingNetUpdate();
    }

    /// <summary>
    /// Polls the store named by updateContentType and acts once when it leaves DIRTY: it hides
    /// waiting, rebuilds, clears the pending type and gives the sale feedback if a sale triggered
    /// the rebuild.
    /// </summary>
    public void Update()
    {
        if (updateContentType == UpdateContentType.MAGIC)
        {
            if (WarehouseMagicData.GetInstance().GetDataStat() != DataConfig.DATA_STATE.DIRTY)
            {
                Waiting.HideWaiting();
                InitDataAndShowList();
                updateContentType = UpdateContentType.UPDATECONTENTTYPE_NONE;
                if (m_isInSelling)
                {
                    SoundPlayer.getInstance().playSoundEffectById(4);
                    Toast.showToast(StringInfo.getString(StringInfo.STR_SELL_OK),ToastConfig.ToastShowLength.longLen);
                    m_isInSelling = false;
                }
            }
        } else
        if (updateContentType == UpdateContentType.MATERIAL)
        {
            if (WarehouseMaterialData.GetInstance().GetDataStat() != DataConfig.DATA_STATE.DIRTY)
            {
                Waiting.HideWaiting();
                InitDataAndShowList();
                updateContentType = UpdateContentType.UPDATECONTENTTYPE_NONE;
                if (m_isInSelling)
                {
                    SoundPlayer.getInstance().playSoundEffectById(4);
                    Toast.showToast(StringInfo.getString(StringInfo.STR_SELL_OK), ToastConfig.ToastShowLength.longLen);
                    m_isInSelling = false;
                }
            }
        }
    }

	/// <summary>
	/// Only opens the sell panel; the sale itself is sent through the public SendSellReq with a
	/// quantity.
	/// </summary>
	private void Sell(GameObject btn)
	{
         ShowSell();
    }

    /// <summary>
    /// Builds a quick-trade request for the selected entry: magic uses goods type 4 with the magic
    /// id as a string, and material uses type 5 with the material id. On the magic tab,
    /// ifLastMagicNull becomes true when the whole stack of the final magic entry is sold and that
    /// entry is not the first magic cell. For example, with 1 package and 3 magic entries, selling
    /// all of cell 3 makes the reply remember entry 2's id.
    /// </summary>
    public void SendSellReq(int num)
    {
        QuickTradeReq req = new QuickTradeReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        if (m_tabGroup.GetSelectItem() == TAB_MAGIC)
        {
            if (mSelectIdx >= mPlayerPackageInfoList.Count)
            {
                req.goodsId = "" + m_MagicList[mSelectIdx - mPlayerPackageInfoList.Count].magicDetail.magic_id;
                req.goodsType = 4;
            }

            if ((m_MagicList[mSelectIdx - mPlayerPackageInfoList.Count].magicInfo.magicNum == num)
                && mSelectIdx == mPlayerPackageInfoList.Count + m_MagicList.Count - 1
                && mSelectIdx > mPlayerPackageInfoList.Count)
            {
                ifLastMagicNull = true;
            }
            else
            {
                ifLastMagicNull = false;
            }
           
        }
        else if (m_tabGroup.GetSelectItem() == TAB_MATERIAL)
        {
            req.goodsId = "" + m_MaterialList[mSelectIdx].materialInfo.materiallnfo.materialId;
            req.goodsType = 5;

            if ((m_MaterialList[mSelectIdx].materialInfo.materialNum == num) && 
                mSelectIdx == m_MaterialList.Count)
            {
                ifLastMagicNull = true;
            }
            else
            {
                ifLastMagicNull = false;
            }
        }
        req.goodsNum = num;
        NetWorkManager.getInstance().sendRequest(20, req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
        Waiting.ShowWaiting();
    }

    public void HideSell()
    {
        m_uiSell.gameObject.SetActive(false);
    }

    /// <summary>
    /// The panel is activated before Show is called on it.
    /// </summary>
    public void ShowSell()
    {
        m_uiSell.gameObject.SetActive(true);
        m_uiSell.Show();
    }

	/// <summary>
	/// Literals 0 and 1 match TAB_MAGIC and TAB_MATERIAL; on the temp tab this does nothing.
	/// </summary>
	private void EnableSellBtn(bool enable)
	{
		if (m_tabGroup.GetSelectItem() == 0)
		{
			m_warehouseItemSimpleInfo.EnableMagicSellBtn(enable);
		}
        else
			if (m_tabGroup.GetSelectItem() == 1)
			{
				m_warehouseItemSimpleInfo.EnableMaterialSellBtn(enable);
			}
	}

	private void EnableUseBtn(bool enable)
	{
		if (m_tabGroup.GetSelectItem() == 0)
		{
			m_warehouseItemSimpleInfo.EnableMagicUseBtn(enable);
		}
	}
    
	private void EnableComposeBtn(bool enable)
	{
		if (m_tabGroup.GetSelectItem() == 0)
		{
			m_warehouseItemSimpleInfo.EnableMagicCompose(enable);
		}
	}
	/// <summary>
	/// Only the temp tab (index 2) has a Take button.
	/// </summary>
	private void EnableTake(bool enable)
	{
		if (m_tabGroup.GetSelectItem() == 2)
		{
			m_warehouseItemSimpleInfo.EnableTempTakeBtn(enable);
		}
	}

    /// <summary>
    /// Refreshes the balance, hides the detail and sell panels and clears the selection before
    /// building the first tab. InitValue can set ifOpenTemplete, which decides whether the final
    /// marker refresh has any effect.
    /// </summary>
    private void Start()
    {
        InitBalance();
        m_uiItemDetail.gameObject.SetActive(false);
		m_uiSell.gameObject.SetActive (false);
		m_isInSelling = false;
		m_warehouseItemSimpleInfo.EnableMagicSellBtn (false);
        mSelectIdx = -1;
        InitValue();
        refreshWarehouseBtnStatus(WarehouseTempleteData.GetInstance().NewTemplete);
    }

    /// <summary>
    /// Does nothing while the temp tab is open, so the marker keeps its state there.
    /// </summary>
    public void refreshWarehouseBtnStatus(bool show)
    {
        if (!ifOpenTemplete)
        {
            UI_WarehouseBtn.showNewRequest(show);
        }
        
    }
    
    /// <summary>
    /// Asks the server to receive every temp good at once; the reply replaces the temp list as a
    /// whole.
    /// </summary>
    private void QuickTake(GameObject item)
	{
		Waiting.ShowWaiting();
		BatchReceiveTempGoodsReq req = new BatchReceiveTempGoodsReq();
		req.id = UserData.GetInstance().GetPlayerInfoId();
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		NetWorkManager.getInstance().sendRequest(20, req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
	}
	/// <summary>
	/// With no selection, the first temp entry is taken. The list is re-read from the store before
	/// indexing so that it matches the stored counts, and an entry with a count of 0 sends nothing.
	/// </summary>
	private void Take(GameObject btn)
	{
		if (m_tabGroup.GetSelectItem() == TAB_TEMP)
		{
			if (mSelectIdx == -1)
			{
				mSelectIdx = 0; //for default condition that select first temp item 
				UnityEngine.Debug.LogWarning("mSelectIdx = 0");
			}

            //防止丢失
			if (mSelectIdx < m_TempList.Count)
			{
                m_TempList = WarehouseTempleteData.GetInstance().GetTempList();
                if(m_TempList[mSelectIdx].tempGoodsNum!= 0){
				    ReceiveTempGoodsReq req = new ReceiveTempGoodsReq();
				    req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
				    req.token = UserData.GetInstance().GetPlayerInfoToken();
				    req.tempGoodsId = m_TempList[mSelectIdx].tempGoodsId;
				    NetWorkManager.getInstance().sendRequest(20, req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
				    Waiting.ShowWaiting();
                }
			}
		}
		else
		{
			MonoBehaviour.print("######ERROR:Take tabId[" + m_tabGroup.GetSelectItem() + "]is Error");
		}
	}

	/// <summary>
	/// Invoked by name from the effect animation once it finishes; only then is the request sent,
	/// the button enabled and the mask and effect removed.
	/// </summary>
	private void UseAffectAnimationEnd(UISpriteAnimation item)
	{
        SendUseRequest();
        m_useBtn.isEnabled = true;
        Destroy(m_UITransparentMaskLayerGo);
        Destroy(item.gameObject);
    }
	private void ComposeAffectAnimationEnd(UISpriteAnimation item)
    {
        SendComposeReq();
        m_composeBtn.isEnabled = true;
        Destroy(m_UITransparentMaskLayerGo);
        Destroy(item.gameObject);
    }

    /// <summary>
    /// Cells at or past the package count are magic entries and send a magic-use request with the
    /// id taken at the shifted index. Lower, non-negative cells are packages and send an open
    /// request. An index of -1 sends nothing.
    /// </summary>
    private void SendUseRequest()
    {
        if (m_tabGroup.GetSelectItem() == TAB_MAGIC)
        {
            if (mSelectIdx >= mPlayerPackageInfoList.Count)
            {
                UseRepoMagicReq req = new UseRepoMagicReq();
                req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
                req.token = UserData.GetInstance().GetPlayerInfoToken();
                req.magicId = m_MagicList[mSelectIdx - mPlayerPackageInfoList.Count].magicInfo.magicInfo.magicId;
                NetWorkManager.getInstance().sendRequest(20, req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
                Waiting.ShowWaiting();
            }
            else if (mSelectIdx >= 0 && mSelectIdx < mPlayerPackageInfoList.Count + m_MagicList.Count)
            {
                OpenGiftPackageReq req = new OpenGiftPackageReq();
                req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
                req.token = UserData.GetInstance().GetPlayerInfoToken();
                req.packageId = mPlayerPackageInfoList[mSelectIdx].packageInfo.packageId;
                NetWorkManager.getInstance().sendRequest(20, req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
                Waiting.ShowWaiting();
            }
        }
        else
        {
            MonoBehaviour.print("#####ERROR: wrong tabId " + m_tabGroup.GetSelectItem());
        }
       
    }
    /// <summary>
    /// Attaches the effect prefab to the cell the menu group has selected. The script is disabled
    /// while its target and callback name are set and is then enabled. The button stays disabled
    /// and input stays masked until ComposeAffectAnimationEnd runs.
    /// </summary>
    private void Compose(GameObject btn)
    {
        GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/WarehouseLayer/UseAffect", m_listGroup.transform.GetChild(m_listGroup.GetSelectItem()), new Vector3(0.0f, 0.0f, -200.0f));
        item.transform.localScale = new Vector3(90.0f, 90.0f, 0.0f);
        UISpriteAnimation script = item.GetComponent<UISpriteAnimation>();
        script.enabled = false;
        script.m_target = gameObject;
        script.m_funcName = "ComposeAffectAnimationEnd";
        script.enabled = true;

        m_composeBtn = btn.GetComponent<UIButton>();
        m_composeBtn.isEnabled = false;
        m_UITransparentMaskLayerGo = CommonFunc.ShowTransparentLayer();
    }
    /// <summary>
    /// Exchanges one unit of the selected magic entry, using the package count offset to reach it
    /// in m_MagicList.
    /// </summary>
    private void SendComposeReq()
    {
        ExchangeGoodsReq req = new ExchangeGoodsReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.exchangeId = m_MagicList[mSelectIdx - mPlayerPackageInfoList.Count].magicInfo.magicInfo.magicId;
        req.exchangeNum = 1;

        NetWorkManager.getInstance().sendRequest(20, req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
        Waiting.ShowWaiting();
    }
    /// <summary>
    /// Opens at most 10 of the selected package: a stack of 23 sends 10 and a stack of 4 sends 4.
    /// The sent count is kept for the result title.
    /// </summary>
    private void BatchUse(GameObject item)
    {
        BatchOpenGiftPackageReq req = new BatchOpenGiftPackageReq();
        req.id = UserData.GetInstance().GetPlayerInfoId();
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.packageId = mPlayerPackageInfoList[mSelectIdx].packageInfo.packageId;
        int math =  mPlayerPackageInfoList[mSelectIdx].packageNum;
        if (math >= 10)
        {
            math = 10;
        }
        req.packageNum = math;
        m_batchUseNum = math;
        NetWorkManager.getInstance().sendRequest(20, req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
        Waiting.ShowWaiting();

    }

    /// <summary>
    /// Same flow as Compose, except that UseAffectAnimationEnd sends the use request at the end of
    /// the animation.
    /// </summary>
    private void Use(GameObject btn)
    {
        GameObject item = CommonFunc.CreateGameObjectByPath("Prefab/WarehouseLayer/UseAffect", m_listGroup.transform.GetChild(m_listGroup.GetSelectItem()), new Vector3(0.0f, 0.0f, -200.0f));
        item.transform.localScale = new Vector3(90.0f, 90.0f, 0.0f);
        UISpriteAnimation script = item.GetComponent<UISpriteAnimation>();
        script.enabled = false;
        script.m_target = gameObject;
        script.m_funcName = "UseAffectAnimationEnd";
        script.enabled = true;

            m_useBtn = btn.GetComponent<UIButton>();
        m_useBtn.isEnabled = false;
        m_UITransparentMaskLayerGo = CommonFunc.ShowTransparentLayer();
	}

    /// <summary>
    /// Removes the cells and the lock list only; ResetAll also clears the menu group list and
    /// resets its selection.
    /// </summary>
    private void DestroyAllTabItem()
    {
        CommonFunc.DestroyAllChild(m_listGroup.transform);
        mLockList.Clear();
    }

    private void ResetAll()
    {
        DestroyAllTabItem();
        m_listGroup.m_MenuGroup.Clear();
        m_listGroup.SetNewSelectItem(0);
    }
    /// <summary>
    /// Closes the detail panel and rebuilds for the newly selected tab.
    /// </summary>
    private void OnTabChange(int tabId)
    {
        m_uiItemDetail.Close();
        ResetAll();
        WaitingNetUpdate();
    }

    private List<GameObject> GetCurrentLockList()
    {
            return mLockList;
    }
    /// <summary>
    /// Drops unLockNum entries from the front, where the lowest lock indices sit; List.RemoveAt(0)
    /// throws if more are removed than the list holds.
    /// </summary>
    private void RemoveLockListItem(int unLockNum)
    {
        List<GameObject> lockList = GetCurrentLockList();
        for (int i = 0; i < unLockNum; i++)
        {
            lockList.RemoveAt(0);
        }
    }
    /// <summary>
    /// unlockNum is cast to byte, so counts above 255 keep only their low 8 bits in the default
    /// unchecked context.
    /// </summary>
    private void PurchaseGrids(int gridsNum, int type)
    {
        UnlockGridReq req = new UnlockGridReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        req.unlockNum = (byte)gridsNum;
        req.repoType = type;
        NetWorkManager.getInstance().sendRequest(20, req, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
        Waiting.ShowWaiting();
    }

    /// <summary>
    /// Quotes the unlock of every grid up to and including the clicked one. With 8 unlocked and a
    /// click on cell 10, it buys 3 grids and reads the cost rows for grids 9 to 11 (1-based). Money
    /// and diamond costs are summed, the dialog shows the diamond total, and the count and
    /// repository type are stored for the OK callback.
    /// </summary>
    public void OnClickLock(int selectId)
    {
        int purchaseGridsNum = selectId + 1 - GetCurrentUnlockGridsNum();//selectId:仓库格子数

        int fromGrid = GetCurrentUnlockGridsNum();

        List<cap_repository_unlock> unlock = new List<cap_repository_unlock>();
        if (m_tabGroup.GetSelectItem() == TAB_MATERIAL)
        {
            unlock = PersistenceGameData.GetInstance().getMaterialWarehouseCost(fromGrid + 1, fromGrid + purchaseGridsNum);
        }
        else
        {
            unlock = PersistenceGameData.GetInstance().getItemWarehouseCost(fromGrid + 1, fromGrid + purchaseGridsNum);
        }
        
        int needCoin = 0;
        diamonds = 0;
        for (int i = 0; i < unlock.Count; i++)
        {
            needCoin += unlock[i].money_cost;
            diamonds += unlock[i].diamond_cost;
        }

        m_pursechaseGridsNum = purchaseGridsNum;
        if (m_tabGroup.GetSelectItem() == 0)
        {
            // Magic tab is repository type 2 and the material tab type 3, as the existing comments
            // note.
            m_pursechaseType = 2; //装备仓库是2
        }
        else
        {
            m_pursechaseType = 3;//材料仓库是3
        }
        string contentText = StringInfo.getString(StringInfo.STR_WILL_UNLOCK_1) + purchaseGridsNum.ToString() +
            StringInfo.getString(StringInfo.STR_WILL_UNLOCK_2) + diamonds.ToString() + StringInfo.getString(StringInfo.STR_WILL_UNLOCK_3);

        ShowPurchaseGrid(contentText);

    }
    /// <summary>
    /// Called by name from the dialog OK button. If the diamond balance check fails, the recharge
    /// dialog opens instead of the unlock request.
    /// </summary>
    private void PurchaseGridOk()
    {
        if (!CommonFunc.CheckDiamondBalance(diamonds))
        {
            CommonFunc.RechargeDialog(gameObject);
        }
        else
        {
            PurchaseGrids(m_pursechaseGridsNum, m_pursechaseType);
        }
    }
    /// <summary>
    /// Cancel has no listener, so it only closes the dialog; OK calls PurchaseGridOk on this
    /// object.
    /// </summary>
    private void ShowPurchaseGrid(string purchaseGridContent)
	{
		DialogBtnDefine btnDefineCancel = new DialogBtnDefine();
		btnDefineCancel.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
		btnDefineCancel.ClickBtnListener = null;
		
		DialogBtnDefine btnDefineOK = new DialogBtnDefine();
		btnDefineOK.BtnText = StringInfo.getString(StringInfo.STR_OK);
		btnDefineOK.ClickBtnListener = gameObject;
		btnDefineOK.ClickFuncName = "PurchaseGridOk";
		btnDefineOK.closeDialog = true;
		DialogManager.showTwoBtnTextCommonDialog(purchaseGridContent,btnDefineOK,btnDefineCancel);
	}

    /// <summary>
    /// Public rebuild of the magic or material tab; the temp tab is left alone because its cells
    /// come from paged fetches.
    /// </summary>
    public void UpdateWarehouse()
    {
		if (m_tabGroup.GetSelectItem() != TAB_TEMP)
		{
			ResetAll();
			WaitingNetUpdate();
		}
    }

    private void InitBalance()
    {
        PlayerInfo info = UserData.GetInstance().GetPlayerInfo();
        m_warehouseBalance.SetBalance(info.diamond, info.billingMoney, info.honorPoint, info.petCard);
    }

    /// <summary>
    /// Target of the result dialog buttons. It advances the guide with this screen's camera and
    /// rebuilds the tab; the rebuild restores the selection from the ids the response handler
    /// stored.
    /// </summary>
    private void OnUpdateList()
    {
        m_camera = NGUITools.FindInParents<UnityEngine.Camera>(gameObject);
        GuideManager.getInstance().AddStep(m_camera);
        DestroyAllTabItem();
        ResetAll();
        WaitingNetUpdate();
    }

    /// <summary>
    /// The OK button and the close button both call OnUpdateList, so the list is rebuilt however
    /// the dialog is dismissed.
    /// </summary>
    private void ShowMagicAffect(string magicAffectContent)
    {
        DialogBtnDefine btnDefineOK = new DialogBtnDefine();
        btnDefineOK.BtnText = StringInfo.getString(StringInfo.STR_OK);
        btnDefineOK.ClickBtnListener = gameObject;
        btnDefineOK.ClickFuncName = "OnUpdateList";

        //强制刷新界面
        DialogBtnDefine btnDefineClose = new DialogBtnDefine();
        btnDefineClose.ClickBtnListener = gameObject;
        btnDefineClose.ClickFuncName = "OnUpdateList";
        DialogManager.showOneBtnTextDialog(magicAffectContent, btnDefineOK,btnDefineClose);
    }

   

    private void Recharge()
    {
        CommonFunc.Recharge(null);
    }

    /// <summary>
    /// Dispatches each reply by command code. Each handled case hides the waiting overlay, and a
    /// non-zero error code shows the server message and stops there. A transport failure only hides
    /// waiting, so no screen state changes.
    /// </summary>
    private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (errorType == JR_NetContants.MessageError.Success)
        {
            switch (msg.head.code)
            {
                // On success, the store's temp list is replaced by the goods returned and the grid
                // is redrawn from index 0.
                case ServiceCmd.CMD_BATCH_RECEIVE_TEMP_GOODS:
                    {
                        BatchReceiveTempGoodsResp uncompresp = (BatchReceiveTempGoodsResp)msg.message;
                        Waiting.HideWaiting();
                        if (uncompresp.errorCode == 0)
                        {
                            Toast.showToast(uncompresp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                            DestroyAllTabItem();
                            ResetAll();

                            m_TempList = uncompresp.goodsList;
                            WarehouseTempleteData.GetInstance().ClearTempList();
                            for (int i = 0; i < m_TempList.Count; i++)
                            {
                                WarehouseTempleteData.GetInstance().AddTemp(m_TempList[i]);

                            }
                            ShowTempList(m_TempList, false);
                            
                            
                         }
                        else
                        {
                            Toast.showToast(uncompresp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                        }
                    }
                    break;
                case ServiceCmd.CMD_BATCH_OPEN_GIFT_PACKAGE:
                    {
                        BatchOpenGiftPackageResp uncompresp = (BatchOpenGiftPackageResp)msg.message;
                        Waiting.HideWaiting();
                        if (uncompresp.errorCode == 0)
                        {
                            UserData.GetInstance().ChangeUserBalance(uncompresp.BalanceInfo);
                            m_warehouseBalance.SetBalance(uncompresp.BalanceInfo);
                            ShowBatchUseResult(uncompresp);                         
                        }
                        else
                        {
                            Toast.showToast(uncompresp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                        }
                    }
                    break;
                // A failed page stops the chain of page requests, because ReflashTempItemList is
                // what asks for the next page.
                case ServiceCmd.CMD_GET_TEMPORARY_REPOSITORY_INFORMATION:
                    {
                        Waiting.HideWaiting();

				        GetTempRepositoryResp rsp = (GetTempRepositoryResp)msg.message;
                        if (rsp.errorCode != 0)
				        {
					        Toast.showToast(rsp.errorMessage, ToastConfig.ToastShowLength.longLen );
					        return;
				        }
                        ReflashTempItemList(msg.message);
                    }
                    break;
                // Turns the newly bought cells idle before the unlocked count is raised. The loop
                // bounds re-read that count each pass, so it must not change inside the loop. With
                // 8 unlocked and 3 bought, cells 8 to 10 turn idle and the count becomes 11.
                case ServiceCmd.CMD_UNLOCK_GRID:
                    {
                       Waiting.HideWaiting();
                       UnlockGridResp rsp = (UnlockGridResp)msg.message;
                        if (rsp.errorCode != 0)
                        {
                            Toast.showToast(rsp.errorMessage, ToastConfig.ToastShowLength.longLen);
                            return;
                        }

                        m_warehouseBalance.SetBalance(rsp.balanceInfo);
                        UserData.GetInstance().ChangeUserBalance(rsp.balanceInfo);
						for (int i = GetCurrentUnlockGridsNum(); i < GetCurrentUnlockGridsNum() + m_pursechaseGridsNum; i++)
						{
							
							WarehouseItem item = m_listGroup.m_MenuGroup[i].GetComponent<WarehouseItem>();
							item.Idle();
						}
                        SetCurrentUnLockGridsNum(GetCurrentUnlockGridsNum() + m_pursechaseGridsNum);
                    }
                    break;
                // Remembers the opened package so the rebuild reselects it, and lists the rewards
                // in a dialog whose buttons trigger the rebuild.
                case ServiceCmd.CMD_OPEN_GIFT_PACKAGE:
                    {
                        Waiting.HideWaiting();
				        OpenGiftPackageResp omsg = (OpenGiftPackageResp)msg.message;
				        if (omsg.errorCode != 0)
				        {
					        Toast.showToast(omsg.errorMessage, ToastConfig.ToastShowLength.longLen );
					        return;
				        }
                        
                        m_warehouseBalance.SetBalance(omsg.balanceInfoList);
                        UserData.GetInstance().ChangeUserBalance(omsg.balanceInfoList);
                        m_packageId = mPlayerPackageInfoList[mSelectIdx].packageInfo.packageId;
                        DialogBtnDefine btnOk = new DialogBtnDefine(); 
                        btnOk.ClickBtnListener = gameObject;
                        btnOk.ClickFuncName = "OnUpdateList";                        
                        btnOk.BtnText = StringInfo.getString(StringInfo.STR_OK);

                        DialogBtnDefine btnClose = new DialogBtnDefine();   
                        btnClose.ClickBtnListener = gameObject;
                        btnClose.ClickFuncName = "OnUpdateList";
                        List<DialogIconDefine> icons = new List<DialogIconDefine>();

                        for (int i = 0; i < omsg.goodsInfoList.Count; i++)
                        {
                            DialogIconDefine icon = new DialogIconDefine();
                            icon.IconId = (int)omsg.goodsInfoList[i].goodsIcon;
                            icon.Number = (int)omsg.goodsInfoList[i].goodsNum;
                            icon.name = omsg.goodsInfoList[i].goodsName;
                            icons.Add(icon);
                        }
                        DialogIcon di = DialogManager.showCommonIconListDialog(StringInfo.getString(StringInfo.STR_TAKE_TITLE), btnOk, btnClose, icons);

                        // A non-zero guide id starts a guide step that spans the dialog camera and
                        // this screen's camera.
                        if (omsg.guideId != 0)
                        {
                            GuideManager.getInstance().SetGuideId(omsg.guideId);
                            GuideManager.GuideState result = GuideManager.getInstance().StartGuiding();
                            if (result == GuideManager.GuideState.BeginGuiding)
                            {

                                List<UnityEngine.Camera> camList = new List<UnityEngine.Camera>();
                                m_camera = NGUITools.FindInParents<UnityEngine.Camera>(gameObject);
                                camList.Add(di.getCamera());
                                camList.Add(m_camera);
                                GuideManager.getInstance().ShowGuild(camList, 0);
                            }
                        }
                    }
                    break;

                // The guide step advances before the result is checked; on failure the guide is
                // ended, as the existing comment notes.
                case ServiceCmd.CMD_USE_REPO_MAGIC:
                    {
                        Waiting.HideWaiting();
                        GuideManager.getInstance().AddStep();
                        UseRepoMagicResp compResp = (UseRepoMagicResp)msg.message;
                        if (compResp.errorCode != 0)
                        {
                            //新手引导，如果使用失败，则资源释放
                            GuideManager.getInstance().EndGuid();
                            Toast.showToast(compResp.errorMessage, ToastConfig.ToastShowLength.longLen);
                            return;
                        }
                        // The id of the used magic is kept so OnUpdateList can select it, or its
                        // neighbour, after the rebuild.
                        m_magicId = m_MagicList[mSelectIdx - mPlayerPackageInfoList.Count].magicInfo.magicInfo.magicId;
                        ShowMagicAffect(compResp.magicAffectDesc);
                    }
                    break;
                case ServiceCmd.CMD_EXCHANGE_GOODS:
                    {
                        Waiting.HideWaiting();
                          ExchangeGoodsResp compResp = (ExchangeGoodsResp)msg.message;
                        if (compResp.errorCode != 0)
                        {
                            Toast.showToast(compResp.errorMessage, ToastConfig.ToastShowLength.longLen);
                            return;
                        }
                        // Remembers the composed entry for reselection before the reward dialog is
                        // shown.
                        m_magicId = m_MagicList[mSelectIdx - mPlayerPackageInfoList.Count].magicInfo.magicInfo.magicId;
                        DialogBtnDefine dialogCloseBtn = new DialogBtnDefine();
                        dialogCloseBtn.ClickBtnListener = gameObject;
                        dialogCloseBtn.ClickFuncName = "OnUpdateList";
                        DialogBtnDefine dialogBtn = new DialogBtnDefine();
                        dialogBtn.ClickBtnListener = gameObject;
                        dialogBtn.ClickFuncName = "OnUpdateList";
                        dialogBtn.BtnText = StringInfo.getString(StringInfo.STR_OK);
                        
                        List<DialogIconDefine> icons = new List<DialogIconDefine>();
                        for (int i = 0; i < compResp.goodsInfoList.Count; i++)
                        {
                            DialogIconDefine icon = new DialogIconDefine();
                            icon.IconId = (int)compResp.goodsInfoList[i].goodsIcon;
                            icon.Number = (int)compResp.goodsInfoList[i].goodsNum;
                            icon.name = compResp.goodsInfoList[i].goodsName;
                            icons.Add(icon);
                        }
                        DialogManager.showCommonIconListDialog(StringInfo.getString(StringInfo.STR_TAKE_TITLE), dialogBtn, dialogCloseBtn, icons);
                    }
                    break; 
				// With nothing left of the taken entry, it is deleted from the store and the grid,
				// and the selection is clamped and redrawn. If some remain, only the cell count
				// and the stored count are changed.
				case ServiceCmd.CMD_RECEIVE_TEMP_GOODS:
				{
					Waiting.HideWaiting();
					ReceiveTempGoodsResp compResp = (ReceiveTempGoodsResp)msg.message;
					if (compResp.errorCode != 0)
					{
						Toast.showToast(compResp.errorMessage, ToastConfig.ToastShowLength.longLen);
						return;
					}
					Toast.showToast(StringInfo.getString(StringInfo.STR_TAKE_SUC), ToastConfig.ToastShowLength.shortLen);
                        if (compResp.residualNum == 0)
                        {

                            WarehouseTempleteData.GetInstance().DelTemp(mSelectIdx);
                            // DelItem returns the selection the menu group keeps after the
                            // removal, which may be -1.
                            mSelectIdx = m_listGroup.DelItem(mSelectIdx);
                            m_TempList = WarehouseTempleteData.GetInstance().GetTempList();
                            if (m_TempList.Count < TEMP_ITEM_MIN)
                            {
                                // Adds a single idle cell at index TEMP_ITEM_MIN - 1 after the
                                // removal.
                                CreateTempIdle(m_listGroup.transform, TEMP_ITEM_MIN - 1);
                            }
                            if ((mSelectIdx == -1))
                            {
                            }
                            else if (m_TempList.Count <= mSelectIdx)
                            {
                                if (m_TempList.Count == 0)
                                {
                                    mSelectIdx = -1;
                                }
                                else
                                {
                                    mSelectIdx = m_TempList.Count - 1;
                                    m_listGroup.SetNewSelectItem(mSelectIdx);
                                }

                            }
                            if (m_TempList.Count == 0)
                            {
                                m_warehouseItemSimpleInfo.EnableTempTakeBtn(false);
                            }

                            //强制刷新
                            DestroyAllTabItem();
                            m_listGroup.m_MenuGroup.Clear();
                            
                            m_TempList = WarehouseTempleteData.GetInstance().GetTempListCleanZeroGoods();
                            if (m_TempList.Count > 0)
                            {
                                ShowTempList(m_TempList, false);
                                m_listGroup.SetNewSelectItem(mSelectIdx);

                            }

                        }
                        else
                        {
                            // The selected cell is still valid here, so its count and the stored
                            // count are updated in place.
                            WarehouseItem item = m_listGroup.transform.GetChild(mSelectIdx).gameObject.GetComponent<WarehouseItem>();
                            item.SetNum(compResp.residualNum);
                            WarehouseTempleteData.GetInstance().ChangeTempItemNumByIdx(mSelectIdx, compResp.residualNum);
                        }
				}
				break;
                // Remembers the sold entry, or the one before it when ifLastMagicNull says the
                // sale emptied the last entry. ResetAll clears only cells, so the lists here still
                // hold the data from before the sale. WaitingNetUpdate then rebuilds, waiting in
                // Update if the store is dirty, and m_isInSelling triggers the sale toast.
                case ServiceCmd.CMD_QUICK_TRADE:
                    {
                        Waiting.HideWaiting();
                        QuickTradeResp compResp = (QuickTradeResp)msg.message;
                        if (compResp.errorCode != 0)
                        {
                            Toast.showToast(compResp.errorMessage, ToastConfig.ToastShowLength.longLen);
                            return;
                        }
                        m_warehouseBalance.SetBalance(compResp.balanceInfo);

                        if (m_uiSell != null)
                        {
                            m_uiSell.SellOK();
                        }
                        DestroyAllTabItem();                        
                        ResetAll();
                        m_isInSelling = true;
                        if (m_tabGroup.GetSelectItem() == TAB_MAGIC)
					    {
						    if(!ifLastMagicNull){
							    m_magicId = m_MagicList[mSelectIdx - mPlayerPackageInfoList.Count].magicInfo.magicInfo.magicId;
						    }
						    else{
							    m_magicId = m_MagicList[mSelectIdx - mPlayerPackageInfoList.Count - 1].magicInfo.magicInfo.magicId;
						    }
                        }else if (m_tabGroup.GetSelectItem() == TAB_MATERIAL)
					    {
						    if(!ifLastMagicNull){
							    m_materialId = m_MaterialList[mSelectIdx].materialInfo.materiallnfo.materialId;
						    }
						    else{
							    m_materialId = m_MaterialList[mSelectIdx - 1].materialInfo.materiallnfo.materialId;
						    }
					    }
                        WaitingNetUpdate();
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
    /// Shows at most 10 reward icons and remembers the opened package so OnUpdateList reselects it;
    /// the title embeds the count sent in BatchUse.
    /// </summary>
    private void ShowBatchUseResult(BatchOpenGiftPackageResp resp)
    {
        DialogBtnDefine btnOk = new DialogBtnDefine();
        btnOk.BtnText = StringInfo.getString(StringInfo.STR_OK);
        btnOk.ClickBtnListener = gameObject;
        btnOk.ClickFuncName = "OnUpdateList";

        DialogBtnDefine btnClose = new DialogBtnDefine();
        btnClose.ClickBtnListener = gameObject;
        btnClose.ClickFuncName = "OnUpdateList";
        List<DialogIconDefine> icons = new List<DialogIconDefine>();
        for (int i = 0; i < Mathf.Min(10, resp.goodsInfoList.Count); i++)
        {
            DialogIconDefine icon = new DialogIconDefine();
            icon.IconId = (int)resp.goodsInfoList[i].goodsIcon;
            icon.Number = (int)resp.goodsInfoList[i].goodsNum;
            icon.name = resp.goodsInfoList[i].goodsName;
            icons.Add(icon);
        }
		m_packageId =  mPlayerPackageInfoList[mSelectIdx].packageInfo.packageId;
        string dialogTitle = "批量开启" + m_batchUseNum + "个,恭喜您获得：";
        DialogManager.showCommonMoreIconListDialog(dialogTitle, btnOk, btnClose, icons);
    }
}
