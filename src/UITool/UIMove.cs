/*
 * Controls drag-and-drop of cells. A press starts a 0.1 s timer, and unless a release comes first,
 * the pressed cell becomes the moving one. Update then has it follow the touch and chooses a
 * target: none inside the source rectangle, the last destination within a scaled distance of the
 * touch, or the origin or own cell when the touch is far from the centre. Target changes show or
 * hide the select animation and reach m_MoveResult as Moving. A release reports two Release events
 * and clears the state. The centre and destination screen positions are computed once, when set,
 * with the camera from SetCamera, so SetCamera must be called first.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Collections;


public class UIMove : MonoBehaviour
{
    public enum MoveState
    {
        Release,  // 对象被放开
        Press,  // 对象被按下
        Moving, // 对象在移动
        MovEnd, // 对象移动完毕

    };

    public enum MovePosition
    {
        DST,
        SRC,
        NONE,
        HIDE_EXCEPTION_ICON,
        SHOW_EXCEPTION_ICON
    };

    /// <summary>
    /// Receives the phase, a direction tag, the target transform (null for none), the dragged
    /// object and, on the final release, the origin.
    /// </summary>
    public delegate void MoveResult(MoveState moveState, MovePosition direction, Transform MoveTo, GameObject Moving, Transform MoveFrom);
    /// <summary>
    /// Returns the index of the dragged cell in DstCellWorldPos, or -1 for none.
    /// </summary>
    public delegate int GetMovingCellPosition(GameObject item);

    public event MoveResult m_MoveResult;
    public event GetMovingCellPosition m_GetMovingCellPosition;
    /// <summary>
    /// Both distances are screen pixels at 800 width and are scaled up by GetRealInstance.
    /// </summary>
    public float m_validDistance = 38f;
    public float m_invalidDistance = 200f;

    /// <summary>
    /// The two corners bound the source rectangle in local coordinates. Min x and max y come from
    /// the left-top corner, and max x and min y from the right-bottom one.
    /// </summary>
    public Transform MoveSrcLeftTop = null;         // 左上
    public Transform MoveSrcRightBottom = null;     // 右下


	//为解决上下拖动，上层也移动的问题增加，传入目的位置像素坐标集合 begin
    private List<Vector2> DstCellScreenPos = new List<Vector2>();	
    private Vector2 m_CenterPos;										
    //为解决上下拖动，上层也移动的问题增加，传入目的位置像素坐标集合 end

    public List<Transform> DstCellWorldPos = null;
    private float MoveSrcMinX = 0.0f;
    private float MoveSrcMaxX = 0.0f;
    private float MoveSrcMinY = 0.0f;
    private float MoveSrcMaxY = 0.0f;
    /// <summary>
    /// Index of the dragged cell's own destination, or -1.
    /// </summary>
    private int m_Sel = -1;
    private bool isMoving = false;
    private GameObject m_CellMoving = null;

    private Camera m_camera;        // 相机，用于转换坐标
    private Transform m_positionTo = null;
    private Transform m_positionFrom = null;
    /// <summary>
    /// Last reported target, so that events fire only on a change.
    /// </summary>
    private Transform m_positionPreTo = null;

    private UISelectAnimManager m_UISelectAnimManager = null;    // 选中动画对象

    /////// 外部接口
    public void SetCenterPos(Transform trans)
    {
        m_CenterPos = GetCuttentCamera().WorldToScreenPoint(trans.position);
    }

    /// <summary>
    /// Rebuilds both lists in step, so index i refers to the same cell in each.
    /// </summary>
    public void SetDstCellWorldPos(List<Transform> transList)
    {
        DstCellWorldPos = new List<Transform>();
        DstCellScreenPos = new List<Vector2>();

        for (int i = 0; i < transList.Count; ++i)
        {
            DstCellWorldPos.Add(transList[i]);
            Vector2 pos = GetCuttentCamera().WorldToScreenPoint(transList[i].position);
            DstCellScreenPos.Add(pos);
        }
    }

    public void SetCamera(Camera camera)
    {
        Debug.Log(camera);
        m_camera = camera;
    }
    private Camera GetCuttentCamera()
    {
        return m_camera;
    }  
    // Use this for initialization
    void Start()
    {
        // Both corner transforms must be assigned.
        MoveSrcMinX = MoveSrcLeftTop.localPosition.x;
        MoveSrcMaxX = MoveSrcRightBottom.localPosition.x;
        MoveSrcMinY = MoveSrcRightBottom.localPosition.y;
        MoveSrcMaxY = MoveSrcLeftTop.localPosition.y;
    }

    public bool isPlantMoving()
    {
        return isMoving;
    }

    // Update is called once per frame
    void Update()
    {
        if (!isMoving || m_CellMoving == null)
        {
            return;
        }

        Vector3 newPos = CommonFunc.getTouchPosition(transform, GetCuttentCamera());
        m_CellMoving.transform.localPosition = newPos;

        float x = m_CellMoving.transform.localPosition.x;
        float y = m_CellMoving.transform.localPosition.y;

        // Strict comparisons, so a point exactly on the edge counts as outside.
        if (x > MoveSrcMinX && x < MoveSrcMaxX 
            && y > MoveSrcMinY && y < MoveSrcMaxY)
        {
            m_positionTo = null;  // 移动到原地的位置
        }
        else
        {
            float distance = Vector2.Distance(UICamera.lastTouchPosition, m_CenterPos);

            if (distance > GetRealInstance(m_invalidDistance))
            {  // 动态移动到原来拖拽时的位置
                // Beyond the invalid distance, the target returns to the origin, or to the cell's
                // own destination when m_Sel is known.
                m_positionTo = m_positionFrom;
                if (m_Sel != -1)
                {
                    m_positionTo = DstCellWorldPos[m_Sel];
                }
            }
            else
            {
                // There is no break, so the last matching cell wins. If none matches, m_positionTo
                // keeps its previous value.
                for (int i = 0; i < DstCellScreenPos.Count; ++i)
                {
                    float cellDistance = Vector2.Distance(UICamera.lastTouchPosition, DstCellScreenPos[i]);
                    if (cellDistance < GetRealInstance(m_validDistance))
                    {
                        m_positionTo = DstCellWorldPos[i];        // 只记录了当前碰到的目的位置
                    }
                }
            }
        }

        if (m_positionTo != m_positionPreTo)
        {
            if (m_positionTo != null)
            {
                showSelectAnim(m_positionTo);
                // m_MoveResult is invoked without a null check, so a subscriber must be attached
                // before any drag.
                m_MoveResult(MoveState.Moving, MovePosition.DST, m_positionTo, m_CellMoving, null);
            }
            else
            {
                if (m_positionPreTo != null)
                {
                    hideSelectAnim();
                }

                m_MoveResult(MoveState.Moving, MovePosition.SRC, m_positionTo, m_CellMoving, null);
            }
            
            m_positionPreTo = m_positionTo;
        }
    }

    public UISelectAnimManager GetUISelectAnimManager()
    {
        if (m_UISelectAnimManager == null)
        {
            m_UISelectAnimManager = gameObject.GetComponent<UISelectAnimManager>();

            if (m_UISelectAnimManager == null)
            {
                m_UISelectAnimManager = gameObject.AddComponent<UISelectAnimManager>();
            }
        }

        return m_UISelectAnimManager;
    }

    public void showSelectAnim(Transform trans)
    {
        GetUISelectAnimManager().ShowAnim(transform, trans);
    }

    public void hideSelectAnim()
    {
        GetUISelectAnimManager().HideAnim();
    }

    private float GetRealInstance(float minValue)
    {
        // Scales by screen width over 800 but never below the base value. At width 1600, 38
        // becomes 76. At 640 it would be 30.4, so 38 is returned.
        float instance = minValue * Screen.width / 800;

        if (instance >= minValue)
        {
            return instance;
        }
        else
        {
            return minValue;
        }
    }

    void ShowAnimByPos(Transform item)
    {
        showSelectAnim(item);
    }

    void OnPlantPressed(GameObject go)
    {
        ShowAnimByPos(go.transform);
        // Reports Press with NONE at once. The drag itself starts only after the delay.
        m_MoveResult(MoveState.Press, MovePosition.NONE, null, go, null);
        // Started by name so that StopCoroutine("pressEnabled") in OnPlantReleased can cancel it.
        // A release within 0.1 s therefore prevents the drag.
        StartCoroutine("pressEnabled", go);
    }

    IEnumerator pressEnabled(GameObject go)
    {
        yield return new WaitForSeconds(0.1f);

        plant_pressed(go);
        yield break;
    }

    void plant_pressed(GameObject plantCell)
    {  
        // A second press during an active drag is ignored.
        if (isMoving)
        {
            return;
        }

        Debug.Log("Array Plant Pressed");
        m_CellMoving = plantCell;
        m_positionFrom = plantCell.transform;

        if (m_GetMovingCellPosition != null)
        {
            m_Sel = m_GetMovingCellPosition(plantCell);
        }

        // Both targets start at the origin, so Update reports only once the target differs from
        // it.
        m_positionTo = m_positionFrom;        
        m_positionPreTo = m_positionFrom;

        isMoving = true;

        m_MoveResult(MoveState.Press, MovePosition.HIDE_EXCEPTION_ICON, null, plantCell, null);
    }

    public void HideAnim()
    {
        GetUISelectAnimManager().HideAnim();
    }

    public void OnPlantReleased(GameObject go)
    {
        StopCoroutine("pressEnabled");
        plant_released(go);
    }

    void plant_released(GameObject go)
    {
        if (!isMoving || m_CellMoving == null)
        {
            return;
        }

        SoundPlayer.getInstance().playSoundEffectById(2);

        // Two callbacks run in this order: first SHOW_EXCEPTION_ICON, then NONE with the final
        // target and the origin.
        m_MoveResult(MoveState.Release, MovePosition.SHOW_EXCEPTION_ICON, null, m_CellMoving, null);
        m_MoveResult(MoveState.Release, MovePosition.NONE, m_positionTo, m_CellMoving, m_positionFrom);

        m_CellMoving = null;
        m_positionFrom = null;
        m_Sel = -1;
        m_positionTo = null;
        m_positionPreTo = null;
        isMoving = false;
    }

    /// <summary>
    /// Starts a drag with no origin and no timer. If the touch goes past the invalid distance, the
    /// target becomes the null origin, and the release reports a null source.
    /// </summary>
    public void ownedPlantPressed(GameObject plantCell)
    {
        m_Sel = -1;
        m_positionFrom = null;
        m_positionTo = null;
        m_positionPreTo = null;
        isMoving = true;
        m_CellMoving = plantCell;
    }
}
