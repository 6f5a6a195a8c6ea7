/*
 * Popup listing the friends returned by FriendData.getIsOlineFriendInfo. Start registers the back
 * key and the special layer, and OnDestroy undoes both. Each friend gets a row that is registered
 * with the grid's MenuGroup under its list index. OnFriendItem maps that index back to the list,
 * raises m_FriendItemClick with the nickname and closes the popup.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIChatroomFriendListLayer : BackDeal{
	public UIGrid m_FriendListParent;
    private List<FriendInfo> m_friendInfoList;
    public event FriendItemClick m_FriendItemClick;
    public delegate void FriendItemClick(string friendName);

	void Start()
	{
		BackDealManager.getInstance().Add(this);
		LayerManager.getInstance().addOnSpeicalCommonLayer(this.gameObject, true);
		
		this.ShowChatroomFriendList();
	}
	
	/// <summary>
	/// The back key closes the popup the same way as the exit button.
	/// </summary>
	public override void DealBackKey()
	{
		this.OnExit(null);
	}
	
	private void OnExit(GameObject item)
	{
		GameObject.Destroy(this.gameObject);
	}

    void OnDestroy()
    {
        LayerManager.removeOnSpeicalCommonLayer(this.gameObject);
        BackDealManager.getInstance().Del(this);
    }

    public void ShowChatroomFriendList()
    {
        m_friendInfoList = FriendData.getInstance().getIsOlineFriendInfo();
        Transform tfParent = m_FriendListParent.transform;
        for (int i = 0; i < m_friendInfoList.Count;i++ )
        {
            GameObject friendItem = CommonFunc.CreateGameObjectByPath("Prefab/ChatRoom/UIChatroomFriendListItem", tfParent, new Vector3(0, 0, -2));
            UIChatroomFriendListItem chatroomFriendListItem = friendItem.GetComponent<UIChatroomFriendListItem>();
            chatroomFriendListItem.SetInfo(m_friendInfoList[i]);
            MenuGroup menuGroup = m_FriendListParent.GetComponent<MenuGroup>();
            // Index i matches the friend's position in m_friendInfoList, which OnFriendItem relies
            // on.
            menuGroup.AddMenuGroupItemByIdx(friendItem, i);
        }
        m_FriendListParent.Reposition();
    }

    private void OnFriendItem(int idx)
    {
        m_FriendItemClick(m_friendInfoList[idx].nickName);
        GameObject.Destroy(this.gameObject);
    }
}
