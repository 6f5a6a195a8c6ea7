/*
 * Lazily creates one UIResourceUpdateLayer from its prefab and forwards resource checks to it.
 * CheckRes must run before SetResEndDelegate, because the delegate is added to that layer's
 * m_DoResSuc. Destroy closes and drops the layer, so the next CheckRes builds a new one without
 * the earlier delegates.
 */
using UnityEngine;
using TaltaNex.Beans;
using TaltaNex.NativeCode;

public class ResourceUpdateManager
{
    private static ResourceUpdateManager m_instance;

    private UIResourceUpdateLayer mResourceUpdateLayer;
    //update lack这边不用知道是下载的all还是下载的之前下过的
    public bool m_updateLackAll = false;
    public ResourceUpdateManager()
    {
    }
    //Singleton pattern
    public static ResourceUpdateManager GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new ResourceUpdateManager();
        }
        return m_instance;
    }

    //检查资源
    public void CheckRes()
    {
        //激活预设
        if (mResourceUpdateLayer == null)
        {
            GameObject gameObject = CommonFunc.CreateGameObjectByPath("Prefab/Common/ResourceUpdate/UIResourceUpdateLayer", null, new Vector3(0f, 0f, 0f));
            mResourceUpdateLayer = gameObject.GetComponent<UIResourceUpdateLayer>();//激活预设保存控制脚本            
        }
        // Runs on every call, so repeated checks reuse the existing layer.
        mResourceUpdateLayer.CheckRes();
    }

    //设置资源更新完毕后的回调
    public void SetResEndDelegate(UIResourceUpdateLayer.DoResSuc doResSuc)
    {
        mResourceUpdateLayer.m_DoResSuc += doResSuc;
    }

    /// <summary>
    /// 资源管理回收
    /// </summary>
    public void Destroy()
    {        
        if(mResourceUpdateLayer != null)
        {
            mResourceUpdateLayer.Close();       
            mResourceUpdateLayer = null;
        }
    }
    

}
