/*
 * Shows a lottery's diamond cost and its lowest and highest possible diamond winnings as plain
 * numbers.
 */
using UnityEngine;

public class UIDiamondLotteryInfo : MonoBehaviour {
    
    public UILabel m_needDiamond = null;
    public UILabel m_needDiamond2 = null;

    public UILabel m_lowGetDiamond = null;
    public UILabel m_highGetDiamond = null;

	void Start () {
	
	}
    /// <summary>
    /// Concatenating with string.Empty gives decimal text, and the cost appears on two labels, so
    /// SetInfo(50, 10, 200) writes 50 twice.
    /// </summary>
    public void SetInfo(int needDiamond,int lowGetDiamond,int highGetDiamond) {
        m_needDiamond.text = string.Empty+needDiamond;
        m_needDiamond2.text = string.Empty + needDiamond;
        m_lowGetDiamond.text = string.Empty + lowGetDiamond;
        m_highGetDiamond.text = string.Empty + highGetDiamond;
    }
	void Update () {
	
	}
}
