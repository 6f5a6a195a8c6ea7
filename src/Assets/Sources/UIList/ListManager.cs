/*
 * A lazily created singleton that owns at most one UIListLayer at a time and forwards list calls
 * to it. The first ShowList instantiates the list prefab under the receiver and may push the
 * receiver onto the LayerManager normal stack. Later calls reuse that layer until DestroyList
 * tears it down and clears the reference, so the next ShowList builds a new one. Every forwarding
 * method except GetListCamera dereferences m_listLayer directly, so ShowList must run before any
 * of them.
 */
using System.Collections.Generic;
using UnityEngine;

public class ListManager
{
    static ListManager instance = null;
    /// <summary>
    /// The one list layer shared by all callers; it is null before the first ShowList and again
    /// after DestroyList.
    /// </summary>
    private UIListLayer m_listLayer = null; 
    public static ListManager getInstance()
    {
	    if (instance == null)
        {
		    instance = new ListManager();
	    }
	    return instance;
    }

    public void ShowList<T>(List<T> iconIdList, GameObject receiver, string receiveName, bool notAutoChangeDepth, int selectIndex, MenuGroup.OnChangeBefore onChangeBefore) where T : ListNode 
    {
        if (null == m_listLayer)
        {
            GameObject newObj = CommonFunc.CreateGameObjectByPath("Prefab/Common/List/UIListLayer", receiver.transform, new Vector3(100, 100, 0));
             m_listLayer = newObj.GetComponent<UIListLayer>();

            // The receiver is pushed only if it is not already the topmost normal layer, so a
            // repeated ShowList on the same receiver does not stack it twice.
            if (!LayerManager.getInstance().IsLastEqual(receiver) && !notAutoChangeDepth)
            {
                //不存在相同层才addLayer
                LayerManager.getInstance().addLayer(receiver);
            }

            // When depth handling is turned off, the receiver is never pushed, so the list camera
            // is given the fixed depth 5 instead.
            if (notAutoChangeDepth)
            {
                m_listLayer.setCameraDepth(5);
            }
        }
        m_listLayer.ShowList<T>(iconIdList, receiver, receiveName, selectIndex, onChangeBefore);
    }

    public void SetMenuGroupContentViewList(List<GameObject> goList)
    {
        m_listLayer.SetMenuGroupContentViewList(goList);
    }
    
    public void resetDragPanel()
    {
        m_listLayer.dragPanel.ResetPositionByOrigiPosition();
    }

    public void moveDragPanel(float xOffset) 
    {
        // The offset is negated, so a positive xOffset moves the drag panel to the left.
        m_listLayer.dragPanel.MoveRelative(new Vector3(-xOffset, 0, 0));
    }

    public void SetNodeItem<T>(int idx, T info) where T : ListNode
    {
        m_listLayer.SetNodeItem<T>(idx, info);        
    }

    public void DestroyList()
    {
        m_listLayer.DestroyList();
        m_listLayer = null;
    }

    public void DeleteItemByIdx(int idx)
    {
        m_listLayer.DeleteItemByIdx(idx);
    }

    public int GetSelectIdx()
    {
        return m_listLayer.m_group.GetSelectItem();
    }
    public Camera GetListCamera()
    {
        if(m_listLayer != null)
        {
            return m_listLayer.guideCamera;
        }
        return null;
    }
}
