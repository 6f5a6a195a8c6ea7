/*
 * Describes one activity entry in a list: it builds a row from the list-node prefab, or refreshes
 * an existing row, by passing the icon id, name and request flag to UIActivityListItem.
 */
using UnityEngine;

public class ActivityNodeInfo : ListNode {

    public string name;

    public bool showRequest;

    public override GameObject CreateNewItem(Transform parent, Vector3 localPosition, int idx, MenuGroup menuGroup) {
        // The row's MenuGroupItem is bound to the group and index with the select animation off;
        // when obj is null or destroyed this setup is skipped and that value is returned.
        GameObject obj = CommonFunc.CreateGameObjectByPath("Prefab/ActivityScene/ActivityListNode", parent, localPosition);
        if (obj) {
            UIActivityListItem item = obj.GetComponent<UIActivityListItem>();
            item.GetComponent<MenuGroupItem>().m_menuGroup = menuGroup;
            item.GetComponent<MenuGroupItem>().m_index = idx;
            item.GetComponent<MenuGroupItem>().mShowSelectAnimation = false;
            item.GetComponent<UIActivityListItem>().ShowInfo(iconId,name, showRequest); }

        return obj;
    }

    /// <summary>
    /// Refreshes a row built earlier, so the item must carry a UIActivityListItem.
    /// </summary>
    public override void ShowInfo(GameObject item) {
        item.GetComponent<UIActivityListItem>().ShowInfo(iconId, name, showRequest);
    }
}
