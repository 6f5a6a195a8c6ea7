/*
 * Fills one row of the activity-instance list from an ActivityInstancesTabBasicInfo: display
 * number, boss icon, suggested fight value, stamina cost, remaining challenges, drop icons and a
 * cleared marker. The suggested fight value is coloured by comparing it with the summed fight
 * values of the plants in the player's array. Clicks on drop slots go back to the owning
 * ActivityInstance along with this row's index and the slot number.
 */
using UnityEngine;
using System.Collections.Generic;

public class ActivityInstanceItem : MonoBehaviour
{
    public int m_instanceIdx;
    public UILabel m_instanceShowIdx;
    public UITexture m_instanceIcon;
    public UILabel m_fightValue;

    public UILabel m_physicsCost;
    public UILabel m_challengeNum;

    public List<ActivityDropListItem> m_dropGoodsList;
    
    public UISprite m_selectAnim;
    public UISprite m_clearSigh;

    public ActivityInstance m_activityInstance;

    public void SetInstanceItemInfo(int idx, ActivityInstancesTabBasicInfo instanceInfo)
    {
        m_selectAnim.gameObject.SetActive(false);

        // 编号
        m_instanceIdx = idx;
        // The shown number is one-based, so index 0 displays as "1".
        m_instanceShowIdx.text = (m_instanceIdx + 1).ToString();

        ResourceLoader.GetInstance().GetIconById(instanceInfo.stageBossIcon, m_instanceIcon);
        m_fightValue.text = instanceInfo.fighting.ToString();
        SetSuggestFightValueColor(instanceInfo.fighting);
        m_physicsCost.text = instanceInfo.consumePhysical.ToString();

        m_challengeNum.text = instanceInfo.challengeNum.ToString();

        //掉落信息
        for (int i = 0; i < Mathf.Min(instanceInfo.activityInstancesTabDropInfo.Count, m_dropGoodsList.Count); i++)
        {
            // Only as many slots are filled as both the drop list and the slot list allow, so
            // drops beyond the last slot are not shown.
            m_dropGoodsList[i].GetComponent<ActivityDropListItem>().SetInfo(instanceInfo.activityInstancesTabDropInfo[i].goodsIcon);
        }

        // Hides trailing slots from the end down to just past the last drop; for example, 5 slots
        // with 3 drops hides indices 4 and 3. The lower bound is clamped at 0.
        for (int i = m_dropGoodsList.Count - 1; i > Mathf.Max(instanceInfo.activityInstancesTabDropInfo.Count - 1, 0); i--)
        {
            m_dropGoodsList[i].gameObject.SetActive(false);
        }

        //挑战次数
        if (instanceInfo.challengeNum == 0)
        {
            // A remaining challenge count of zero shows the cleared marker, and any other count
            // hides it.
            m_clearSigh.gameObject.SetActive(true);
        }
        else
        {
            m_clearSigh.gameObject.SetActive(false);
        }
    }

    public void ShowInstanceSelectAnim(GameObject obj)
    {
        // Acts on the component of the passed object, not on this row.
        obj.GetComponent<ActivityInstanceItem>().m_selectAnim.gameObject.SetActive(true);
    }

    public void HideInstanceSelectAnim(GameObject obj)
    {
        obj.GetComponent<ActivityInstanceItem>().m_selectAnim.gameObject.SetActive(false);
    }

    /// <summary>
    /// 根据玩家卡组的总战力值，修改副本建议战力值的颜色
    /// </summary>
    void SetSuggestFightValueColor(int suggestValue)
    {
        // Sums CommonFunc.GetPlantFightValue over every plant in the player's array, looking each
        // one up by player_plant_id.
        int totalPowerNum = 0;
        foreach (var playerArrayInfo in UserInstanceData.GetInstance().GetPlayerArray())
        {
            user_plant tempPlant = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId(playerArrayInfo.player_plant_id);
            totalPowerNum += CommonFunc.GetPlantFightValue(tempPlant); ;
        }

        // Ratio of suggested power to the player's own power; for example, suggested 1200 against
        // a total of 1000 gives 1.2.
        float percent = suggestValue / (float)totalPowerNum;

        setValueColor(percent);
    }

    public void setValueColor(float percent)
    {
        // Bands: up to 0.8 is green, up to 1.3 is white, up to 1.8 is yellow and anything above is
        // red, so 1.2 from the example above is white.
        if (percent <= 0.8)
        {
            m_fightValue.color = Color.green;
        }
        else if (percent > 0.8 && percent <= 1.3)
        {
            m_fightValue.color = Color.white;
        }
        else if (percent > 1.3 && percent <= 1.8)
        {
            m_fightValue.color = Color.yellow;
        }
        else if (percent > 1.8)
        {
            m_fightValue.color = Color.red;
        }
    }

    void ShowGoods1Detail(GameObject obj)
    {
        // Slot numbers 0, 1 and 2 match the three ShowGoodsNDetail handlers.
        m_activityInstance.DropGoodsClick(m_instanceIdx, 0, obj);
    }

    void ShowGoods2Detail(GameObject obj)
    {
        m_activityInstance.DropGoodsClick(m_instanceIdx, 1, obj);
    }

    void ShowGoods3Detail(GameObject obj)
    {
        m_activityInstance.DropGoodsClick(m_instanceIdx, 2, obj);
    }
}
