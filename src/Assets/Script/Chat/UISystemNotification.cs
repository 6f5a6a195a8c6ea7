/*
 * Scrolls system announcements from ChatroomData across a label, one at a time, in a loop.
 * startMove resets the label, shows the current announcement, waits two seconds, and then sets up
 * a TweenPosition. onTweenEnd destroys that tween, moves to the next index and starts startMove
 * again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UISystemNotification : MonoBehaviour {
	public UILabel m_text;
	private List<SimpleString> m_notificationList;
	private int m_NotificationIndex;
	private Vector3 m_textOriginalPos;
	// Use this for initialization
	void Start () {
		m_notificationList = ChatroomData.getInstance().GetAnnounceList();
		// The starting position is saved so that each cycle can put the label back before
		// tweening.
		m_textOriginalPos = new Vector3(m_text.gameObject.transform.localPosition.x, m_text.gameObject.transform.localPosition.y, m_text.gameObject.transform.localPosition.z);
		if(m_notificationList.Count > 0)
		{
			showNotification();
		}
	}
	
	public void showNotification()
	{
		m_NotificationIndex = 0;
		StartCoroutine("startMove");
	}
	
	void OnDestroy ()
	{
		StopCoroutine("startMove");
	}
	
	IEnumerator startMove()
	{
		m_text.transform.localPosition = new Vector3(m_textOriginalPos.x, m_textOriginalPos.y, m_textOriginalPos.z);
		m_text.text = "[ffff00]【系统公告】[-]" + m_notificationList[m_NotificationIndex].m_str;
		yield return new WaitForSeconds(2);
		TweenPosition tmpTweenPosition = m_text.gameObject.GetComponent<TweenPosition>();
		if(tmpTweenPosition == null)
		{
			m_text.gameObject.AddComponent<TweenPosition>();
			tmpTweenPosition = m_text.gameObject.GetComponent<TweenPosition>();
		}
		else
		{
			tmpTweenPosition.Reset();
		}
		tmpTweenPosition.from = new Vector3(m_textOriginalPos.x, m_textOriginalPos.y, m_textOriginalPos.z);
		// The label moves left by its own scaled width, so the text slides out past where it
		// started.
		tmpTweenPosition.to	= new Vector3(m_textOriginalPos.x - m_text.relativeSize.x * m_text.transform.localScale.x, m_textOriginalPos.y, m_textOriginalPos.z);
		tmpTweenPosition.eventReceiver = gameObject;
		tmpTweenPosition.callWhenFinished = "onTweenEnd";
		// The duration uses integer division, so a scaled width of 500 gives 500/40 = 12 seconds.
		tmpTweenPosition.duration = (int)(m_text.relativeSize.x * m_text.transform.localScale.x) / 40;
		m_text.transform.localPosition = new Vector3(m_textOriginalPos.x, m_textOriginalPos.y, m_textOriginalPos.z);
	}
	
	void onTweenEnd(UITweener tween)
	{
		// Destroying the tween lets the next cycle add a fresh one instead of reusing the finished
		// one.
		GameObject.Destroy(tween);
		// The index wraps to zero after the last item. With three announcements it goes 0, 1, 2,
		// 0.
		if(m_NotificationIndex < m_notificationList.Count - 1)
		{
			m_NotificationIndex++;
		}
		else
		{
			m_NotificationIndex = 0;
		}
		StartCoroutine("startMove");
	}
}
