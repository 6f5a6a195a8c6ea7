/*
 * Shows one selectable item per role from the shared merge-zone data and lets the player keep a
 * single role after confirming. init builds the items into the grid and menu group, and Update
 * shows or hides the two scroll buttons from the panel's position. Confirming through the dialog
 * records the chosen index on the merge-zone layer, then replaces the shared plant list and moves
 * to either plant choice or nickname entry. The scroll buttons page the panel by three items using
 * a SpringPanel that is added per scroll and destroyed when it finishes.
 */
using UnityEngine;
using System.Collections.Generic;

/// 合服主角界面
public class ChooseRoleLayer : MonoBehaviour 
{
    private List<MergePlayer> m_mergePlayerList;

    public MenuGroup m_group;
    public UIDraggablePanel m_dragPanel;
    public UIGrid m_grid;

    public MergeZoneLayer m_mergeZone;

    public GameObject m_leftScrollBtn;
    public GameObject m_rightScrollBtn;

    private SpringPanel springPanelScript;

    private float instanceItemWidth = 225;
    private int instanceNumPerPage = 3;

    public void init()
    {
        // Item i in the menu group matches entry i of this shared list, so indexes stored on items
        // and in selectRoleIdx refer to both.
        m_mergePlayerList = MergeZoneData.getInstance().MergePlayerList;
        for (int i = 0; i < m_mergePlayerList.Count; i++)
        {
            GameObject ins = CommonFunc.CreateGameObjectByPath("Prefab/LoginScene/MergeZone/MergeZonePlayerItem", m_grid.transform, Vector3.zero);
            ins.GetComponent<ChooseRoleItem>().showInfo(m_mergePlayerList[i]);
            m_group.m_MenuGroup.Add(ins);
            MenuGroupItem tempMenuGroupItem = ins.GetComponent<MenuGroupItem>();
            tempMenuGroupItem.m_menuGroup = m_group;
            tempMenuGroupItem.m_index = i;
        }
    
        // Asks the grid to lay out the newly created items.
        m_grid.repositionNow = true;

        chooseRole(0);
    }

    void Update() 
    {
	    if (m_group.m_MenuGroup != null)
	    {
		    if (m_group.m_MenuGroup.Count <= instanceNumPerPage)
		    {
			    m_leftScrollBtn.SetActive(false);
			    m_rightScrollBtn.SetActive(false);
		    }
		    else
		    {
			    // Half an item width of tolerance at each end: with 5 items the left button hides
			    // at x >= -112.5 and the right button hides at x <= -225*2+112.5 = -337.5.
			    if (m_dragPanel.transform.localPosition.x >= -instanceItemWidth/2)
			    {
				    m_leftScrollBtn.SetActive(false);
				    m_rightScrollBtn.SetActive(true);
			    }
			    else if (m_dragPanel.transform.localPosition.x <= -instanceItemWidth*(m_group.m_MenuGroup.Count-instanceNumPerPage)+instanceItemWidth/2)
			    {
				    m_leftScrollBtn.SetActive(true);
				    m_rightScrollBtn.SetActive(false);
			    }
			    else
			    {
				    m_leftScrollBtn.SetActive(true);
				    m_rightScrollBtn.SetActive(true);
			    }
		    }
	    }
    }

    /// <summary>
    /// Keeps only the plants whose playerInfoId differs from that of the role at roleIdx.
    /// </summary>
    private List<PlayerAttachPlant> GetPlayerAttackPlantList(int roleIdx)
    {
        List<PlayerAttachPlant> ret = new List<PlayerAttachPlant>();
        List<PlayerAttachPlant> plantList = MergeZoneData.getInstance().PlayerAttachPlantList;
        for (int i = 0; i < plantList.Count; i++)
        {
            if (plantList[i].playerInfoId != MergeZoneData.getInstance().MergePlayerList[roleIdx].playerInfoId)
                ret.Add(plantList[i]);
        }
        return ret;
    }

