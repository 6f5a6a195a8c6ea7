/*
 * Lays out the selected gems on the slots in order and empties the rest.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIUpgradeGemSlotManager:MonoBehaviour
{
    public List<UIUpgradeGemSlot> m_UIUpgradeGemSlotList;

    void Start()
    {

    }

    public void Reflash(List<UserGemInfo> userGemInfoList)
    {
        for (int i = 0; i < userGemInfoList.Count; i++)
        {
            m_UIUpgradeGemSlotList[i].SetInfo(userGemInfoList[i]);
        }
        // Assumes at least six slots. For example, 2 gems fill slots 0–1 and reset slots 2–5.
        for (int i = userGemInfoList.Count; i < 6; i++)
        {
            m_UIUpgradeGemSlotList[i].Reset();
        }
    }
}
