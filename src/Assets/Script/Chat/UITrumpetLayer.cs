/*
 * Shows trumpet broadcasts one at a time on a banner. ChatroomData's change event refreshes the
 * list. The banner shows the first entry, pops it from ChatroomData and starts a timer, and Update
 * counts until that timer runs out before showing the next entry.
 */
using UnityEngine;

using System.Collections.Generic;

public class UITrumpetLayer : MonoBehaviour {
	public UILabel m_content;
	public UISprite m_bg;
	private List<ChatroomUserData> m_trumpetDataList = new List<ChatroomUserData>();
	/// <summary>
	/// A value of -1 means no entry is being shown. A positive value is the number of seconds the
	/// current entry stays up.
	/// </summary>
	private float m_existTime = -1.0f;
	private float m_deltaTime;
	// Use this for initialization

	void Start () {
		ChatroomData.getInstance().m_OnTrumpetChatListChange += TrumpetListChange;
		m_bg.gameObject.SetActive(false);
		ShowTrumpetItem();
		
		transform.localPosition = new Vector3(100000, 200000, 0);
	}
	
	void OnDestroy ()
	{
		ChatroomData.getInstance().m_OnTrumpetChatListChange -= TrumpetListChange;
	}

	private void ShowTrumpetItem()
	{
		if (m_trumpetDataList == null)
		{
			m_content.text = string.Empty;
			m_bg.gameObject.SetActive(false);
			return;
		}
		
		if (m_trumpetDataList.Count > 0)
		{
			m_content.text = m_trumpetDataList[0].content;
			m_bg.gameObject.SetActive(true);
			
			ChatroomData.getInstance().PopTrumpetDataList(0);
			
			// The count is read after PopTrumpetDataList(0). A count of 0 or 1 gives 10 seconds,
			// and 2 or more gives 5 seconds.
			if (m_trumpetDataList.Count < 2)
			{
				m_existTime = 10.0f;
			}
			else
			{
				m_existTime = 5.0f;
			}		
		}
		else
		{
			m_content.text = string.Empty;
			m_bg.gameObject.SetActive(false);
		}
	}
	
	private void TrumpetListChange()
	{
		m_trumpetDataList = ChatroomData.getInstance().getChatListByType((byte)ChatroomData.CHANNEL_TYPE_TRUMPET);
		
		// A new entry is shown at once only when the banner is idle. Otherwise it waits for the
		// current timer to run out.
		if (m_existTime < 0.0f)
		{
			ShowTrumpetItem();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (m_existTime > 0.0f)
		{
			m_deltaTime += Time.deltaTime;
			if (m_deltaTime > m_existTime)
			{
				m_deltaTime = 0.0f;
				m_existTime = -1.0f;
				ShowTrumpetItem();
			}
		}
	}
}
