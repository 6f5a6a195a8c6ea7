/*
 * Loads a plant model from an asset bundle that JR_ResourceManager holds as bytes, named after the
 * model id and a platform suffix. It falls back to a default prefab from Resources when loading
 * fails. The constructor reads the bytes; createGameObject must then run as a coroutine, and
 * getGameObject returns null until it finishes. A static table tracks bundles still being created
 * so Clear can unload them.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using TaltaNex.Resource;

public class ModelLoader
{
    private string m_path;
    private GameObject m_gameObj;
    private int m_modelId;
    private TaltaNex.Beans.JR_ResData m_resData;
    private static Dictionary<int, AssetBundleCreateRequest> m_assertList
         = new Dictionary<int, AssetBundleCreateRequest>();

    public ModelLoader(int modelId)
    {
        string systemName =string.Empty;
        switch (Application.platform)
        {
            case RuntimePlatform.Android://安卓
                systemName = "pa";
                break;
            case RuntimePlatform.IPhonePlayer://ios
                systemName = "pi";
                break;
            case RuntimePlatform.OSXEditor://MAC编辑器
                systemName = "po";
                break;
            case RuntimePlatform.WindowsEditor://PC编辑器
                systemName = "pw";
                break;
            case RuntimePlatform.WindowsPlayer://PC
                systemName = "pw";
                break;
        }
        // Model 1203 on Android gives "1203.pa". A platform not listed leaves the suffix empty,
        // giving "1203.".
        m_path = string.Empty + modelId + "." + systemName;
        m_modelId = modelId;
        m_resData = JR_ResourceManager.getInstance().getResourceByteFlow(m_path);
    }

    public IEnumerator createGameObject()
    {
        AssetBundleCreateRequest assert = null;
        try
        {
            Resources.UnloadUnusedAssets();
            // Any bundle still recorded for this id is unloaded first, so the new one can be added
            // under the same key.
            if(m_assertList.ContainsKey(m_modelId) && m_assertList[m_modelId].assetBundle != null)
            {
                m_assertList[m_modelId].assetBundle.Unload(false);
                m_assertList.Remove(m_modelId);
            }
            assert = AssetBundle.CreateFromMemory(m_resData.res_content);
            m_assertList.Add(m_modelId, assert);
        }
        catch(Exception e)
        {
            Debug.LogError(e.Message + "," + e.GetType());
            m_gameObj = loadDefaultModel();
            yield break;
        }
        // The yield sits between the two try blocks because C# does not allow yield return inside
        // a try that has a catch.
        yield return assert;
        try
        {
            if (assert.isDone)
            {
                m_gameObj = (GameObject)GameObject.Instantiate(assert.assetBundle.mainAsset);
                // Unload(false) frees the bundle but keeps the object just instantiated from it.
                assert.assetBundle.Unload(false);
                assert = null;
                m_assertList.Remove(m_modelId);
            }
            else
            {
                throw new Exception("load model " + m_path + " fail, use default model");
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
            m_gameObj = loadDefaultModel();
        }
    }

    public static void Clear()
    {
        foreach (var temp in m_assertList)
        {
            if (temp.Value != null && temp.Value.assetBundle != null)
            {
                temp.Value.assetBundle.Unload(false);
            }
        }
        m_assertList.Clear();
    }

    public GameObject loadDefaultModel()
    {
        m_gameObj = (GameObject)GameObject.Instantiate(Resources.Load("Prefab/model/Plant/default"));
        Resources.UnloadUnusedAssets();
        return m_gameObj;
    }

    public GameObject getGameObject()
    {
        return m_gameObj;
    }
}
