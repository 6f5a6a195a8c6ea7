/*
 * Fills a friend list row with the icon, gender-marked name and level, tinting the icon gray when
 * the online flag is anything other than 1 and white otherwise.
 */
using UnityEngine;

public class FriendItem : MonoBehaviour {

    public UILabel m_name;
    public UITexture m_icon;
    public UILabel m_level;

    public void setInfo(FriendInfo info)
    {
        
        ResourceLoader.GetInstance().GetPlayerIconById(info.headIcon, m_icon);
        if (info.isOnline != 1)
        {
            m_icon.color = Color.gray;
        }
        else
        {
            m_icon.color = Color.white;
        }
        m_name.text = CommonFunc.GetGenderSignByCode(info.gender) + "  " + info.nickName;
        m_level.text = info.playerLevel.ToString();
    }
}
