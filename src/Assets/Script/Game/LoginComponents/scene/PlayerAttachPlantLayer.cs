/*
 * Fills up to five plant cards from MergeZoneData and hides the unused ones. It then loads the
 * card models one by one across frames before selecting the first card and enabling the select
 * button. Confirming the choice goes through a two-button dialog whose confirm button leads to the
 * nickname panel.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerAttachPlantLayer : MonoBehaviour 
{
    public MergeZoneLayer m_mergeZone;

    private List<PlayerAttachPlant> m_choosedPlantList;
    public MenuGroup m_plantGroup;

    [HideInInspector]
    public bool startLoadModel = false;
    private bool loadedAllModel = false;
    private bool loadingModel = false;
    private int loadingIdx = 0;

    public UIButton m_selectButton;

	void Start () 
    {
	}

    public void init()
    {
        m_choosedPlantList = MergeZoneData.getInstance().PlayerAttachPlantList;
        for (int i = 0; i < Mathf.Min(m_choosedPlantList.Count, 5); i++)
        {
            m_plantGroup.m_MenuGroup[i].GetComponent<PlayerAttachPlantItem>().showInfo(m_choosedPlantList[i]);
        }

        // Hides cards from index 4 down to the list count. With 3 plants, cards 4 and 3 are
        // hidden; with 5 or more, none are.
        for (int i = 4; i > m_choosedPlantList.Count-1; i--)
        {
            m_plantGroup.m_MenuGroup[i].GetComponent<PlayerAttachPlantItem>().hideSelf();
        }

        m_selectButton.isEnabled = false;
        startLoadModel = true;
    }
	
    void Update()
    {
	    if (startLoadModel && !loadedAllModel)
	    {
		    // Only one model loads at a time, and the next starts after the current card reports
		    // loadedModel. With 2 plants, card 0 loads, then card 1, then loadingIdx reaches 2 and
		    // loading ends.
		    if (loadingModel && m_plantGroup.m_MenuGroup[loadingIdx].GetComponent<PlayerAttachPlantItem>().loadedModel)
		    {
			    loadingIdx++;
			    loadingModel = false;
                if (loadingIdx == 5 || loadingIdx >= m_choosedPlantList.Count)
			    {
				    loadedAllModel = true;    
                    Init();
                    m_selectButton.isEnabled = true;
                    return;
			    }
		    }

		    if (!loadingModel)
		    {
			    m_plantGroup.m_MenuGroup[loadingIdx].GetComponent<PlayerAttachPlantItem>().loadModel();
			    loadingModel = true;
		    }
	    }
    }

    private void Init()
    {
        selectNewPlant(0);
    }

    /// 选择新宠物
    private void selectNewPlant(int idx)
    {
        // The picked index is written to MergeZoneLayer, while the cards are switched using
        // MenuGroup's old and current selection rather than idx.
        m_mergeZone.selectPlantIdx = idx;
        m_plantGroup.m_MenuGroup[m_plantGroup.m_oldSelectItem].GetComponent<PlayerAttachPlantItem>().notBeSelected();
        m_plantGroup.m_MenuGroup[m_plantGroup.m_currentSelectItem].GetComponent<PlayerAttachPlantItem>().beSelected();
    }

    void OnSelectPlant()
    {
        string tip = "是否确认选择该该宠物，保留宠物之后其他宠物会被删除。";
        DialogBtnDefine sureBtn = new DialogBtnDefine();
        sureBtn.BtnText = StringInfo.getString("确  定");
        sureBtn.ClickBtnListener = gameObject;
        // The dialog receives this object and the method name as a string, so renaming selectPlant
        // would break the confirm button.
        sureBtn.ClickFuncName = "selectPlant";
        sureBtn.closeDialog = true;
        DialogBtnDefine cancelBtn = new DialogBtnDefine();
        cancelBtn.BtnText = StringInfo.getString("取  消");
        cancelBtn.ClickBtnListener = gameObject;
        cancelBtn.ClickFuncName = null;
        cancelBtn.closeDialog = true;
        DialogManager.showTwoBtnTextCommonDialog(tip, sureBtn, cancelBtn);
    }

    private void selectPlant()
    {
        m_mergeZone.showSetNickNameContent();
    }
}
