/*
 * Shows a portrait and a line of text, registered as a special layer with LayerManager from Start
 * until the object is destroyed.
 */
using UnityEngine;

public class UIGuideLayer : MonoBehaviour {

    public UIIconManager m_npcIcon;
    public UILabel m_content;
   
	// Use this for initialization
	public void Start () {
        LayerManager.getInstance().addSpecialLayer(gameObject);
	}

    public void OnDestroy()
    {     
        LayerManager.removeSpecialLayer(gameObject);
    }
    public void SetInfo(int npcId,string content)
    {
        // An npcId of 0 shows the player's own head icon at scale 1.3; any other id shows that
        // NPC's portrait at 1.2.
        if (npcId == 0)
        {
            npcId = UserData.GetInstance().GetPlayerInfo().headIcon;
            m_npcIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_PLAYER_PORTRAIT, npcId);
            m_npcIcon.MakePerfectAndScale(1.3f);
        }
        else
        {
            m_npcIcon.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_NPC_PORTRAIT, npcId);
            m_npcIcon.MakePerfectAndScale(1.2f);
        }
        m_content.text = content;
    }
    public void destroy()
    {
        Destroy(gameObject);
    }
}
