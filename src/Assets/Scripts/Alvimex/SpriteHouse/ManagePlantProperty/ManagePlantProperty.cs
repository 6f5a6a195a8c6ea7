/*
 * Runs a board of five property slots. It marks each slot open or locked, makes the slot cells
 * clickable, places a draggable plant cell on each occupied slot and fills the per-slot bonus
 * labels. Drag events from UIMove come back through MoveResult and go on to
 * ManageArrayAndProperty, while taps on slot cells arrive at propertyClick. The chosen slot type
 * is kept in m_currentSelectType, which OnUpdateProperty reads when it opens ManageUpdateProperty.
 * That panel calls setCellTip and setPropertyIncome after a level-up. initPlantProperty must run
 * first, because it stores the slot list and fills plantPropertyList.
 */
using UnityEngine;
using System.Collections.Generic;

public class ManagePlantProperty : MonoBehaviour {

    public delegate void SaveArrayAndPropertyNotify();
    /// <summary>
    /// Raised only by OnSaveProperty; handlers are added and removed through addNotify and
    /// removeNotify.
    /// </summary>
    protected event SaveArrayAndPropertyNotify saveArrayAndPropertyNotify;

    public UIMove m_UIMove;
    public float validDistance = 38;
    public float invalidDistance = 200;
    public ManageArrayAndProperty m_manageArrayAndProperty;

    /// <summary>
    /// Plant cell objects made by initPlantProperty, one per occupied slot; getPlantPropertyInfo
    /// reads the slot data back from them.
    /// </summary>
    public List<GameObject> plantPropertyList;

    /// <summary>
    /// Indexed by slot type minus one, so type 1 is at index 0; cellTransformsTip uses the same
    /// indexing.
    /// </summary>
    public List<Transform> cellTransforms;
    public List<UILabel> cellTransformsTip;
    public Transform m_centerTransform;

    public UIButton m_updatePropertyButton;

    /// <summary>
    /// Slot list given to initPlantProperty; OnUpdateProperty indexes it by type minus one, so it
    /// is expected in type order.
    /// </summary>
    private List<PlayerPropertyArray> m_playerPropertyArrayList;

    // update properties
    public ManageUpdateProperty m_manageUpdateProperty;

    // the value of the property
    public UILabel m_hpValue;
    public UILabel m_attackValue;
    public UILabel m_mAttackValue;
    public UILabel m_defenseValue;
    public UILabel m_mDefenseValue;

    /// <summary>
    /// 1-based slot type last chosen by tapping a slot or pressing a plant cell; OnUpdateProperty
    /// upgrades this slot.
    /// </summary>
    private int m_currentSelectType;

    // 战力值
    public UILabel m_powerNum;

    /// <summary>
    /// Parent under which setCellTip creates lock icons for slots that are not open.
    /// </summary>
    public GameObject m_lockParent;

    /// <summary>
    /// PlantArrayChange is hooked before anything else. The final P_PlantArrayChange call passes
    /// the total fight value with an empty tip, which PlantArrayChange treats as leaving the bottom
    /// tip unchanged. Tips and colliders are set first, then the bonus labels, then the plant
    /// cells.
    /// </summary>
    public void initPlantProperty(List<PlayerPropertyArray> propertyList) {
        this.m_manageArrayAndProperty.m_plantArrayChange += new ManageArrayAndProperty.PlantArrayChange(PlantArrayChange);
        m_playerPropertyArrayList = propertyList;
        initBaseGrid();
        initPropertyInfo();
        foreach (PlayerPropertyArray info in m_playerPropertyArrayList) {
            setPropertyIncome(info);
        }

        plantPropertyList = new List<GameObject>(5);
        foreach (PlayerPropertyArray info in m_playerPropertyArrayList) {
            // Slots without a plant get no cell: a null entry or an empty plant id is skipped.
            if (info == null || info.playerPlantId == string.Empty)
                continue;
            GameObject plant = CommonFunc.CreateGameObject(this.gameObject, this.m_manageArrayAndProperty.plantCellPrefab);
            plant.transform.localScale = plant.transform.localScale;
            // Placed at the slot's world position, then shifted by -20 on local z relative to that
            // position.
            plant.transform.position = cellTransforms[info.arrayType - 1].position;
            plant.transform.localPosition = plant.transform.localPosition + new Vector3(0, 0, -20);
            plantPropertyList.Add(plant);
            ManagePlantCell plantCell = plant.GetComponent<ManagePlantCell>();
            plantCell.InitPropertyPlantCell(info, m_manageArrayAndProperty);
            // Button messages from the plant cell are routed to this object.
            plantCell.SetButtonMsgTarget(this.gameObject);
        }
        this.m_manageArrayAndProperty.P_PlantArrayChange(this.m_manageArrayAndProperty.getTotalFightValue(),string.Empty);
    }

