/*
 * Draws one gold ore slot from its GoldOreInfo and runs its countdown. ShowUI picks the ore sprite
 * from the level, then sets labels and visibility for the locked, open, not-exploited,
 * exploit-cooldown or level-up-cooldown status. For the two cooldown states it records
 * m_beginServerTime in milliseconds. Update then compares server time against it each frame until
 * the full cooldown has passed. At that point the ore switches to not-exploited, and its level
 * goes up by one after a level-up. BeginExploit and EndExploit toggle the exploiting sprite.
 */
using UnityEngine;
using TaltaNex.Network;

public class UIGoldItem : MonoBehaviour
{
    public GoldOreInfo m_info;
    public long m_beginServerTime;
    public UISprite m_GoldPic;
    public UISprite m_canExploitState;
    public UISprite m_exploit;
    public UILabel m_level;
    public GameObject m_levelObj;
    public UISprite m_clock;
    public UILabel m_leftTime;
    public GameObject m_tip;
    public UILabel m_tipContent;

    /// <summary>
    /// Ready state: the level shows, the clock and tip are hidden, and the can-exploit marker and
    /// ore picture appear. Both ShowUI and Update use it, Update when a cooldown ends.
    /// </summary>
    private void ShowOreStatus2()
    {
        m_levelObj.gameObject.SetActive(true);
        m_level.text = "LV." + m_info.oreLevel;
        m_leftTime.text = string.Empty;
        m_clock.gameObject.SetActive(false);
        m_tip.SetActive(false);
        m_canExploitState.gameObject.SetActive(true);
        m_GoldPic.gameObject.SetActive(true);
    }

    /// <summary>
    /// Maps a level to a tier of width upgradeOrePlayerLevelStepLimit, keeping exact multiples in
    /// the lower tier. With a step of 10, level 9 gives 9/10+1 = 1, level 10 gives 2-1 = 1, level
    /// 11 gives 2, and level 0 gives 0. A step of 0 throws DivideByZeroException.
    /// </summary>
    private int GetGoldIcon(int level)
    {
        int temp = level / m_info.upgradeOrePlayerLevelStepLimit + 1;
        if (level % m_info.upgradeOrePlayerLevelStepLimit == 0)
        {
            temp -= 1;
        }

        return temp;
    }

    private void ShowObj()
    {
        // Needs at least two child transforms, since GetChild throws for an out-of-range index.
        transform.GetChild(0).gameObject.SetActive(true);
        transform.GetChild(1).gameObject.SetActive(true);
    }

