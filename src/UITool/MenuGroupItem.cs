/*
 * Represents one button in a MenuGroup and shows it as selected or unselected. It does this by
 * toggling sprites, tinting an optional sprite, texture and label, optionally spawning a selection
 * animation, and optionally running scale and position tweens. Comparing m_index with the group's
 * current selection decides the look at Start and on each refresh. OnClick hands the selection to
 * the group, whose SelectItem resets the previously selected item through SelectOther.
 */
using UnityEngine;

public class MenuGroupItem : MonoBehaviour
{
    public GameObject m_selectSprite;
    public GameObject m_unselectSprite;
    public UISprite m_colorSprite;
    public MenuGroup m_menuGroup;
    /// <summary>
    /// Must equal this item's position in the group's list, for both refreshes and clicks.
    /// </summary>
    public int m_index;
    /// <summary>
    /// Turns on the grow and shrink tweens.
    /// </summary>
    public bool mScaleChange = false;
    /// <summary>
    /// When set, clicks that pass the checks do nothing.
    /// </summary>
    public bool mNoPress = false;
    /// <summary>
    /// When set, a click only notifies the target, without changing the selection.
    /// </summary>
    public bool mJustCanClick = false;
    public bool mAlignBaseLine = false;

    public Color m_selectColor = Color.white;
    public Color m_unselectColor = new Color(0.5f, 0.5f, 0.5f);
    public UITexture m_colorTexture;
    public UILabel m_colorLabel;
    public bool mShowSelectAnimation = false;
    private GameObject m_selectAnimObject = null;

	private TweenScale m_scale;
    private TweenPosition m_pos;
    
    void Start()
    {
        MenuItemRefresh();
    }

    // 刷新选中或非选中状态
    public void MenuItemRefresh()
    {
        if (m_index == m_menuGroup.m_currentSelectItem)
        {
            SelectThis();
        }
        else
        {
            SelectOther();
        }
    }

    /// <summary>
    /// The veto delegate runs first. A repeat click on the selected item is then ignored, except at
    /// index 0 or when m_sameSendMessage is set; in those cases SelectItem just resends the
    /// message.
    /// </summary>
    void OnClick()
    {
        if (m_menuGroup.m_OnChangeBefore != null)
        {
            if (m_menuGroup.m_OnChangeBefore())
            {
                return;
            }
        }
        if (getIndex() != 0 && !m_menuGroup.m_sameSendMessage) {
            if (m_menuGroup.GetSelectItem() == getIndex()) {
                return;
            }
        }
        
        if (mJustCanClick)
        {
            m_menuGroup.SendMessageToTarget(m_index);
        }
        else if (!mNoPress)
        {
            SelectThis();
            m_menuGroup.SelectItem(m_index);
        }
    }

    void UnSelectSprite()
    {
        if (m_unselectSprite != null)
        {
            m_unselectSprite.SetActive(false);
        }
    }

    /// <summary>
    /// Despite its name, this applies the unselected look: it hides the select sprite, applies the
    /// unselected colour, removes the animation and shrinks the item.
    /// </summary>
    void SelectSprite()
    {
        if (null != m_selectSprite)
        {
            m_selectSprite.SetActive(false);
        }
        if (null != m_colorSprite)
        {
            m_colorSprite.color = m_unselectColor;
        }
        if (null != m_colorTexture)
        {
            m_colorTexture.color = m_unselectColor;
        }
        if (null != m_colorLabel)
        {
            m_colorLabel.color = m_unselectColor;
        }
        if (mShowSelectAnimation)
        {
            if (null != m_selectAnimObject)
            {
                Destroy(m_selectAnimObject);
                m_selectAnimObject = null;
            }
        }
        StartSmall();
    }
    
    /// <summary>
    /// Applies the selected look. The select animation prefab is created once and kept until
    /// SelectSprite destroys it.
    /// </summary>
    public void SelectThis()
    {
        if (null != m_selectSprite)
        {
            m_selectSprite.SetActive(true);
        }
        if (null != m_colorSprite)
        {
            m_colorSprite.color = m_selectColor;
        }
        if (null != m_colorTexture)
        {
            m_colorTexture.color = m_selectColor;
        }
        if (null != m_colorLabel)
        {
            m_colorLabel.color = m_selectColor;
        }
        if (mShowSelectAnimation)
        {
            if (null == m_selectAnimObject)
            {
                m_selectAnimObject = CommonFunc.CreateGameObjectByPath("Prefab/Common/List/SelectAnim", transform, Vector3.zero);
                m_selectAnimObject.transform.localScale = new Vector3(100, 100, 1);
            }
        }
        StartBig();
        UnSelectSprite();
    }

    /// <summary>
    /// Skipped while any scale tween exists, or when the x scale is already exactly 1.1. It grows
    /// from 1 to 1.1 over 0.2 s, and TweenFinish then removes the tween so the next change can
    /// start. With mAlignBaseLine it also moves y from 22.6 to 35.1 and z from 0 to -10.
    /// </summary>
    void StartBig() {
        if (!mScaleChange) return;
        if (null != m_scale) return;
        if (transform.localScale.x == 1.1f) return;
        m_scale = gameObject.AddComponent<TweenScale>();
		m_scale.callWhenFinished = "TweenFinish";
		m_scale.eventReceiver = gameObject;
		m_scale.from = new Vector3(1, 1, 1);
		m_scale.to = new Vector3(1.1f, 1.1f, 1.1f);
		m_scale.duration = 0.2f;

        if (mAlignBaseLine) {
            m_pos = gameObject.AddComponent<TweenPosition>();
            m_pos.callWhenFinished = "TweenPosFinish";
            m_pos.eventReceiver = gameObject;
            m_pos.from = new Vector3(transform.localPosition.x, 22.6f, 0);
            m_pos.to = new Vector3(transform.localPosition.x, 35.1f, -10);
            m_pos.duration = 0.2f;
        }
    }

    void StartSmall() {
        if (!mScaleChange) return;
        // While a grow tween is still running, this returns without starting the shrink.
        if (null != m_scale) return;
        if (transform.localScale.x == 1.0f) return;
		m_scale = gameObject.AddComponent<TweenScale>();
		m_scale.callWhenFinished = "TweenFinish";
		m_scale.eventReceiver = gameObject;
		m_scale.to = new Vector3(1, 1, 1);
		m_scale.from = new Vector3(1.1f, 1.1f, 1.1f);
		m_scale.duration = 0.2f;

        if (mAlignBaseLine) {
            m_pos = gameObject.AddComponent<TweenPosition>();
            m_pos.callWhenFinished = "TweenPosFinish";
            m_pos.eventReceiver = gameObject;
            m_pos.from = new Vector3(transform.localPosition.x, 35.1f, -10);
            m_pos.to = new Vector3(transform.localPosition.x, 22.6f, 0);
            m_pos.duration = 0.19f;//与旁边保持一致
        }
    }

    /// <summary>
    /// Removes the finished position tween, mirroring what TweenFinish does for the scale tween.
    /// </summary>
    void TweenPosFinish() {
        if (null != m_pos) {
            Destroy(m_pos);
            m_pos = null;
        }
    }

	void TweenFinish() {
		Destroy(m_scale);
		m_scale = null;
	}

    /// <summary>
    /// Shows the unselect sprite first, then applies the rest of the unselected look.
    /// </summary>
    public void SelectOther()
    {
        if (m_unselectSprite != null)
        {
            m_unselectSprite.SetActive(true);
        }
        SelectSprite();
    }

    public void setIndex(int index)
    {
        m_index = index;
    }

    public int getIndex()
    {
        return m_index;
    }
}
