/*
 * Buffers incoming scroll messages for display in one shared instance and stamps each with its
 * local arrival time. Add and the getter share one lock, and Add trims the oldest items so that a
 * batch fits the limit of 20.
 */
using System;
using System.Collections.Generic;

public class ScrollMsgData
{
	//单例
	private static ScrollMsgData m_instance = null;
	//走马灯队列最大数量
	private int SCROLL_MSG_MAX_NUM = 20;
	//滚动公告的锁
	private object m_scorllMsgLock = new object();
	//滚动公告的信息
	private List<ScrollMsgDataItem> m_scrollMsgDataList = new List<ScrollMsgDataItem>();
	
	public ScrollMsgData()
	{

	}
	
	//获取单例
	public static ScrollMsgData getInstance()
	{
		//不存在则创建
		if (m_instance == null)
		{
			m_instance = new ScrollMsgData();
		}
		
		return m_instance;
	}


	

	public void Add(List<ScrollMsgInfo> scrollMsgList)
	{
		lock(m_scorllMsgLock)
		{
			// Drops just enough of the oldest items for the new batch to fit within 20: 18 held
			// plus 5 new gives 3 removed. If a batch alone exceeds 20, removals stop once the list
			// is empty and the whole batch is still added.
			int num = m_scrollMsgDataList.Count + scrollMsgList.Count - SCROLL_MSG_MAX_NUM;
			for (int i = 0; i < num; i++)
			{
				if (m_scrollMsgDataList.Count > 0)
					m_scrollMsgDataList.RemoveAt(0);
			}
			
			for (int jj = 0; jj < scrollMsgList.Count; jj++)
			{
				ScrollMsgDataItem item;
				item = new ScrollMsgDataItem();
				item.msgInfo = scrollMsgList[jj];
				DateTime dateTime = DateTime.Now;

				item.recvTime = CommonFunc.GetXXFormat(dateTime.Hour) + ":"
					   + CommonFunc.GetXXFormat(dateTime.Minute) + ":"
						   + CommonFunc.GetXXFormat(dateTime.Second);
				//添加到队列
				m_scrollMsgDataList.Add(item);
			}
		}
	}

	//获取滚屏公告
	public List<ScrollMsgDataItem> getScrollMsgDataList()
	{
		lock(m_scorllMsgLock)
		{
			// Returns the live list, so callers read it outside the lock.
			return m_scrollMsgDataList;
		}
	}
}