    private void chooseRole(int idx)
    {
        m_mergeZone.selectRoleIdx = idx;
        m_group.m_MenuGroup[m_group.m_oldSelectItem].GetComponent<ChooseRoleItem>().notBeSelect();
        m_group.m_MenuGroup[m_group.m_currentSelectItem].GetComponent<ChooseRoleItem>().beSelect();
    }

    /// <summary>
    /// Opens a confirm dialog; the confirm button names selectRole on this object, while cancel has
    /// no handler and only closes the dialog.
    /// </summary>
    void OnSelectRole()
    {
        string tip = "是否确认选择该角色，保留角色之后其他角色会被删除。";
        DialogBtnDefine sureBtn = new DialogBtnDefine();
        sureBtn.BtnText = StringInfo.getString("确  定");
        sureBtn.ClickBtnListener = gameObject;
        sureBtn.ClickFuncName = "selectRole";
        sureBtn.closeDialog = true;
        DialogBtnDefine cancelBtn = new DialogBtnDefine();
        cancelBtn.BtnText = StringInfo.getString("取  消");
        cancelBtn.ClickBtnListener = gameObject;
        cancelBtn.ClickFuncName = null;
        cancelBtn.closeDialog = true;
        DialogManager.showTwoBtnTextCommonDialog(tip, sureBtn, cancelBtn);
    }

    private void selectRole()
    {
        List<PlayerAttachPlant> playerAttachPlantList = GetPlayerAttackPlantList(m_mergeZone.selectRoleIdx);
        // Overwrites the shared list, so later screens see only the filtered plants.
        MergeZoneData.getInstance().PlayerAttachPlantList = playerAttachPlantList;
        if (MergeZoneData.getInstance().PlayerAttachPlantList != null && MergeZoneData.getInstance().PlayerAttachPlantList.Count > 0)
            m_mergeZone.showChoosePlantContent();
        else
            m_mergeZone.showSetNickNameContent();
    }

    void leftScrollBtnClick()
    {
        // Pages one screen (225*3 = 675) to the right, capped at 0: from x = -450 the target is
        // min(225, 0) = 0.
        float targetX = m_dragPanel.gameObject.transform.localPosition.x + instanceItemWidth*instanceNumPerPage;
        float MaxX = 0;
        Vector3 targetPos = new Vector3(Mathf.Min (targetX, MaxX), m_dragPanel.gameObject.transform.localPosition.y, m_dragPanel.gameObject.transform.localPosition.z);
        // The spring is destroyed when it finishes, so it is added again on the next click.
        if (springPanelScript == null)
            springPanelScript = m_dragPanel.gameObject.AddComponent<SpringPanel>();
        springPanelScript.enabled = true;
        springPanelScript.onFinished = new SpringPanel.OnFinished(TweenFinished);
        springPanelScript.target = targetPos;
        springPanelScript.strength = 13.0f;
    }

    void rightScrollBtnClick()
    {
        float targetX = m_dragPanel.gameObject.transform.localPosition.x - instanceItemWidth*instanceNumPerPage;
        // With 5 items the lowest position is -(5-3)*225 = -450, so from x = 0 the target -675 is
        // raised to -450.
        float MinX = -(m_group.m_MenuGroup.Count-instanceNumPerPage)*instanceItemWidth;
        Vector3 targetPos = new Vector3(Mathf.Max (targetX, MinX), m_dragPanel.gameObject.transform.localPosition.y, m_dragPanel.gameObject.transform.localPosition.z);
        if (springPanelScript == null)
            springPanelScript = m_dragPanel.gameObject.AddComponent<SpringPanel>();
        springPanelScript.enabled = true;
        springPanelScript.onFinished = new SpringPanel.OnFinished(TweenFinished);
        springPanelScript.target = targetPos;
        springPanelScript.strength = 13.0f;
    }

    void TweenFinished()
    {
        // Removes the spring so that dragging and the next page click start fresh.
        GameObject.Destroy(springPanelScript);
    }
}
