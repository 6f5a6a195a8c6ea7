/*
 * Plays the flight of a cut result from the cut tool to either the coin spot or the gem grid and
 * announces its end. SetAnimDst sets the tip text, creates a UICutGemMoveLayer and sets its tween
 * endpoints. Each endpoint goes through screen space from the camera above this object to the move
 * layer's own camera. TweenPositionEnd destroys the card, clears the tip and raises m_AnimEnd,
 * which UICutGemLayer uses to add the new gem and apply the balance.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// 二类动画，抽到矿车(freetime为0)或者不是
/// 公里宝石，
/// </summary>
public class UICutGemResultAnimManager : MonoBehaviour
{
    public GameObject m_Anim;
    public UILabel m_tip;
    //只是一个显示用的容器，用y动画的结束
    private GameObject m_AnimShow;
    public Transform m_CoinPos;
    public Transform m_GemGrid;

    private Camera m_Camera;

    public delegate void AnimEnd();
    public event AnimEnd m_AnimEnd;

    /// <summary>
    /// Lazily finds the first Camera among this object's parents and caches it.
    /// </summary>
    private Camera GetCamera()
    {
        if (m_Camera == null)
        {
            m_Camera = NGUITools.FindInParents<Camera>(gameObject);
        }
        return m_Camera;
    }
	/// <summary>
	/// Clears the tip so no result text shows before the first flight.
	/// </summary>
	void Start () 
    {
        //结果先清空
        m_tip.text = string.Empty;
	}
    //缓存一些列矿石
    /// <summary>
    /// pos 0表示金币，1表示矿脉
    /// </summary>
    public void SetAnimDst(List<PlayerGemstoneDetailInfo> playerGemstoneDetailInfoList, GemstoneInfo gemstoneInfo, Transform src,int pos)
    {
        if (gemstoneInfo.gemType != UICutGemDataManager.GEM_TYPE_ABANDONED_MINE && playerGemstoneDetailInfoList.Count == 0)
        {
            return;
        }
        m_tip.text = "获得" + gemstoneInfo.gemName;
        m_AnimShow = CommonFunc.CreateGameObjectByPath("Prefab/CutGem/UICutGemMoveLayer", null, Vector3.one);
        UICutGemMoveLayer moveLayer = m_AnimShow.GetComponent<UICutGemMoveLayer>();
        // An abandoned mine is shown from its GemstoneInfo; any other result is shown from the
        // first returned gem.
        if (gemstoneInfo.gemType == UICutGemDataManager.GEM_TYPE_ABANDONED_MINE)//如果返回值是矿辰的话，按照宝石id数据来
        {
            moveLayer.SetInfo(gemstoneInfo);
        }
        else
        {
            UserGemInfo userGemInfo = new UserGemInfo(playerGemstoneDetailInfoList[0]);
            moveLayer.SetInfo(userGemInfo);
        }

        // pos 0 sends the card to the coin spot; any other value sends it to the gem grid.
        Transform dstTransform = m_GemGrid;
        if (pos == 0)
        {
            dstTransform = this.m_CoinPos;
        }
        //切矿石的位置相对不准确
        Vector3 dstPos = GetCamera().WorldToScreenPoint(dstTransform.position);
        dstPos = moveLayer.m_Camera.ScreenToWorldPoint(dstPos);

        Vector3 srcPos = GetCamera().WorldToScreenPoint(src.position);
        srcPos = moveLayer.m_Camera.ScreenToWorldPoint(srcPos);

        TweenWorldPosition tp = moveLayer.m_TweenWorldPosition;
        if (tp != null)
        {
            tp.from = srcPos;
            tp.to = dstPos;
            tp.duration = 0.6f;
        }
        // TweenPositionEnd is added to the card's tween on each call, since each call creates a
        // new card.
        tp.onFinished += TweenPositionEnd;
    }
    /// <summary>
    /// Cleanup runs before m_AnimEnd is raised, so the listener sees the card already destroyed and
    /// the tip cleared.
    /// </summary>
    private void TweenPositionEnd(UITweener tweener)
    {
        Destroy(m_AnimShow);
        m_tip.text = string.Empty;

        if (m_AnimEnd != null)
        {
            m_AnimEnd();
        }
    }
}
