/*
 * Fills a friend row: the player icon from headIcon, the level, and the gender sign followed by a
 * space and the nickname.
 */
using UnityEngine;

public class UIChatroomFriendListItem : MonoBehaviour {
    public UIIconManager m_PlantIcon;
    public UILabel m_Level;
    public UILabel m_SexAndName;

    public void SetInfo(FriendInfo friendInfo) {
        this.m_PlantIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_PLAYER, friendInfo.headIcon);
        this.m_Level.text = "" + friendInfo.playerLevel;
        this.m_SexAndName.text = CommonFunc.GetGenderSignByCode(friendInfo.gender) + " " + friendInfo.nickName;
    }
}
