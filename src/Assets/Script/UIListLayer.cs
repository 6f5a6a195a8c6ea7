/*
 * Builds a selectable list from ListNode entries. Each entry creates its own child under a UIGrid
 * and is registered in a MenuGroup that handles selection. ShowList destroys the old children and
 * clears the group before rebuilding. SetNodeItem and DeleteItemByIdx look up grid children by
 * position, so they assume those children still match the stored node list in the same order.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIListLayer : MonoBehaviour {

	public Camera guideCamera;

	public UIDraggablePanel    dragPanel;
	public UIGrid              mListParent;
	public MenuGroup 		   m_group;

	GameObject mReceiver;
	List<ListNode> m_iconIdList = new List<ListNode>();

	public void SetMenuGroupContentViewList(List<GameObject> goList)
	{
		m_group.m_ContentViewList = goList;
	}
	public void ShowList <T> (List<T> iconIdList, GameObject receiver, string receiveName, int selectIndex, MenuGroup.OnChangeBefore onChangeBefore) where T : ListNode
	{
		mReceiver = receiver;
		m_iconIdList.Clear();
		foreach (var item in iconIdList) {
			m_iconIdList.Add(item);
		}

		// The old children are removed first, so the child indices line up with the new node list.
		CommonFunc.DestroyAllChild(mListParent.transform);
		m_group.m_MenuGroup.Clear();
		m_group.m_OnChangeBefore = onChangeBefore;
		m_group.m_currentSelectItem = selectIndex;

		for (int i = 0; i < iconIdList.Count; i++)
		{
			T info = iconIdList[i];
			
			GameObject m = info.CreateNewItem(mListParent.transform,new Vector3(0, 0, -1f),i,m_group);
			
			if (m)
			{
				m_group.m_MenuGroup.Add(m);
				
				if (mReceiver)
				{
					m_group.m_CallbackName = receiveName;
					m_group.m_Target = mReceiver;
				}
			}
		}

		mListParent.repositionNow = true;
	}

	public void SetNodeItem <T> (int idx, T info) where T : ListNode
	{
		if (idx >= 0 && idx < m_iconIdList.Count) {
			m_iconIdList[idx] = info;
			
			info.ShowInfo(mListParent.transform.GetChild (idx).gameObject);
		}
	}

	public void DestroyList()
	{
		Object.Destroy(gameObject);
	}

	public void DeleteItemByIdx(int idx)
	{
		m_iconIdList.RemoveAt(idx);
		
		m_group.DelItem(idx);
		// DestroyImmediate removes the child right away, so Reposition and any later index lookups
		// already see the shifted children.
		Object.DestroyImmediate(mListParent.transform.GetChild(idx).gameObject);
		mListParent.Reposition();
	}

	public void setCameraDepth(float depth)
	{
		guideCamera.depth = depth;
	}
}
