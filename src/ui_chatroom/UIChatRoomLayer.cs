/*
 * Full chat room window: it joins the special layer in Start and leaves it in OnDestroy, and the
 * trumpet panel stays hidden until OnTrumpet. The friend button opens a friend list once, and
 * choosing a friend selects the private channel and passes the nickname to the private chat panel.
 * Exit finds the overlay by its object name, calls ShowContent(false) on it, then destroys this
 * window.
 */
using UnityEngine;

public class UIChatRoomLayer : MonoBehaviour
{
    /// <summary>
    /// Channel indices passed to the MenuGroup; private is 2.
    /// </summary>
    public static int CHAT_CHANNEL_WORLD = 0;
    public static int CHAT_CHANNEL_SYSTEM = 1;
    public static int CHAT_CHANNEL_PRIVATE = 2;
    public GameObject m_trumpetPanel;
    public MenuGroup m_parent;
    public UIPrivateChatPanel m_UIPrivateChatPanel;
    private UIChatroomFriendListLayer m_UIChatroomFriendListLayer;

    void Start()
    {
		LayerManager.getInstance().addOnSpeicalCommonLayer(this.gameObject, true);

		m_trumpetPanel.SetActive(false);
    }

    void OnDestroy()
    {
        LayerManager.removeOnSpeicalCommonLayer(this.gameObject);
    }

    void Update()
    {
    }

    private void OnFriendItemClick(string nickName)
    {
        m_parent.SelectItem(UIChatRoomLayer.CHAT_CHANNEL_PRIVATE);
        m_parent.SetNewSelectItem(UIChatRoomLayer.CHAT_CHANNEL_PRIVATE);
        m_UIPrivateChatPanel.DesiceNickName2(nickName);
    }

    private void ChatChannelChange(int idx)
    {
        if (idx == UIChatRoomLayer.CHAT_CHANNEL_WORLD)
        {
			
        }
        else if (idx == UIChatRoomLayer.CHAT_CHANNEL_SYSTEM)
        {
			
        }
        else if (idx == UIChatRoomLayer.CHAT_CHANNEL_PRIVATE)
        {
        }
    }

    private void OnFriend(GameObject item)
    {
        UnityEngine.Debug.Log("OnFriend");
        // After the list layer destroys itself the reference compares equal to null under Unity's
        // rules, so the next click opens a new list.
        if (this.m_UIChatroomFriendListLayer == null)
        {
            GameObject go = CommonFunc.CreateGameObjectByPath("Prefab/ChatRoom/UIChatroomFriendListLayer", null, new Vector3(0, 0, -2));
            m_UIChatroomFriendListLayer = go.GetComponent<UIChatroomFriendListLayer>();
            // Subscribed once per created list; the list raises this before destroying itself.
            m_UIChatroomFriendListLayer.m_FriendItemClick += OnFriendItemClick;
        }
    }
	
	private void SetInfo(int depth)
	{
		// Sets the depth of the first camera found on this object or its children.
		Camera cam = this.gameObject.transform.GetComponentInChildren<Camera>();
		cam.depth = depth;
	}
	
	private void OnTrumpet(GameObject item)
	{
		m_trumpetPanel.SetActive(true);
	}

    private void OnExit(GameObject item)
    {
        //规定小喇叭已经改为冒泡了，不能关掉
        GameObject chatJustShowLayer = GameObject.Find("UIChatRoomJustShowLayer");
        // The overlay is looked up by object name; if none is found, the window simply closes.
        if (chatJustShowLayer != null)
        {
            UIChatRoomJustShowLayer chatJustShow = chatJustShowLayer.GetComponent<UIChatRoomJustShowLayer>();
            if (chatJustShow != null)
            {
                chatJustShow.ShowContent(false);
            }
        }

        Destroy(this.gameObject);
    }
}
