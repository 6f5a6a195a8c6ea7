/*
 * Base type for list entries: it holds an icon id, the copy constructor copies only that id, and
 * subclasses must override item creation and display, whose base versions only log (CreateNewItem
 * also returns null).
 */
using UnityEngine;

public class ListNode {
    public int iconId;
    public ListNode() {
    
    }
    // Copy constructor.  
    public ListNode(ListNode node) {
        this.iconId = node.iconId;
    }
    public virtual GameObject CreateNewItem(Transform parent, Vector3 localPosition, int idx, MenuGroup menuGroup) {
        Debug.Log("Can not Run in here ,you must jicheng it");
        return null;
    }
    public virtual void ShowInfo(GameObject item) {
        Debug.Log("Can not Run in here ,you must jicheng it");
    }
}
