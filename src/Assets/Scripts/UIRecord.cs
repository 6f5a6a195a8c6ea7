/*
 * Forwards message text to two scrolling label components, running each AddLabel coroutine on this
 * object. The world list is set to three scroll entries first, and a single self message is
 * wrapped in a list.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIRecord : MonoBehaviour 
{
	public UIScrollLabel m_worldScrollMsgList;
	public UIAddScrollLabel m_selfScrollMsgList;
	
	public void SetWorldScrollMsgList(List<string> scrollMsgList)
	{
		m_worldScrollMsgList.SetScrollNum(3);
		StartCoroutine(m_worldScrollMsgList.AddLabel(scrollMsgList));
	}
	
	public void SetSelfScrollMsg(string text)
	{	
		List<string> temp = new List<string>();
		temp.Add(text);
		StartCoroutine(m_selfScrollMsgList.AddLabel(temp));
	}
	
	public void SetSelfScrollMsg(List<string> textList)
	{	
		StartCoroutine(m_selfScrollMsgList.AddLabel(textList));
	}
}
