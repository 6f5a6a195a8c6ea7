/*
 * Shows a titled instruction popup. On Start it registers for back-key handling and on a special
 * common layer, and OnDestroy removes both, so the back key, Exit and Comfirm only need to destroy
 * the object.
 */
using UnityEngine;

public class UIInstructionLayer : BackDeal
{
	public UILabel m_title;
	public UISprite m_titleBg;
	public UILabel m_content;
	public bool  m_contentInCenter;


    public void SetInfo(string title, string content)
    {
		// Centring is applied but never undone, so the pivot from the prefab stays when the flag
		// is off.
		if(m_contentInCenter)
		{
			m_content.pivot = UIWidget.Pivot.Center;
		}
        m_title.text = title;
        m_content.text = content;

        SetTitleBackground();
    }

    private void SetTitleBackground()
    {
        // The background is 80 units wider than the measured title and 30 high; a 120-wide title
        // gives 200 by 30.
        m_titleBg.gameObject.transform.localScale = new Vector3(CommonFunc.GetLabelXLength(m_title) + 80, 30, 1);
    }

    void Start()
    {
        //设置退出事件处理
        BackDealManager.getInstance().Add(this);


        //为了防止layer couldnot clicked
        LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject,true);

    }
    void Comfirm(GameObject item)
    {
        GameObject.Destroy(gameObject);
    }
    void OnDestroy()
    {
        BackDealManager.getInstance().Del(this);
        LayerManager.removeOnSpeicalCommonLayer(gameObject );
    }
    public override void DealBackKey()
    {
        Exit(null);
    }
    void Exit(GameObject item)
    {
        GameObject.Destroy(gameObject);
    }
   
    
}