    /// <summary>
    /// Dispatches UIMove callbacks by state and direction. While moving, DST calls
    /// plant_prepare_resume with false and SRC with true. A press with NONE selects the pressed
    /// cell's slot, clears the owned-plant highlight by passing -1, enables the upgrade button and
    /// shows the plant's info. A press with HIDE_EXCEPTION_ICON passes false to ChangeLvAndBgAndZ.
    /// On release, SHOW_EXCEPTION_ICON passes true, and any other direction hands the drop to
    /// PlantRelease. Other states do nothing.
    /// </summary>
    private void MoveResult(UIMove.MoveState moveState, UIMove.MovePosition direction, Transform MoveTo, GameObject plantCellMoving, Transform MoveFrom)
    {
        if (moveState == UIMove.MoveState.Moving)
        {
            if (direction == UIMove.MovePosition.DST)
            {
                this.m_manageArrayAndProperty.plant_prepare_resume(plantCellMoving, false);
            }
            else if (direction == UIMove.MovePosition.SRC)
            {
                this.m_manageArrayAndProperty.plant_prepare_resume(plantCellMoving, true);
            }
            return;
        }

        if (moveState == UIMove.MoveState.Press )
        {
            if (direction == UIMove.MovePosition.NONE)
            {
                ManagePlantCell plantMovingCell = plantCellMoving.GetComponent<ManagePlantCell>();
                m_manageArrayAndProperty.m_manageOwnedPlant.updateSelectedPlantCellBg(-1);
                // Index 0 of getPropertyPositionAndLevel is the 1-based slot type;
                // GetMovingCellPosition shifts the same value to 0-based.
                setCurrentSelectProperty(plantMovingCell.getPropertyPositionAndLevel()[0]);
                setUpdatePropertyButtonEnable(true);
                this.m_manageArrayAndProperty.desplayPlantInfo(plantMovingCell.GetPlantInfo());
            }
            else if (direction == UIMove.MovePosition.HIDE_EXCEPTION_ICON)
            {
                ManagePlantCell plantMovingCell = plantCellMoving.GetComponent<ManagePlantCell>();
                plantMovingCell.ChangeLvAndBgAndZ(false);
            }
            return;
        }

        if (moveState == UIMove.MoveState.Release)
        {
            if (direction == UIMove.MovePosition.SHOW_EXCEPTION_ICON)
            {
                ManagePlantCell plantCell = plantCellMoving.GetComponent<ManagePlantCell>();
                plantCell.ChangeLvAndBgAndZ(true);
                return;
            }
            else
            {
                this.m_manageArrayAndProperty.PlantRelease(MoveTo, plantCellMoving, MoveFrom);
            }
            return;
        }
    }

    private void initBaseGrid()
    {
       // Builds UIMove's drop targets. Index 0 is always included, and index i from 1 to 4 is
       // added only when slot type i+1 is open. Example: with types 2 and 4 open, the targets are
       // cellTransforms[0], [1] and [3].
       List<Transform> canPlayTransforms = new List<Transform>(5);
       List<int> propertyOpen = new List<int>(5);
       propertyOpen.Add(0);
       for (int i = 1; i < 5; i++)
       {
           if (UserInstanceData.GetInstance().propertyOpened(i + 1) == true)
               propertyOpen.Add(i);
       }
       foreach (int i in propertyOpen) {
           canPlayTransforms.Add(cellTransforms[i]);
       }
         m_UIMove.SetCamera(m_manageArrayAndProperty.GetCamera());
         m_UIMove.SetDstCellWorldPos(canPlayTransforms);
         m_UIMove.SetCenterPos(m_centerTransform);
         m_UIMove.m_MoveResult += new UIMove.MoveResult(MoveResult);
         m_UIMove.m_GetMovingCellPosition += new UIMove.GetMovingCellPosition(GetMovingCellPosition);
    }

