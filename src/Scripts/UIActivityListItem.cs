/*
 * Fills one activity list entry with an icon loaded by id, a name, and the new-request marker
 * shown by the RequestButton on the same object.
 */
using UnityEngine;

public class UIActivityListItem : MonoBehaviour
{
    public GameObject m_icon;
    public UILabel m_name;

    public void ShowInfo(int iconId, string name,  bool showRequest)
    {
        UITexture icon = m_icon.GetComponent<UITexture>();
        if (icon != null)
        {
            // Destroyed at once rather than at frame end, so the old texture is gone before the
            // new UITexture is added below.
            DestroyImmediate(icon);
        }

        icon = m_icon.AddComponent<UITexture>();
        icon.shader = Shader.Find("Unlit/Transparent Colored");

        ResourceLoader.GetInstance().GetIconById(iconId, icon);
        m_name.text = name;

        gameObject.GetComponent<RequestButton>().showNewRequest(showRequest);
    }
    public void ShowRequest(bool request)
    {
        gameObject.GetComponent<RequestButton>().showNewRequest(request);
    }
}
