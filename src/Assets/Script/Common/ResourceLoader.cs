/*
 * Loads textures and audio clips by numeric id for UI textures. Icons come as PNG bytes from
 * JR_ResourceManager and are decoded at runtime, with a default-icon fallback. Player, NPC and
 * background images and sounds come from Unity Resources folders built from ResourceConfig plus
 * the id. The instance is a MonoBehaviour singleton set in Awake, or created on demand through
 * CommonFunc.CreateGameLogic.
 */
using UnityEngine;
using TaltaNex.Resource;
using TaltaNex.Beans;

public class ResourceLoader : MonoBehaviour
{
    public ResourceLoader()
    {
    }
    static ResourceLoader m_Instance = null;

    void  Awake()
    {
        m_Instance = this;        
    }
    void OnDestory()
    {
        m_Instance = null;        
    }
    public static ResourceLoader GetInstance()
    {
        if (m_Instance == null)
        {
            // Assumes the object from CreateGameLogic carries a ResourceLoader component;
            // otherwise GetComponent gives null and this method returns null.
            GameObject gameobject = CommonFunc.CreateGameLogic();
            m_Instance = gameobject.GetComponent<ResourceLoader>(); 
        }
        return m_Instance;
    }

    /// <summary>
    /// 通过Icon ID来加载相应Texture
    /// </summary>
    /// <param name="id"></param>
    /// <param name="texture"></param>
    public void GetIconById(int id, UITexture texture)
    {
        try
        {
            // Icon 1203 looks up "1203.png" in the resource byte store.
            string fileName = string.Format("{0}.png",id);
            
            JR_ResData data = JR_ResourceManager.getInstance().getResourceByteFlow(fileName);

            if (data == null)
                throw new System.Exception("lack " + fileName);

            // The first size comes from the widget's local scale, cut to int. LoadImage then
            // resizes the texture to the decoded PNG's own dimensions.
            Texture2D tex = new Texture2D((int)texture.transform.localScale.x, (int)texture.transform.localScale.y, TextureFormat.ARGB4444, false);
            bool isOk = tex.LoadImage(data.res_content);
            if (isOk)
            {
                // The shader is switched only after a successful decode.
                texture.shader = Shader.Find("Unlit/Transparent Colored");
                texture.mainTexture = tex;
            }
            else
            {
                throw new System.Exception("loadTexture " + fileName + " error,use default image");
            }
        }
        catch (System.Exception e)
        {
            // Any failure is logged and replaced by the bundled default icon, whether the file is
            // missing, the decode fails or something else throws. On this path the shader is left
            // as it was.
            Debug.LogError(e.Message);

            texture.mainTexture = (Texture2D)Resources.Load("Image/Icon/default");
        }
    }

    /// <summary>
    /// 通过PlayerIcon Id来加载相应Texture
    /// </summary>
    /// <param name="id"></param>
    /// <param name="texture"></param>
    public void GetPlayerIconById(int id, UITexture texture)
    {
        // Builds a Resources path such as "Image/Player/Icon/7" for id 7; the parentheses do not
        // change the result.
        string path = (ResourceConfig.DEFAULT_PLAYER_ICON_FOLDER + '/') + id;
        Object obj = Resources.Load(path);
        if (obj != null)
        {
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            texture.mainTexture = (Texture)obj;
        }
        else
        {
            // On a miss only an error is logged, and the texture keeps whatever it showed before.
            Debug.LogError("getPlayerIconById :" + id + " fail");
        }
    }

    /// <summary>
    /// 通过PlayerOldPortrait Id来加载相应Texture
    /// </summary>
    /// <param name="id"></param>
    /// <param name="texture"></param>
    public void GetOldPlayerPortraitById(int id, UITexture texture)
    {
        // Looks in the old portrait folder, which ResourceConfig keeps apart from the current
        // portrait folder.
        string path = ResourceConfig.DEFAULT_OLD_PLAYER_PORTRAIT_FOLDER + '/' + id;
        Object obj = Resources.Load(path);
        if (obj != null)
        {
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            texture.mainTexture = (Texture)obj; 
        }
        else
        {
            Debug.LogError("getOldPlayerPortraitById :" + id + " fail");
        }
    }
    /// <summary>
    /// 通过PlayerPortrait Id来加载相应Texture
    /// </summary>
    /// <param name="id"></param>
    /// <param name="texture"></param>
    public void GetPlayerPortraitById(int id, UITexture texture)
    {
        string path = ResourceConfig.DEFAULT_PLAYER_PORTRAIT_FOLDER + '/' + id;
        Object obj = Resources.Load(path);
        if (obj != null)
        {
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            texture.mainTexture = (Texture)obj; 
        }
        else
        {
            Debug.LogError("getPlayerPortraitById :" + id + " fail");
        }
    }

    /// <summary>
    /// 通过NPCPortrait Id来加载相应Texture
    /// </summary>
    /// <param name="id"></param>
    /// <param name="texture"></param>
    public void GetNPCPortraitById(int id, UITexture texture)
    {
        string path = ResourceConfig.DEFAULT_NPC_PORTRAIT_FOLDER + '/' + id;
        Object obj = Resources.Load(path);
        if (obj != null)
        {
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            texture.mainTexture = (Texture)obj;
        }
        else
        {
            Debug.LogError("getNPCPortraitById :" + id + " fail");
        }
    }

    /// <summary>
    /// 通过FullScreenBg Id来加载相应Texture
    /// </summary>
    /// <param name="id"></param>
    /// <param name="texture"></param>
    public void GetFullScreenBgById(int id, UITexture texture)
    {
        // Full-screen backgrounds resolve to "Image/BG/<id>"; plant model backgrounds live in its
        // PlantModelBg subfolder.
        string path = ResourceConfig.DEFAULT_FULL_SCREEN_BG_FOLDER + '/' + id;
        Object obj = Resources.Load(path);
        if (obj != null)
        {
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            texture.mainTexture = (Texture)obj;
        }
        else
        {
            Debug.LogError("getFullScreenBgById :" + id + " fail");
        }
    }

    /// <summary>
    /// 通过PlantModelBg Id来加载相应Texture
    /// </summary>
    /// <param name="id"></param>
    /// <param name="texture"></param>
    public void GetPlantModelBgById(int id, UITexture texture)
    {
        string path = ResourceConfig.DEFAULT_PLANT_MODEL_BG_FOLDER + '/' + id;
        Object obj = Resources.Load(path);
        if (obj != null)
        {
            texture.shader = Shader.Find("Unlit/Transparent Colored");
            texture.mainTexture = (Texture)obj; 
        }
        else
        {
            Debug.LogError("getPlantModelBgById :" + id + " fail");
        }
    }

    public UnityEngine.AudioClip GetSoundAudioClipById(int soundId)
    {
        // Sound 12 loads "Sound/12". A missing asset returns null, so callers must check before
        // playing, and a non-AudioClip asset at that path makes the cast throw.
        string path = ResourceConfig.DEFAULT_SOUND_FOLDER + '/' + soundId;
        Object obj = Resources.Load(path);
        if (obj != null)
        {
            return (AudioClip)obj;
        }
        return null;
    }
}
