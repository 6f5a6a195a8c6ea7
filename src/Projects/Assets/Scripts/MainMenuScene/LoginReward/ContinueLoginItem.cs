/*
 * Sets up one card in the consecutive-login reward row. Day numbers above 5 are shown as day 5,
 * both in the label and in the icon name. The card matching loginDays is enlarged and given the
 * highlighted background. The fifth card is also highlighted for any loginDays of 5 or more. For
 * example, dayNo 7 with loginDays 6 becomes card 5 and is highlighted.
 */
using UnityEngine;

public class ContinueLoginItem : MonoBehaviour {

    public UILabel m_dayNo;
    public UILabel m_rewardDesc;
    public UISprite m_reward;
    public Transform m_goGetAwardButton;
    public UISprite bg;

    public void init(string prizeName, int dayNo,int loginDays)
    {
        int no = Mathf.Min(dayNo, 5);
        m_rewardDesc.text = prizeName;
		m_dayNo.text = no.ToString();
		m_reward.spriteName = "LoginReward_Icon_0" + no;
		m_reward.MakePixelPerfect();
        // The first overload shows the claim button only on the highlighted card. Every other card
        // hides the button and destroys the collider on the button's parent.
        if(no == loginDays ||(no == 5 && loginDays >=5))
        {
            bg.transform.localScale = new Vector3(124, 154, 1);
            m_goGetAwardButton.gameObject.SetActive(true);
			bg.spriteName = "LoginReward_Image_2";
        }else{
            m_goGetAwardButton.gameObject.SetActive(false);
            Destroy(m_goGetAwardButton.parent.collider);
			bg.spriteName = "LoginReward_Image_1";
        }
    }

    public void init(string prizeName, int dayNo, int loginDays, int localAward)
    {
        int no = Mathf.Min(dayNo, 5);
        m_rewardDesc.text = prizeName;
        m_dayNo.text = no.ToString();
        m_reward.spriteName = "LoginReward_Icon_0" + no;
        m_reward.MakePixelPerfect();
        // The second overload never shows the claim button and always removes the collider. It
        // only applies the highlight.
        m_goGetAwardButton.gameObject.SetActive(false);
        Destroy(m_goGetAwardButton.parent.collider);
        if (no == loginDays || (no == 5 && loginDays >= 5))
        {
            bg.transform.localScale = new Vector3(124, 154, 1);
            bg.spriteName = "LoginReward_Image_2";
        }
        else
        {
            bg.spriteName = "LoginReward_Image_1";
        }

    }

}
