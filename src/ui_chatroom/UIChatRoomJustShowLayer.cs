/*
 * Compact world-chat overlay with an expanded view and a collapsed view. The static m_isExpand
 * keeps the chosen view across instances. Update accumulates time, and once a second has passed it
 * asks RefreshData to rebuild the items. The rebuild happens only when new world data is flagged
 * and both the expanded view and the parent are active, and only a rebuild resets the timer.
 * Clicking an item, or ChatroomShow, opens the full UIChatRoomLayer unless a guide is running.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIChatRoomJustShowLayer : MonoBehaviour
{
    /// <summary>
    /// Static, so a newly created overlay opens in the last chosen view.
    /// </summary>
    private static bool m_isExpand = true;

    public Transform m_chatRoomItemParent;
 
    public GameObject m_parent;
	public GameObject m_Expand;//伸缩
	public GameObject m_NotExpand;
	public UIAnchor m_parentPosAnchor;
	private float m_deltaTime = 0.0f;
	

	/// <summary>
	/// true hides both views; false shows the view that matches m_isExpand and attempts a refresh.
	/// </summary>
	public void ShowContent(bool notShowAll)
	{
		if (notShowAll)
		{
			m_Expand.SetActive(false);
			m_NotExpand.SetActive(false);
		}
		else
		{
			if (m_isExpand)
			{
				m_Expand.SetActive(true);
				m_NotExpand.SetActive(false);
			}
			else
			{
				m_Expand.SetActive(false);
				m_NotExpand.SetActive(true);
			}
			RefreshData(false);
		}
	}

    private void Start()
    {
        ShowContent(false);
		
		this.transform.localPosition = new Vector3(200000, 200000, 0);
		// The forced first build runs even though the ShowContent call above may have skipped its
		// own refresh.
		this.RefreshData(true);
		Camera cam = this.gameObject.GetComponentInChildren<Camera>();
		// Sets the overlay camera's draw depth to 30.
		cam.depth = 30;
	}

    private void RefreshData(bool init)
    {
		if (init || (ChatroomData.getInstance().m_worldChatDataNewInShow && m_Expand.activeSelf && m_parent.activeSelf))
		{
			List<ChatroomUserData> rechargeChatroomList = ChatroomData.getInstance().getChatListByType((byte)ChatroomData.CHANNEL_TYPE_WORLD);

			// Every rebuild clears all items first, so the list always mirrors the current world
			// channel data.
			CommonFunc.DestroyAllChild(m_chatRoomItemParent);

			for(int i = 0;i < rechargeChatroomList.Count;i++)
			{
				// Text messages use the plain item with errInfo appended; emotion messages use the
				// emotion prefab, with this object passed in and the nickname cleared.
				if (!ChatroomData.getInstance().IsEmotion(rechargeChatroomList[i].content))
				{
					GameObject chatRoom = CommonFunc.CreateGameObjectByPath("Prefab/ChatRoom/UIChatRoomWorldJustShowItem", m_chatRoomItemParent, new Vector3(0, 0, -2));
					chatRoom.name = ChatroomData.getInstance().GetSortDataListName(i);
					
					UIChatRoomWorldJustShowItem emotionItem = chatRoom.GetComponent<UIChatRoomWorldJustShowItem>();
					emotionItem.SetInfo(rechargeChatroomList[i].content + rechargeChatroomList[i].errInfo);
				}
			else
			{
				GameObject chatRoom = CommonFunc.CreateGameObjectByPath("Prefab/ChatRoom/UIChatRoomChatListEmotionItem", m_chatRoomItemParent, new Vector3(0, 0, -2));
				chatRoom.name = ChatroomData.getInstance().GetSortDataListName(i);
				
				UIChatRoomChatListEmotionItem emotionItem = chatRoom.GetComponent<UIChatRoomChatListEmotionItem>();
				emotionItem.SetInfo(rechargeChatroomList[i].content, rechargeChatroomList[i].errInfo, this.gameObject);
				
				ChatMsgInfo ctrTmp = chatRoom.GetComponent<ChatMsgInfo>();
				ctrTmp.m_nickName = string.Empty;
			}
		}

		UITable tb = m_chatRoomItemParent.GetComponent<UITable>();
		tb.Reposition();

		// Resetting the timer and clearing the new-data flag here ends the once-a-second attempts
		// until new data arrives.
		m_deltaTime = 0;
		ChatroomData.getInstance().m_worldChatDataNewInShow = false;

		}

    }

    /// <summary>
    /// Clicking an emotion item opens the full chat room.
    /// </summary>
    private void ChatRoomChatListEmotionItemClick(GameObject item)
    {

		ShowChatroomMore(item);
	}
	
	void Update()
	{
		m_deltaTime += Time.deltaTime;
		if (m_deltaTime >= 1.0f)
		{
			RefreshData(false);
		}
	}

    private void OnExit()
    {
        // Chooses the collapsed view from now on, across instances too.
        m_isExpand = false;
        ShowContent(false);
    }

    private void OnDestroy()
    {
    }
	
	private void ChatroomShow(GameObject item)
	{
        if(!GuideManager.getInstance().IsGuidingState())
        {
            // Expanded is chosen again for when the overlay is shown later, while
            // ShowContent(true) hides both views under the full chat room.
            m_isExpand = true;

            ShowContent(true);
            GameObject go = CommonFunc.CreateGameObjectByPath("Prefab/ChatRoom/UIChatRoomLayer", null, new Vector3(0, 0, -2));
            go.name = "UIChatRoomLayer";
        }
	}
	
	public void init(bool isFrom3D)
	{
    	// The anchor is enabled only when isFrom3D is true; otherwise its state is left as it is.
    	if (!isFrom3D) return;
		this.m_parentPosAnchor.enabled = true;
	}

    private void ShowChatroomMore(GameObject item)
    {
        if (!GuideManager.getInstance().IsGuidingState())
        {
            m_isExpand = true;
            ShowContent(true);
            GameObject go = CommonFunc.CreateGameObjectByPath("Prefab/ChatRoom/UIChatRoomLayer", null, new Vector3(0, 0, -2));
            go.name = "UIChatRoomLayer";
        }
	}
}
