/*
 * Keeps three stacks of UI layer GameObjects (normal, special and top). Each pushed layer is moved
 * to a fresh world position and its cameras are renumbered within that stack's depth band. Most
 * push methods disable UICamera input on the previous topmost layer, so only the newest layer
 * takes clicks. A removal re-enables input on the new topmost layer and resets that stack's depth
 * counter from its cameras. When a stack empties, its counter is reset, and emptying the special
 * or top stack re-enables the layer beneath. The instance is found or created on demand, and the
 * static remove methods do nothing when no instance exists.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class LayerManager : MonoBehaviour
{
    private static LayerManager m_Instance = null;

    /// <summary>
    /// Normal layer stack; the last element is the topmost normal layer, the one whose UICamera
    /// input stays enabled.
    /// </summary>
    private List<GameObject> m_ManagerLayerList = null;

    //特殊打开（比如GiftGet、飘花，他们所在的层不Mask），不mask Normal 放到 MustOnSpecial Layer 中
    private List<GameObject> m_SpecialManagerLayerList = null;

    /// <summary>
    /// Top layer stack; while it holds anything, addLayer and addOnSpeicalCommonLayer throw.
    /// </summary>
    private List<GameObject> m_TopLayerList = null;

    //Camera
    private static int Min_Normal_Special_Camera = 30;
    /// <summary>
    /// Depth bands: normal cameras are numbered from 11 up to 80, the on-special normal counter
    /// starts at 30 and also stops at 80, special cameras run from 82 up to 90, and top cameras
    /// start at 91.
    /// </summary>
    private static int Min_Normal_Camera = 10;
    private static int Min_Top_Camera = 80;
    private static int Min_Special_Camera = 81;
    public static int Min_Top_Special_Camera = 90;
    /// <summary>
    /// Running depth counters, one per band; each renumbered camera raises its counter by one, and
    /// removals or clears set it back.
    /// </summary>
    private int m_NormalCameraDepth = Min_Normal_Camera;
    private int m_MustOnSpecialNormalCameraDepth = Min_Normal_Special_Camera;//特殊打开（比如GiftGet、飘花，他们所在的层不Mask），不mask Normal 放到 MustOnSpecial Layer 中
    private int m_SpecialCameraDepth = Min_Special_Camera;
    private int m_TopCameraDepth = Min_Top_Special_Camera;

    //Position，用来设置新层的位置，不会和上一层重合
    private static int Y_ADD = 5;
    /// <summary>
    /// Each push adds Y_ADD (5) to y and places the layer here, so consecutive layers sit 5 units
    /// apart. Removals never lower y; only SetLayerPosToOrig does.
    /// </summary>
    private Vector3 m_LayerPos = new Vector3(10000, 10, 0);

    void Awake()
    {
        // A LayerManager that wakes later replaces the cached instance and starts with empty
        // stacks.
        m_Instance = this;
        m_ManagerLayerList = new List<GameObject>();
        m_SpecialManagerLayerList = new List<GameObject>();
        m_TopLayerList = new List<GameObject>();
		m_NormalCameraDepth = Min_Normal_Camera;
		m_SpecialCameraDepth = Min_Special_Camera;
        m_TopCameraDepth = Min_Top_Special_Camera;
        m_MustOnSpecialNormalCameraDepth = Min_Normal_Special_Camera;
        SetLayerPosToOrig();
    }

    public void SetLayerPosToOrig()
    {
        m_LayerPos = new Vector3(10000, 10, 0);
    }

    void OnDestroy()
    {
        m_ManagerLayerList.Clear();
        m_ManagerLayerList = null;

        m_SpecialManagerLayerList.Clear();
        m_SpecialManagerLayerList = null;

        m_TopLayerList.Clear();
        m_TopLayerList = null;
        m_Instance = null;
    }

    public static LayerManager getInstance()
    {
        // The cached instance is returned if present. Otherwise a GameObject named "LayerManager"
        // is looked up, or created with the component, whose Awake already sets m_Instance before
        // GetComponent assigns it.
        if (null == m_Instance)
        {
            GameObject gameObject = GameObject.Find("LayerManager");
            if (null == gameObject)
            {
                gameObject = new GameObject();
                gameObject.AddComponent<LayerManager>();
                gameObject.name = "LayerManager";
                gameObject.transform.localScale = new Vector3(1, 1, 1);
            }
            m_Instance = gameObject.GetComponent<LayerManager>();
        }
        return m_Instance;
    }

    public bool IsLastEqual(GameObject layerObj)
    {
        // Returns true only when layerObj is already the topmost normal layer; an empty stack
        // gives false.
        if (m_ManagerLayerList.Count < 1)
        {
            return false;
        }
        if (m_ManagerLayerList[m_ManagerLayerList.Count - 1] == layerObj)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 添加层，返回初始相机深度，层不重叠
    /// </summary>
    /// <param name="layerObj"></param>
    public int addLayer(GameObject layerObj)
    {
        // Pushes a normal layer and renumbers, in the order GetCameraInChild returns them, each
        // child camera deeper than 10 with the next normal depth. Cameras at depth 10 or less keep
        // their depth. The counter value from before the push is returned. Example: counter 12 and
        // cameras at 11 and 20 give depths 13 and 14 and return 12. Once the counter is at 80,
        // every further camera gets 80.
        if (m_TopLayerList.Count > 0)
        {
            throw new Exception("top layer not empty, can't add new layer");
        }
        if (m_ManagerLayerList.Count > 0)
        {
            setUICameraEnable(m_ManagerLayerList[m_ManagerLayerList.Count - 1], false);
        }
        m_ManagerLayerList.Add(layerObj);
		m_LayerPos.y += Y_ADD;
		layerObj.transform.position = m_LayerPos;
        List<Camera> cameraList = GetCameraInChild(layerObj);
        int originCameraDepth = m_NormalCameraDepth;
        for (int i = 0; i < cameraList.Count; i++)
        {
            if (cameraList[i].depth > Min_Normal_Camera)
            {
                if (m_NormalCameraDepth < Min_Top_Camera)
                    m_NormalCameraDepth++;
                cameraList[i].depth = m_NormalCameraDepth;
            }
        }
        return originCameraDepth;
    }

    //在特殊层上面deep加层
    public int addOnSpeicalCommonLayer(GameObject layerObj, bool isSetUICameraToFalse)
    {
        // Works like addLayer but numbers cameras from the separate on-special counter, which
        // starts at 30. Disabling the previous layer's input is optional. The layer still goes on
        // the normal stack, so it must be popped with removeOnSpeicalCommonLayer, which keeps this
        // counter in step.
        if (m_TopLayerList.Count > 0)
        {
            throw new Exception("top layer not empty, can't add new layer");
        }
        if (m_ManagerLayerList.Count > 0)
        {
            if (isSetUICameraToFalse)
            {
                setUICameraEnable(m_ManagerLayerList[m_ManagerLayerList.Count - 1], false);
            }
        }
        m_ManagerLayerList.Add(layerObj);
        m_LayerPos.y += Y_ADD;
        layerObj.transform.position = m_LayerPos;
        List<Camera> cameraList = GetCameraInChild(layerObj);
        int originCameraDepth = m_MustOnSpecialNormalCameraDepth;
        for (int i = 0; i < cameraList.Count; i++)
        {
            if (cameraList[i].depth > Min_Normal_Camera)
            {
                if (m_MustOnSpecialNormalCameraDepth < Min_Top_Camera)
                    m_MustOnSpecialNormalCameraDepth++;
                cameraList[i].depth = m_MustOnSpecialNormalCameraDepth;
            }
        }
        return originCameraDepth;
    }

    /// <summary>
    /// Collects the cameras in the object and its children, sorted by CameraDepthComparer; the
    /// remove methods read the last element as the layer's deepest camera.
    /// </summary>
    public List<Camera> GetCameraInChild(GameObject layerObj)
    {
        List<Camera> list = new List<Camera>();
        var cameraArray = layerObj.GetComponentsInChildren<Camera>();
        foreach (var item in cameraArray)
        {
            list.Add(item);
        }
        list.Sort(new CameraDepthComparer());
        return list;
    }

    //添加一个special层，这个层不会覆盖下面的层
    public void addSpecialLayerNotMaskOld(GameObject layerObj)
    {
		// Only positions the layer and renumbers its cameras deeper than 81 from the special
		// counter. The layer joins no stack, so it disables nothing, is never re-enabled by a
		// removal and has no matching remove.
		m_LayerPos.y += Y_ADD;
		layerObj.transform.position = m_LayerPos;
		List<Camera> cameraList = GetCameraInChild(layerObj);
        for (int i = 0; i < cameraList.Count; i++)
        {
            if (cameraList[i].depth > Min_Special_Camera)
            {
                if (m_SpecialCameraDepth < Min_Top_Special_Camera)
                    m_SpecialCameraDepth++;
                cameraList[i].depth = m_SpecialCameraDepth;
            }
        }
    }
    //添加一个special层，这个层不会覆盖下面的层
    public void addSpecialLayer(GameObject layerObj)
    {
        // Pushes onto the special stack and disables input only on the previous special layer,
        // leaving the topmost normal layer's input as it is. Cameras deeper than 81 are numbered
        // 82, 83 and so on, capped at 90.
        if (m_SpecialManagerLayerList.Count > 0)
        {
            setUICameraEnable(m_SpecialManagerLayerList[m_SpecialManagerLayerList.Count - 1], false);
        }
        m_SpecialManagerLayerList.Add(layerObj);
        m_LayerPos.y += Y_ADD;
        layerObj.transform.position = m_LayerPos;
        List<Camera> cameraList = GetCameraInChild(layerObj);
        for (int i = 0; i < cameraList.Count; i++)
        {
            if (cameraList[i].depth > Min_Special_Camera)
            {
                if (m_SpecialCameraDepth < Min_Top_Special_Camera)
                    m_SpecialCameraDepth++;
                cameraList[i].depth = m_SpecialCameraDepth;
            }
        }
    }

    /// <summary>
    /// 在下面的层没有mask的 操作时+1
    /// </summary>
    public int addLayerWithoutMaskLowerLayer()
    {
        // Reserves the next normal depth without pushing anything; the caller applies the returned
        // value itself. Example: counter 15 returns 16, and at 80 it keeps returning 80.
        if (m_NormalCameraDepth < Min_Top_Camera)
            m_NormalCameraDepth++;
        return m_NormalCameraDepth;
    }

    /*
     * 这里功能主要是显示Tips弹出框之类的内容
     * 对保证上下层的平滑过渡有一定的帮助
     * 注：目前在VipInfo、GiftGet等页面上需要这么处理
     * */ 
    public void addLayerWithoutChangeDepth(GameObject layerObj)
    {
        // Pushes the layer but leaves its cameras untouched. If a camera is deeper than the normal
        // counter, the counter is raised to that depth (truncated to int) and clamped to 10..80,
        // so later addLayer calls number above it.
        if (m_ManagerLayerList.Count > 0)
        {
            setUICameraEnable(m_ManagerLayerList[m_ManagerLayerList.Count - 1], false);
        }
        m_ManagerLayerList.Add(layerObj);
        m_LayerPos.y += Y_ADD;
        layerObj.transform.position = m_LayerPos;
        Camera[] cameraArray = layerObj.GetComponentsInChildren<Camera>();
        foreach (var camera in cameraArray)
        {
            if (m_NormalCameraDepth < camera.depth)
            {
                m_NormalCameraDepth = (int)camera.depth;
                SetNormalCameraToValid();
            }
        }
    }

    /// <summary>
    /// Clamps the on-special counter into 30..80; for example, 95 becomes 80.
    /// </summary>
    private void SetOnSpecialNormalCameraToValid()
    {
        if (m_MustOnSpecialNormalCameraDepth < Min_Normal_Special_Camera)
        {
            m_MustOnSpecialNormalCameraDepth = Min_Normal_Special_Camera;
        }
        else if (m_MustOnSpecialNormalCameraDepth > Min_Top_Camera)
        {
            m_MustOnSpecialNormalCameraDepth = Min_Top_Camera;
        }
    }

    /// <summary>
    /// Clamps the normal counter into 10..80; for example, 3 becomes 10.
    /// </summary>
    private void SetNormalCameraToValid()
    {
        if (m_NormalCameraDepth < Min_Normal_Camera)
        {
            m_NormalCameraDepth = Min_Normal_Camera;
        }
        else if (m_NormalCameraDepth > Min_Top_Camera)
        {
            m_NormalCameraDepth = Min_Top_Camera;
        }
    }


    /// <summary>
    /// 顶层
    /// 此层函数要保证push_back push_front的时候相对位置都不变
    /// </summary>
    public void addTopLayer(GameObject layerObj)
    {
        // Disables input on the topmost special layer, or on the topmost normal layer if no
        // special layer exists, and also on the previous top layer. Then every camera of the new
        // layer is numbered from 91 upward whatever its depth, and the counter stops rising after
        // 101.
        if (m_SpecialManagerLayerList.Count > 0)
        {
            setUICameraEnable(m_SpecialManagerLayerList[m_SpecialManagerLayerList.Count - 1], false);
        }
        else if (m_ManagerLayerList.Count > 0)
        {
            setUICameraEnable(m_ManagerLayerList[m_ManagerLayerList.Count - 1], false);
        }

        if (m_TopLayerList.Count > 0)
        {
            setUICameraEnable(m_TopLayerList[m_TopLayerList.Count - 1], false);
        }
        m_TopLayerList.Add(layerObj);
		m_LayerPos.y += Y_ADD;
		layerObj.transform.position = m_LayerPos;

		List<Camera> cameraList = GetCameraInChild(layerObj);
        for (int i = 0; i < cameraList.Count; ++i)
        {
            if (m_TopCameraDepth <= 100)
                m_TopCameraDepth++;
            cameraList[i].depth = m_TopCameraDepth;
        }
    }

	/// <summary>
    /// m_ManagerLayerList.count = 0 清空
    /// i > 0 else
    /// </summary>
	public static void removeLayer(GameObject layerObj)
	{
        // Uses m_Instance rather than getInstance, so a removal never creates a new LayerManager;
        // without one the call does nothing.
        if (null != m_Instance)
        {
            m_Instance.doRemoveLayer(layerObj);
        }
    }

    public static void removeOnSpeicalCommonLayer(GameObject layerObj)
    {
        if (null != m_Instance)
        {
            m_Instance.doRemoveOnSpeicalCommonLayer(layerObj);
        }
    }
    /// <summary>
    /// m_TopLayerList.count = 0 清空
    /// i > 0 else
    /// </summary>
    public static void removeTopLayer(GameObject layerObj)
    {
        if (null != m_Instance)
        {
            m_Instance.doRemoveTopLayer(layerObj);
        }
    }

    /// <summary>
    /// m_SpecialManagerLayerList.count = 0 清空
    /// i > 0 else
    /// </summary>
    public static void removeSpecialLayer(GameObject layerObj)
    {
        if (null != m_Instance)
        {
            m_Instance.doRemoveSpecialLayer(layerObj);
        }
    }

    /// <summary>
    /// Removes the layer wherever it sits. If any remain, the new topmost layer regains input and
    /// the on-special counter takes that layer's deepest camera depth, clamped to 30..80. An empty
    /// stack goes through clearLayer, which also resets the normal counter.
    /// </summary>
    private void doRemoveOnSpeicalCommonLayer(GameObject layerObj)
    {
        m_ManagerLayerList.Remove(layerObj);
        if (m_ManagerLayerList.Count > 0)
        {
            GameObject theLastLayerObj = m_ManagerLayerList[m_ManagerLayerList.Count - 1];
            setUICameraEnable(theLastLayerObj, true);

            List<Camera> cameraList = new List<Camera>();
            if (null != theLastLayerObj)
            {
                cameraList = GetCameraInChild(theLastLayerObj);
            }
            if (cameraList.Count > 0)
            {
                m_MustOnSpecialNormalCameraDepth = (int)cameraList[cameraList.Count - 1].depth;
                SetOnSpecialNormalCameraToValid();
            }
        }
        else
        {
            clearLayer();
        }
    }

    /// <summary>
    /// After removal, the new topmost normal layer regains input whatever special or top layers are
    /// open. If its deepest camera is at 30 or more, the counter only drops by one; otherwise it
    /// takes that depth. Examples: deepest 14 sets the counter to 14, and deepest 35 turns 20 into
    /// 19. The result is then clamped to 10..80.
    /// </summary>
    private void doRemoveLayer(GameObject layerObj)
    {
        m_ManagerLayerList.Remove(layerObj);
        if (m_ManagerLayerList.Count > 0)
        {
            GameObject theLastLayerObj = m_ManagerLayerList[m_ManagerLayerList.Count - 1];
            setUICameraEnable(theLastLayerObj, true);

            List<Camera> cameraList = new List<Camera>();
            if (null != theLastLayerObj)
            {
                cameraList = GetCameraInChild(theLastLayerObj);
            }

            if (cameraList.Count > 0)
            {
                if (cameraList[cameraList.Count - 1].depth >= Min_Normal_Special_Camera)
                {
                    m_NormalCameraDepth--;
                }
                else
                {
                    m_NormalCameraDepth = (int)cameraList[cameraList.Count - 1].depth;
                }
                SetNormalCameraToValid();
            }
        }
        else
        {
            clearLayer();
        }
    }

    /// <summary>
    /// With top layers left, the newest regains input and the top counter takes its deepest camera
    /// depth; with none left, clearTopLayer restores the layer below.
    /// </summary>
    private void doRemoveTopLayer(GameObject layerObj)
    {
        m_TopLayerList.Remove(layerObj);
        if (m_TopLayerList.Count > 0)
        {
            GameObject theLastLayerObj = m_TopLayerList[m_TopLayerList.Count - 1];
            setUICameraEnable(theLastLayerObj, true);
            List<Camera> cameraList = GetCameraInChild(theLastLayerObj);
            if (cameraList.Count > 0)
            {
                m_TopCameraDepth = (int)cameraList[cameraList.Count - 1].depth;
            }
        }
        else
        {
            clearTopLayer();
        }
    }

    /// <summary>
    /// Mirrors doRemoveTopLayer for the special stack; emptying it goes through clearSpecialLayer.
    /// </summary>
    private void doRemoveSpecialLayer(GameObject layerObj)
    {
        m_SpecialManagerLayerList.Remove(layerObj);
        if (m_SpecialManagerLayerList.Count > 0)
        {
            GameObject theLastLayerObj = m_SpecialManagerLayerList[m_SpecialManagerLayerList.Count - 1];
            setUICameraEnable(theLastLayerObj, true);
            List<Camera> cameraList = GetCameraInChild(theLastLayerObj);
            if (cameraList.Count > 0)
            {
                m_SpecialCameraDepth = (int)cameraList[cameraList.Count - 1].depth;
            }
        }
        else
        {
            clearSpecialLayer();
        }
    }

    /// <summary>
    /// 清除Special层，需要把Layer前面的UICamera恢复打开
    /// </summary>
    private void clearSpecialLayer()
    {
        // Resets the special counter to 81 and re-enables the topmost normal layer, or resets the
        // normal counters if the normal stack is empty too.
        m_SpecialManagerLayerList.Clear();
        m_SpecialCameraDepth = Min_Special_Camera;
        if (m_ManagerLayerList.Count > 0)
        {
            setUICameraEnable(m_ManagerLayerList[m_ManagerLayerList.Count - 1], true);
        }
        else
        {
            clearLayer();
        }
    }

    /// <summary>
    /// 清除UIRoot层，Camera恢复初试设置
    /// </summary>
    private void clearLayer()
    {
        // Only the normal stack and its two counters are reset; the layer position keeps growing.
        m_ManagerLayerList.Clear();
        m_NormalCameraDepth = Min_Normal_Camera;
        m_MustOnSpecialNormalCameraDepth = Min_Normal_Special_Camera;
    }

    /// <summary>
    /// 消除Top层 恢复Top层下面层的设置
    /// 先判断是否有Special层
    /// </summary>
    private void clearTopLayer()
    {
        // Only one layer below regains input: the topmost special layer if any exist, otherwise
        // the topmost normal layer.
        m_TopLayerList.Clear();
        m_TopCameraDepth = Min_Top_Special_Camera;
        if (m_SpecialManagerLayerList.Count > 0)
        {
            setUICameraEnable(m_SpecialManagerLayerList[m_SpecialManagerLayerList.Count - 1], true);
        }
        else if (m_ManagerLayerList.Count > 0)
        {
            GameObject theLastLayerObj = m_ManagerLayerList[m_ManagerLayerList.Count - 1];
            setUICameraEnable(theLastLayerObj, true);
        }
    }

    /// <summary>
    /// Toggles UICamera components only, not the Camera components, so a disabled layer keeps
    /// rendering but stops handling NGUI input.
    /// </summary>
    private void setUICameraEnable(GameObject obj, bool enable)
    {
        if (null != obj)
        {
            var cameraArray = obj.GetComponentsInChildren<UICamera>();
            foreach (var item in cameraArray)
            {
                item.enabled = enable;
            }
        }
    }
}
