/*
 * Sets up a panel frame. Start points the exit button's UIButtonMessage at m_target. SetTitle
 * writes the title and sizes its background; an empty title hides the background instead.
 */
using UnityEngine;

public class WallAndCloseAndTitle : MonoBehaviour
{
	public UILabel m_title;
	public GameObject m_target;
	public UIButton m_exit;
	
	public UISprite m_titleBg;

    void Start()
    {   
        UIButtonMessage buttonMessage = m_exit.GetComponent<UIButtonMessage>();
        buttonMessage.target = m_target;
    }
    
    public void SetTitle(string title)
    {
    	if(title == string.Empty)
    	{
    		m_titleBg.gameObject.SetActive(false);
    		return;
    	}
    	
    	m_title.text = title;
    	SetTitleBackground(title);
    }
    
    public void SetTitleBackground(string title)
    {
    	// Width is the label's length plus 60, and height is fixed at 30; a label 100 long gives
    	// 160.
    	m_titleBg.gameObject.transform.localScale = new Vector3(CommonFunc.GetLabelXLength(m_title) + 60, 30, 1);
    }
    
    public void SetTitleBackgroundColor(Color color)
    {
    	m_titleBg.color = color;
    }
}
