/*
 * Lays out an explicit ordered list of child transforms on a grid and then refreshes the
 * scrollbars of any parent UIDraggablePanel. Items are added at the front or back and laid out
 * again at once. Reposition before Start only sets repositionNow, and Start then does the layout.
 * The component also runs in edit mode.
 */
using UnityEngine;
using System.Collections.Generic;

[ExecuteInEditMode]
public class UISortedGrid : MonoBehaviour
{

    public List<Transform> m_childList = new List<Transform>();
    public enum Arrangement
    {
        Horizontal,
        Vertical,
    }

    public Arrangement arrangement = Arrangement.Horizontal;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    /// <summary>
    /// 0 means no wrapping, so every item goes on one line.
    /// </summary>
    public int maxPerLine = 0;
    public bool repositionNow = false;

    private bool mStarted = false;

    void Start()
    {
        mStarted = true;
        Reposition();
    }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    //isFront 是否排在前面
    public void AddItemAndReposition(Transform t, bool isFront)
    {
        if (isFront)
        {
            m_childList.Insert(0, t);
        }
        else
        {
            m_childList.Add(t);
        }
        Reposition();
    }

    //isFront 是否排在前面
    public void AddItemsAndReposition(List<Transform> tList, bool isFront)
    {
        if (isFront)
        {
            // Inserting from the last element keeps tList's order at the front: [a,b] added to [c]
            // gives [a,b,c].
            for(int i=tList.Count-1; i>=0; i--)
            {
                m_childList.Insert(0, tList[i]);
            }
        }
        else
        {
            for (int i = 0; i < tList.Count; i++)
            {
                m_childList.Add(tList[i]);
            }
        }
        Reposition();
    }
    
    public void Reposition()
    {
        if (!mStarted)
        {
            repositionNow = true;
            return;
        }

        Transform myTrans = transform;
        int x = 0, y = 0;

        for (int i = 0, imax = m_childList.Count; i < imax; ++i)
        {
            Transform t = m_childList[i];

            // Hidden inactive items are skipped without taking a cell, so later items close the
            // gap.
            if (!NGUITools.GetActive(t.gameObject) && hideInactive) continue;

            float depth = t.localPosition.z;
            t.localPosition = (arrangement == Arrangement.Horizontal) ?
                new Vector3(cellWidth * x, -cellHeight * y, depth) :
                new Vector3(cellWidth * y, -cellHeight * x, depth);

            // Horizontal with maxPerLine 3 and 200-unit cells puts the fourth item at (0,-200,z).
            // Vertical swaps the axes and puts it at (200,0,z).
            if (++x >= maxPerLine && maxPerLine > 0)
            {
                x = 0;
                ++y;
            }
        }

        UIDraggablePanel drag = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
        if (drag != null) drag.UpdateScrollbars(true);
    }
}
