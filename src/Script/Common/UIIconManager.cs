/*
 * Shows an icon on the UITexture of its own GameObject. It picks a shader and an image from an
 * icon id and type, and hands loading to ResourceLoader. It can also snap the texture to
 * pixel-perfect size and then scale it.
 */
using UnityEngine;

/// <summary>
/// 该脚本必须挂载在有Texture组件的节点上
/// </summary>
[RequireComponent(typeof(UITexture))]
public class UIIconManager : MonoBehaviour {

    ResourceLoader m_loader;

    UITexture m_UITexture;

    public void MakePerfectAndScale(float scale)
    {
        UITexture tex = GetTexture();
        if (tex != null)
        {
            tex.MakePixelPerfect();
            // Scales only x and y: a 64 by 64 pixel-perfect scale with factor 0.5 becomes 32 by
            // 32, and z is unchanged.
            tex.transform.localScale = new Vector3(tex.transform.localScale.x * scale , tex.transform.localScale.y * scale, tex.transform.localScale.z);
        }
    }

    UITexture GetTexture()
    {
        if (m_UITexture == null)
        {
            m_UITexture = gameObject.GetComponent<UITexture>();
        }
        return m_UITexture;
    }

    /// <summary>
    /// 通过iconId以及icon类型来获得Icon
    /// </summary>
    /// <param name="type">icon类型</param>
    /// <param name="iconId">iconId</param>
    public void ShowIconByIconId(Globe.ICON_TYPE type, int iconId)
    {

        if (m_loader == null)
        {
            // Fetched lazily, so the loader singleton is resolved only on first display.
            m_loader = ResourceLoader.GetInstance(); 
        }

        UITexture texture = GetTexture();

        // Reserved ids: -1 clears the image, -2 clears it with the AlphaClip shader, and 0 shows
        // the bundled default icon; any other id is loaded by type.
        if (iconId == -1)
        {
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            texture.mainTexture = null;
        }
        else if (iconId == -2)
        {
            texture.shader = Shader.Find("Unlit/Transparent Colored (AlphaClip)");
            texture.mainTexture = null;
        }
        else if (iconId == 0)
        {
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            texture.mainTexture = (Texture2D)Resources.Load("Image/Icon/default");
        }
        else
        {
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            // Default, skill and item icons all use the same byte-store lookup. A type not listed
            // here keeps its previous image and only gets the shader.
            if (type == Globe.ICON_TYPE.ICON_TYPE_DEFAULT)
            {
                m_loader.GetIconById(iconId, texture);
            }
            else if (type == Globe.ICON_TYPE.ICON_TYPE_SKILL)
            {
                m_loader.GetIconById(iconId, texture);
            }
            else if (type == Globe.ICON_TYPE.ICON_TYPE_ITEM)
            {
                m_loader.GetIconById(iconId, texture);
            }
            else if (type == Globe.ICON_TYPE.ICON_TYPE_PLAYER)
            {
                m_loader.GetPlayerIconById(iconId, texture);
            }
            else if (type == Globe.ICON_TYPE.ICON_TYPE_PLAYER_PORTRAIT)
            {
                m_loader.GetPlayerPortraitById(iconId, texture);
            }
            else if (type == Globe.ICON_TYPE.ICON_TYPE_NPC_PORTRAIT)
            {
                m_loader.GetNPCPortraitById(iconId, texture);
            }
        }
    }
}
