/*
 * Shows one prize as a text label and an icon sprite.
 */
using UnityEngine;

public class AwardPrizeNode : MonoBehaviour {
    public UILabel m_name = null;
    public UISprite m_icon = null;

    /// <summary>
    /// The label reads name, two spaces, x and the count, so ("Gold", 3, 12) gives "Gold  x 3" and
    /// the sprite name "12".
    /// </summary>
    public void SetPrizeItem(string name,int num, int prizeIconId) {
        m_name.text = name +"  x " + num.ToString();
        m_icon.spriteName = prizeIconId.ToString();
    }
    

    string GetPrizeIcon(int prizeId) {
        if (prizeId * 100 == 100) {
            return "100";
        } else if (prizeId*100 == 200) {
            return "200";
        } else if (prizeId*100 == 300) {
            return "300";
        } else if (prizeId * 100 == 400) {
            return "400";
        } else if (prizeId * 100 == 500) {
            return "500";
        } else {
            return "900";
        }
    }
}
