/*
 * Shows chat text in one label; the sequence-id overload ignores the id.
 */
using UnityEngine;

public class UIChatRoomWorldJustShowItem : MonoBehaviour {
    
    public UILabel m_content;

	public void SetInfo(string content)
    {
	    m_content.text = content;		
	}
	
	public void SetInfo(string content, long sequenceId)
    {
	    m_content.text = content;		
	}
}