    public void ShowUI(bool statusChange)
    {
        ShowObj();

        // Parts that a previous call may have switched are reset first, so each call redraws from
        // a known state before the status branches hide or show pieces.
        m_GoldPic.transform.parent.gameObject.SetActive(true);
        m_canExploitState.gameObject.SetActive(false);
        m_exploit.gameObject.SetActive(false);

        int temp = GetGoldIcon(m_info.oreLevel);
        // Tiers above 3 share the last sprite, so the name suffix runs 1 to 4, or 0 when the level
        // is 0.
        if (temp < 4)
        {
            m_GoldPic.spriteName = "GoldMine_Mine_" + temp;
        }
        else
        {
            m_GoldPic.spriteName = "GoldMine_Mine_4";
        }

        m_GoldPic.MakePixelPerfect();
        m_levelObj.gameObject.SetActive(true);
        m_leftTime.gameObject.SetActive(true);
        m_level.text = "LV." + m_info.oreLevel;
        // A locked ore hides its level and picture and shows the unlock message, with
        // openOrePlayerLevelLimit placed between two fixed strings.
        if (m_info.oreStatus == (int)Globe.OreStatus.LOCKED)//ore未开启
        {
            m_levelObj.gameObject.SetActive(false);
            m_leftTime.text = string.Empty;
            m_clock.gameObject.SetActive(false);
            m_tip.SetActive(true);
            m_tipContent.text = StringInfo.getString(StringInfo.GOLD_OPEN_FRIENDS_LEVEL_LIMIT_1) + m_info.openOrePlayerLevelLimit + StringInfo.getString(StringInfo.GOLD_OPEN_FRIENDS_LEVEL_LIMIT_2);
            m_GoldPic.gameObject.SetActive(false);
        }
        if (m_info.oreStatus == (int)Globe.OreStatus.OPEN)//ore已经开启
        {
            m_levelObj.gameObject.SetActive(false);
            m_leftTime.text = string.Empty;
            m_clock.gameObject.SetActive(false);
            m_tip.SetActive(true);
            m_tipContent.text = StringInfo.getString(StringInfo.STR_OPEN);
            m_GoldPic.gameObject.SetActive(false);
        }
        else if (m_info.oreStatus == (int)Globe.OreStatus.NOT_EXPLOIT)//ore未开采
        {
            ShowOreStatus2();
        }
        else if (m_info.oreStatus == (int)Globe.OreStatus.EXPLOIT_CD)//ore开采CD
        {
            // realLeftTime keeps the server's remaining time, while oreCdLeftTime is overwritten
            // with the full configured cooldown when a config row exists. When statusChange is
            // true, the full time is also used as the remaining time, as for a cooldown that has
            // just begun.
            long realLeftTime = m_info.oreCdLeftTime;
            Debug.Log("realLeftTime = " + realLeftTime);
            cap_gold_ore_level capOreLevelInfo = PersistenceGameData.GetInstance().getGoldOreLevel(m_info.oreLevel);
            if (capOreLevelInfo != null)
            {
                m_info.oreCdLeftTime = capOreLevelInfo.exploit_cd_time;
                Debug.Log("m_info.leftTime " + m_info.oreCdLeftTime);
                if (statusChange)
                {
                    realLeftTime = m_info.oreCdLeftTime;
                }
            }
            m_clock.gameObject.SetActive(true);
            // The start is back-dated by the part already elapsed, so Update counts down from the
            // remaining time. Example: full 60000 ms, 45000 ms left, server time 1000 s gives
            // begin = 1,000,000 - 15,000 = 985,000. Update then first shows 60000 - (1,000,000 -
            // 985,000) = 45000.
            m_beginServerTime = SynchroTimer.getInstance().getCurrectServerTime() * 1000 - (m_info.oreCdLeftTime - realLeftTime);
            CommonFunc.SetTime(m_leftTime, realLeftTime);
            m_tip.SetActive(false);
        }
        else if (m_info.oreStatus == (int)Globe.OreStatus.LEVEL_UP_CD)//ore升级cd
        {
            long realLeftTime = m_info.oreCdLeftTime;
            Debug.Log("realLeftTime = " + realLeftTime);
            cap_gold_ore_level capOreLevelInfo = PersistenceGameData.GetInstance().getGoldOreLevel(m_info.oreLevel);
            // Same timing scheme as the exploit branch, with the full time taken from
            // level_up_need_time.
            m_info.oreCdLeftTime = capOreLevelInfo.level_up_need_time;
            Debug.Log("m_info.leftTime " + m_info.oreCdLeftTime);
            if (statusChange)
            {
                realLeftTime = m_info.oreCdLeftTime;
            }
            m_clock.gameObject.SetActive(true);
            m_beginServerTime = SynchroTimer.getInstance().getCurrectServerTime() * 1000 - (m_info.oreCdLeftTime - realLeftTime);
            CommonFunc.SetTime(m_leftTime, realLeftTime);
            m_tip.SetActive(false);
        }
    }

    public void BeginExploit()
    {
        m_canExploitState.gameObject.SetActive(false);
        m_exploit.gameObject.SetActive(true);
    }
    public void EndExploit()
    {
        m_exploit.gameObject.SetActive(false);
    }

    void Update()
    {
        // Update does nothing until m_info is assigned.
        if (m_info == null)
        {
            return;
        }
        // Only the two cooldown statuses need per-frame work; other statuses stay as ShowUI drew
        // them.
        if (m_info.oreStatus == (int)Globe.OreStatus.EXPLOIT_CD || m_info.oreStatus == (int)Globe.OreStatus.LEVEL_UP_CD)
        {
            long currentTime = SynchroTimer.getInstance().getCurrectServerTime() * 1000;
            // Elapsed time is now minus begin. While it is under the full cooldown, the label
            // shows full minus elapsed, and both branches compute the same value.
            if (currentTime - m_beginServerTime < m_info.oreCdLeftTime)
            {
                if (m_info.oreStatus == (int)Globe.OreStatus.EXPLOIT_CD)
                {
                    CommonFunc.SetTime(m_leftTime, m_info.oreCdLeftTime - (currentTime - m_beginServerTime));
                }
                else
                {
                    CommonFunc.SetTime(m_leftTime, m_info.oreCdLeftTime - (currentTime - m_beginServerTime));
                }
            }
            else
            {
                // Once the full cooldown has elapsed, the status becomes NOT_EXPLOIT, so later
                // frames skip this block. A level-up cooldown also adds one to oreLevel, which is
                // cast to byte, so 255 wraps to 0.
                if (m_info.oreStatus == (int)Globe.OreStatus.LEVEL_UP_CD)
                {
                    m_info.oreLevel = (byte)(m_info.oreLevel + 1);
                }
                m_info.oreStatus = (byte)Globe.OreStatus.NOT_EXPLOIT;
                ShowOreStatus2();
            }
        }
    }
}
