/*
 * Fills one recommended-player row and stores its list position in m_idx. showInfo re-enables the
 * add button and resets its caption each time it is called, undoing the disabled "已申请" state that
 * alreadyApply sets.
 */
using UnityEngine;

public class RecommendFriendItem : MonoBehaviour {

    /// <summary>
    /// 在列表中下标，用于操作列表项
    /// </summary>
    public int m_idx;

    public UITexture m_icon;
    public UILabel m_name;
    public UILabel m_level;
    public UILabel m_vipLevel;

    public UIButton m_addFriendButton;
    public UILabel m_addFriendButtonText;

    public void showInfo(int idx, StrangePlayerInfo info)
    {
        m_addFriendButton.isEnabled = true;
        m_addFriendButtonText.text = "添加好友";

        m_idx = idx;
        ResourceLoader.GetInstance().GetPlayerIconById(info.headIcon, m_icon);
        m_name.text = CommonFunc.GetGenderSignByCode(info.gender) + "  " + info.nickName;
        m_level.text = info.playerLevel.ToString();
        if (info.vipLevel == -1)
        {
            m_vipLevel.text = "VIP等级0";
        }
        else
        {
            m_vipLevel.text = "VIP等级" + info.vipLevel.ToString();
        }
    }

    /// <summary>
    /// 已发送申请按钮处理
    /// </summary>
    public void alreadyApply()
    {
        m_addFriendButton.isEnabled = false;
        m_addFriendButtonText.text = "已申请";
    }
}
