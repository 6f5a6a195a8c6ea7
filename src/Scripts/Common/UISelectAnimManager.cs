/*
 * Keeps one selection effect object. ShowAnim creates it from a prefab on first use and moves it
 * under whichever parent later calls pass. HideAnim destroys it, and GetParentTransform reports
 * its current parent, or null while it is hidden.
 */
using System.Collections.Generic;
 
using UnityEngine;

//这是选中后的钻石光效的类

public class UISelectAnimManager : MonoBehaviour
{
    private GameObject m_selectAnimObject;
    private Transform m_parent;
    public void ShowAnim(Transform parent ,Transform  pos)
    {
        if (m_selectAnimObject == null)
        {
            m_selectAnimObject = CommonFunc.CreateGameObjectByPath("Prefab/Common/List/SelectAnim", parent, Vector3.zero);
        }

        m_selectAnimObject.transform.parent = parent;
        // Parent and scale are set on every show, so a reused effect under a new parent matches a
        // fresh one.
        m_selectAnimObject.transform.localScale = new Vector3(100, 100, 1);

        //位置
        m_selectAnimObject.transform.position = pos.position;
        // The world position is copied first; then the effect is shifted -50 on the parent's local
        // z.
        m_selectAnimObject.transform.localPosition = m_selectAnimObject.transform.localPosition + new Vector3(0, 0, -50);

    }
    public void HideAnim()
    {
        if (m_selectAnimObject != null)
        {
            GameObject.Destroy(m_selectAnimObject);
            m_selectAnimObject = null;
        }
    }

    public Transform GetParentTransform()
    {
        if (m_selectAnimObject == null)
        {
            return null;
        }
        return m_selectAnimObject.transform.parent;
    }

}