    /// <summary>
    /// Tells UIMove the 0-based cell index a dragged object came from. For a plant cell that is its
    /// slot type minus one; an object without ManagePlantCell gives -1.
    /// </summary>
    private int GetMovingCellPosition(GameObject item) {
        ManagePlantCell plantCell = item.GetComponent<ManagePlantCell>();
        if (plantCell != null) {
            return plantCell.getPropertyPositionAndLevel()[0] - 1;
        }
        return -1;
    }
    private void initPropertyInfo() {
        foreach (PlayerPropertyArray info in m_playerPropertyArrayList) {
            setPropertyByInfo(info);
        }
    }

    /// <summary>
    /// Makes a slot cell tappable. It adds a unit-size trigger BoxCollider centred at z -10 and a
    /// UIButtonMessage that calls propertyClick on this object on click. Each call adds new
    /// components.
    /// </summary>
    private void setPropertyByInfo(PlayerPropertyArray info) {
        // 根据阵位和阵位等级 设置对应属性
        setCellTip(info);

        // 设置触碰用碰撞盒
        BoxCollider bc = cellTransforms[info.arrayType - 1].gameObject.AddComponent<BoxCollider>();
        bc.isTrigger = true;
        bc.center = new Vector3(0, 0, -10);
        bc.size = Vector3.one;
        UIButtonMessage btnMsg = cellTransforms[info.arrayType - 1].gameObject.AddComponent<UIButtonMessage>();
        btnMsg.target = this.gameObject;
        btnMsg.functionName = "propertyClick";
        btnMsg.trigger = UIButtonMessage.Trigger.OnClick;
    }

    /// <summary>
    /// Open slots show their stored level. Locked slots always show level 1 and get a lock icon
    /// placed at the slot's world position under m_lockParent.
    /// </summary>
    public void setCellTip(PlayerPropertyArray info) {
        if (UserInstanceData.GetInstance().propertyOpened(info.arrayType) == true)
        {
            cellTransformsTip[(int)info.arrayType - 1].text = "[09FE01]" + getNameByType(info.arrayType) + "[-]LV." + info.arrayLevel;
        }else{
            cellTransformsTip[(int)info.arrayType - 1].text = "[09FE01]" + getNameByType(info.arrayType) + "[-]LV.1";
            GameObject plant = CommonFunc.CreateGameObject(m_lockParent, m_manageArrayAndProperty.lockIconPrefab);
            plant.transform.localScale = m_manageArrayAndProperty.lockIconPrefab.transform.localScale;
            plant.transform.position = cellTransforms[info.arrayType - 1].position;
        }
    }

    /// <summary>
    /// The slot type is the tapped cell's index plus one; an object not in cellTransforms gives
    /// IndexOf -1 and so type 0. A locked slot only shows its configured limit tip. An open slot
    /// becomes selected, and if no placed plant has that type, the plant info panel is cleared by
    /// passing null.
    /// </summary>
    private void propertyClick(GameObject obj)
    {
        int typeIndex = cellTransforms.IndexOf(obj.transform) + 1;
        if (UserInstanceData.GetInstance().propertyOpened(typeIndex) == false)
        {
            const_property_limit info = PersistenceGameData.GetInstance().GetPropertyLimitInfoByType(typeIndex);
            Toast.showToast(info.property_tip, ToastConfig.ToastShowLength.minddleLen);
        }else{
            m_UIMove.showSelectAnim(obj.transform);
            this.m_manageArrayAndProperty.m_manageOwnedPlant.changePlantCellBg(null, 0, false);
            setUpdatePropertyButtonEnable(true);
            setCurrentSelectProperty(typeIndex);

            bool hadPlant = false;
            foreach (PlayerPropertyArray info in getPlantPropertyInfo()) {
                if (m_currentSelectType == info.arrayType) {
                    hadPlant = true;
                    break;
                }
            }
            if (!hadPlant) {
                this.m_manageArrayAndProperty.desplayPlantInfo(null);
            }
        }
    }

    // 设置阵位升级按钮
    public void setUpdatePropertyButtonEnable(bool enable) {
        // The child label's colour follows the enabled state: white when enabled, gray when not.
        m_updatePropertyButton.isEnabled = enable;
        if (enable == true) {
            m_updatePropertyButton.transform.GetComponentInChildren<UILabel>().color = Color.white;
        } else { 
            m_updatePropertyButton.transform.GetComponentInChildren<UILabel>().color = Color.gray;
        }
    }

