/*
 * Fills one ranking row, turning the zero-based index into the displayed rank (index 0 shows 1)
 * and showing a VIP level of -1 as 0. The board type picks the gender sign, the colour and the
 * label for tradeNum: roses sent on the male board, roses received for any other type. The
 * bracketed hex codes are NGUI colour tags, closed by [-].
 */
using UnityEngine;

public class IdolRankItem : MonoBehaviour {

    public UILabel m_rank;
    public UITexture m_icon;
    public UILabel m_name;
    public UILabel m_vipLevel;
    public UILabel m_goodSum;


    public void setInfo(int rank, int type, GoodsTradeRankInfo info)
    {
        m_rank.text = (rank + 1).ToString();
        ResourceLoader.GetInstance().GetPlayerIconById(info.headIcon, m_icon);
        if (info.vipLevel == -1)
        {
            m_vipLevel.text = "VIP等级0";
        }
        else
        {
            m_vipLevel.text = "VIP等级" + info.vipLevel.ToString();
        }
        if (type == (int)Globe.IdolRankType.RANK_BOY)
        {
            m_name.text = "♂  " + info.nickName;
            m_goodSum.text = "[00FE1E]送出玫瑰：" + info.tradeNum.ToString() + "[-]";
        }
        else
        {
            m_name.text = "♀  " + info.nickName;
            m_goodSum.text = "[FE00AD]收到玫瑰：" + info.tradeNum.ToString() + "[-]";
        }
    }
}
