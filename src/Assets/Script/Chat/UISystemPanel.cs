/*
 * Lists the most recent system scroll messages as rows in a table when the panel starts, with each
 * row's receive time put in front of its message.
 */
using UnityEngine;
using System.Collections.Generic;

public class UISystemPanel : MonoBehaviour {
	public UITable m_table;
	private int MAX_SYSTEM_SCROLLMSG_COUNT = 20;
	void Start () {
		List<ScrollMsgDataItem> scrollMsgList = ScrollMsgData.getInstance().getScrollMsgDataList();
		// Trims from the front so that only the newest 20 remain. For example, 25 entries lose the
		// first 5, and a count of 20 or less removes nothing.
		int removeCount = scrollMsgList.Count - MAX_SYSTEM_SCROLLMSG_COUNT;
		for (int i=0; i < removeCount; i++)
		{
			scrollMsgList.RemoveAt(0);
		}
		
		if (scrollMsgList.Count > 0)
		{
			for (int i=0; i < scrollMsgList.Count; i++)
			{	
				GameObject itemObj = CommonFunc.CreateGameObjectByPath("Prefab/ChatRoom/UIScrollMsgItem", m_table.transform, new Vector3(0, 0, -2.0f));
				UIScrollMsgItem itemScript = itemObj.GetComponent<UIScrollMsgItem>();
				itemScript.SetInfo(scrollMsgList[i].recvTime + scrollMsgList[i].msgInfo.scrollMsg);
			}
			m_table.repositionNow = true;
		}
	}
}