    // 设置当前选择的阵位信息
    public void setCurrentSelectProperty(int type) {
        m_currentSelectType = type;
    }

    /// <summary>
    /// Looks up the config for the selected slot's next level. A null result means the slot is at
    /// its top level, so a toast is shown and the panel stays closed. Otherwise the panel opens
    /// with the slot's entry, found at index type minus one.
    /// </summary>
    private void OnUpdateProperty() {
        if (PersistenceGameData.GetInstance().GetPropertyArrayLvInfo(m_currentSelectType, m_playerPropertyArrayList[m_currentSelectType - 1].arrayLevel + 1) == null) {
            Toast.showToast("阵位已达最高级！", ToastConfig.ToastShowLength.minddleLen);
            return;
        }
        m_manageUpdateProperty.gameObject.SetActive(true);        
        m_manageUpdateProperty.init(m_playerPropertyArrayList[m_currentSelectType-1], this);
    }

    //  阵位宠物信息改变 更新战力值
    private void PlantArrayChange(int totalPowerNum, string tip)
    {
        // A power value of -1 leaves the power label as it is, and an empty tip leaves the bottom
        // tip unchanged.
        if (totalPowerNum != -1)
        {
            m_powerNum.text = totalPowerNum.ToString() ;
        }
        if (tip != string.Empty) {
            this.m_manageArrayAndProperty.m_bottomTip.GetComponent<UILabel>().text = tip;
        }
    }

    private void OnSaveProperty()
    {
        // The null check covers the case where no handler has been added.
        if(saveArrayAndPropertyNotify != null){
            saveArrayAndPropertyNotify();
        }
    }

    public void addNotify(SaveArrayAndPropertyNotify notify)
    {
        this.saveArrayAndPropertyNotify += notify;
    }

    public void removeNotify(SaveArrayAndPropertyNotify notify)
    {
        this.saveArrayAndPropertyNotify -= notify;
    }

    /// <summary>
    /// Types 1 to 4 have their own label; every other value, 5 included, falls to the default.
    /// </summary>
    private string getNameByType(int type) {
        switch (type)
        {
            case 1:
                return "生命";
            case 2:
                return "物攻";
            case 3:
                return "魔攻";
            case 4:
                return "物防";
            default:
                return "魔防";
        }
    }

    /// <summary>
    /// Reads slot data back from each placed plant cell, in plantPropertyList order. Empty slots
    /// are absent because they have no cell.
    /// </summary>
    public List<PlayerPropertyArray> getPlantPropertyInfo()
    {
        List < PlayerPropertyArray > infoList =  new List<PlayerPropertyArray> (5);
        foreach(GameObject plant in plantPropertyList){
            ManagePlantCell plantCell = plant.GetComponent<ManagePlantCell>();
            infoList.Add(plantCell.GetPropertyInfo());
        }
        return infoList;
    }

