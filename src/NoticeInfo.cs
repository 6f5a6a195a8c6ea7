/*
 * Fills one notice page: the time text goes to m_title and the content to m_content.
 */
using UnityEngine;

public class NoticeInfo : MonoBehaviour {

	public	UILabel		m_title;
	public	UILabel		m_content;

	public void SetNoticeInfo( string time, string content)
	{
		m_title.text = time;
		m_content.text = content;
	}
}
