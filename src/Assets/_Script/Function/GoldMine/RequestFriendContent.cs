/*
 * Builds the list of incoming friend applications as ExactFriendtItem rows. It keeps two parallel
 * lists, the row objects and the player infos, which must stay aligned because rows are removed by
 * index from both at once. init must run first, since it creates the object list that
 * createNewRequestFriend and removeRequestFriendItem use.
 */
using UnityEngine;
using System.Collections.Generic;

public class RequestFriendContent : MonoBehaviour {

    public UIGrid m_grid;
    public UIDraggablePanel m_panel;

    [HideInInspector]
    private List<GameObject> m_requestFriendObjList;//列表中在网格中的对象列表（用于分别增加删除列表中某项时做操作对象的分别处理）
    public List<StrangePlayerInfo> m_strangePlayerList;//列表对象列表（用于增加删除列表中某项目时做请求消息使用）


    public void init(List<StrangePlayerInfo> list, Friend friend)
    {
        clearList();
        // Stores the caller's list object itself, so removals below also remove entries from that
        // caller's list.
        m_strangePlayerList = list;
        m_requestFriendObjList = new List<GameObject>();
        for (int i = 0; i < list.Count; i++)
        {
            GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/FriendScene/ExactFriendtItem", m_grid.transform, Vector3.zero);
            obj.GetComponent<ExactFriendtItem>().showInfo(i, list[i], m_panel, gameObject, friend);
            m_requestFriendObjList.Add(obj);
        }
        m_grid.repositionNow = true;
    }

    public void createNewRequestFriend(int idx, StrangePlayerInfo info, Friend friend)
    {
        GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/FriendScene/ExactFriendtItem", m_grid.transform, Vector3.zero);
        obj.GetComponent<ExactFriendtItem>().showInfo(idx, info, m_panel, gameObject, friend);
        m_requestFriendObjList.Add(obj);
        m_grid.repositionNow = true;
    }

    public void removeRequestFriendItem(int idx)
    {
        // Removing index 2 of 5 shifts entries 3 and 4 down to 2 and 3 in both lists.
        // DestroyImmediate removes the row object at once, before the grid repositions.
        DestroyImmediate(m_requestFriendObjList[idx]);
        m_requestFriendObjList.RemoveAt(idx);
        m_strangePlayerList.RemoveAt(idx);
        m_grid.repositionNow = true;
    }

    private void clearList()
    {
        if (m_grid.transform.childCount != 0)
        {
            CommonFunc.DestroyAllChild(m_grid.transform);
        }
    }
}
