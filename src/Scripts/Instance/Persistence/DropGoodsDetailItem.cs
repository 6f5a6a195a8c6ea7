/*
 * Shows a goods name and description popup and places a shared selection-marker prefab over the
 * clicked object. Both are hidden after four seconds or on demand. Each new SetDetailContent
 * cancels any pending hide, so the timer restarts from that click.
 */
using UnityEngine;
using System.Collections;

public class DropGoodsDetailItem : MonoBehaviour
{
    public UILabel m_goodsName;
    public UILabel m_goodsDesc;

    private GameObject m_selectAnimObj;

    private float animSize = 1.0f;

    public void SetDetailContent(string name, string desc, GameObject clickObj, float size)
    {
        // Must be set before showSelectAnim, which applies the scale only when the marker is first
        // created, so later sizes are ignored.
        animSize = size;
        showSelectAnim(clickObj);
        
        // Cancels the earlier HideSelf so a previous click cannot close this popup early.
        StopAllCoroutines();
        
        m_goodsName.text = name;
        m_goodsDesc.text = desc;

        StartCoroutine(HideSelf());
    }

    IEnumerator HideSelf()
    {
        yield return new WaitForSeconds(4);

        if (m_selectAnimObj != null)
        {
            m_selectAnimObj.SetActive(false);
        }

        gameObject.SetActive(false);
    }

    public void HideSelfImmediate()
    {
        StopAllCoroutines();

        if (m_selectAnimObj != null)
        {
            m_selectAnimObj.SetActive(false);
        }

        gameObject.SetActive(false);
    }

    private void showSelectAnim(GameObject clickObj)
    {
        // Same local position as the clicked object, moved 50 units along -z, under the same
        // parent.
        Vector3 pos = clickObj.transform.localPosition + new Vector3(0, 0, -50);
        if (m_selectAnimObj == null)
        {
            m_selectAnimObj = CommonFunc.CreateGameObjectByPath("Prefab/Common/List/SelectAnim", clickObj.transform.parent, pos);
            m_selectAnimObj.transform.localScale = new Vector3(animSize, animSize, 1);
        }
        else
        {
            // An existing marker is moved to the clicked object's parent rather than recreated.
            m_selectAnimObj.transform.parent = clickObj.transform.parent;
            m_selectAnimObj.transform.localPosition = pos;
            if (!m_selectAnimObj.activeSelf)
            {
                m_selectAnimObj.SetActive(true);
            }
        }
    }
}