    // 设置阵位提升数值
    public void setPropertyIncome(PlayerPropertyArray propertyInfo) {
        // Null entries are ignored. The bonus is the plant's base stat times the slot level's up
        // rate, truncated to int; a missing level config makes the rate 0. Example: base HP 1000
        // at rate 0.15 gives 150. A slot without a plant shows 0, and types outside 1 to 5 change
        // no label.
        if (propertyInfo == null) return;
        cap_property_array_lv_info propertyLvInfo = PersistenceGameData.GetInstance().GetPropertyArrayLvInfo(propertyInfo.arrayType, propertyInfo.arrayLevel);
        float property_up_rate = 0f;
        if (propertyLvInfo != null) {
            property_up_rate = (float)propertyLvInfo.array_property_up_rate;
        }
        user_plant hadPlant = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId(propertyInfo.playerPlantId);
        if (propertyInfo.arrayType == 1)
        {
            if (hadPlant == null)
            {
                m_hpValue.text = "0";
            }
            else
            {
                m_hpValue.text = ((int)((hadPlant.plantInfo.plantPropertyInfo.plantHp) * property_up_rate)).ToString();
            }
        }
        else if (propertyInfo.arrayType == 2)
        {
            if (hadPlant == null)
            {
                m_attackValue.text = "0";
            }
            else if (hadPlant.plantDetail.attack_attibute == 1)
            {
                m_attackValue.text = ((int)((hadPlant.plantInfo.plantPropertyInfo.plantAttack) * property_up_rate)).ToString();
            }
            else
            {
                m_attackValue.text = "0";
            }

        }
        else if (propertyInfo.arrayType == 3)
        {
            if (hadPlant == null)
            {
                m_mAttackValue.text = "0";
            }
            else if (hadPlant.plantDetail.attack_attibute == 2)
            {
                m_mAttackValue.text = ((int)((hadPlant.plantInfo.plantPropertyInfo.plantAttack) * property_up_rate)).ToString();
            }
            else {
                m_mAttackValue.text = "0";
            }
        }
        else if (propertyInfo.arrayType == 4)
        {
            if (hadPlant == null)
            {
                m_defenseValue.text = "0";
            }
            else
            {
                m_defenseValue.text = ((int)((hadPlant.plantInfo.plantPropertyInfo.plantPhysicalDefence) * property_up_rate)).ToString();
            }
        }
        else if (propertyInfo.arrayType == 5)
        {
            if (hadPlant == null)
            {
                m_mDefenseValue.text = "0";
            }
            else {
                m_mDefenseValue.text = ((int)((hadPlant.plantInfo.plantPropertyInfo.plantMagicDefence) * property_up_rate)).ToString();
            }
        }
    }


    public int getPropertyLevelByType(int type)
    {
        // Searches the user's stored slot list, not m_playerPropertyArrayList. It returns the
        // first matching level, or 1 when no entry has that type.
        foreach (PlayerPropertyArray propertyInfo in UserInstanceData.GetInstance().GetPlayerProperty())
        {
            if (type == propertyInfo.arrayType)
            {
                return propertyInfo.arrayLevel;
            }
        }
        return 1;
    }

    /// <summary>
    /// Builds one value per slot type from 1 to 5, in that order. A locked slot gives 0; an open
    /// slot gives the bonus of its placed plant, computed as in setPropertyIncome. An open slot
    /// with no plant gives 0, as does an attack slot whose plant has the other attack kind. If
    /// several cells share a type, the last one wins. Truncation drops the fraction, so 149.9
    /// becomes 149.
    /// </summary>
    public PropertyIncomeValue currentPropertyIncome() {
        List<int> propertyList = new List<int>(5);
        for (int i = 1; i < 6; i++) {
            if (UserInstanceData.GetInstance().propertyOpened(i) == false) {
                propertyList.Add(0);
            }else
            {

                float value = 0f;
                foreach (PlayerPropertyArray info in getPlantPropertyInfo()) {
                    if (i == info.arrayType) {

                        // 阵位属性
                        float property_up_rate = (float)PersistenceGameData.GetInstance().GetPropertyArrayLvInfo(info.arrayType, info.arrayLevel).array_property_up_rate;


                        user_plant hadPlant = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId(info.playerPlantId);
                        if (i == 1)
                        {
                            value = (hadPlant.plantInfo.plantPropertyInfo.plantHp) * property_up_rate;
                        }
                        if (i == 2 && hadPlant.plantDetail.attack_attibute == 1)
                        {
                            value = (hadPlant.plantInfo.plantPropertyInfo.plantAttack) * property_up_rate;
                        }
                        if (i == 3 && hadPlant.plantDetail.attack_attibute == 2)
                        {
                            value = (hadPlant.plantInfo.plantPropertyInfo.plantAttack) * property_up_rate;
                        }
                        if (i == 4)
                        {
                            value = (hadPlant.plantInfo.plantPropertyInfo.plantPhysicalDefence) * property_up_rate;
                        }
                        if (i == 5)
                        {
                            value = (hadPlant.plantInfo.plantPropertyInfo.plantMagicDefence) * property_up_rate;
                        }
                    }
                }
                propertyList.Add((int)value);
            }
        }
        PropertyIncomeValue incomeValue = new PropertyIncomeValue();
        // Positions 0 to 4 map to hp, physical attack, magic attack, physical defence and magic
        // defence.
        incomeValue.hp = propertyList[0];
        incomeValue.physicalAttack = propertyList[1];
        incomeValue.magicAttack = propertyList[2];
        incomeValue.physicalDefence = propertyList[3];
        incomeValue.magicDefence = propertyList[4];

        return incomeValue;
    }
}
