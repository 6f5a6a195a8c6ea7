/*
 * Loads a plant model by id, parents it under a chosen transform and sets up the model's own
 * camera to render inside the UI. initPlantModel stops running coroutines, clears the previous
 * model and starts the loading coroutine. Loading fills the model, animation manager and camera
 * fields that the animation, camera and drag methods use afterwards. Unless controlAnimation or
 * playIdleOnly is set, Update and playAllAnimation loop idle and attack animations through the
 * doNotPlay flag.
 */
using System;
using System.Collections;
using UnityEngine;

public class ManagePlantModel : MonoBehaviour
{
    /// <summary>
    /// Id -1 loads the default model synchronously and leaves it unanimated.
    /// </summary>
    public static int DEFAULT_MODEL = -1;

    public float cameraDepth = 50.0f;
    public float cameraFieldOfView = 60f;
    public Transform m_parent = null;
    public Camera aUICamera = null;

    public Transform Top_Left = null;
    public Transform Bottom_Right = null;

    public bool playIdleOnly = false;
    public bool hideModelShadow = false;
    public bool controlAnimation = false;

    private Camera modelCamera = null;
    private ModelAnimationManager m_modelAnimationManager = null;
    /// <summary>
    /// Gate for the animation loop: false tells Update to start one more idle and attack cycle.
    /// Update sets it back to true at once, and the cycle clears it again when it ends.
    /// </summary>
    private bool doNotPlay = true;
    /// <summary>
    /// X offset for the model's local position, kept until the float overload of initPlantModel
    /// changes it.
    /// </summary>
    private float modelLocalPosX = 10000f;
    /// <summary>
    /// 0 means no model is loaded; clearPlantModel resets it, and initPlantModel returns early when
    /// asked for the id already held.
    /// </summary>
    private int currentPlantId = 0;
    private GameObject currentPlantModel = null;
    private float randomTime = 0;
    private Transform leftMaxTrans = null;
    private Transform rightMaxTrans = null;

    public void setRestrictFrame(Transform left, Transform right)
    {
        leftMaxTrans = left;
        rightMaxTrans = right;
    }

    void Update()
    {
        if (controlAnimation)
            return;
        if (!doNotPlay)
        {
            doNotPlay = true;
            StartCoroutine(playAllAnimation());
        }
    }

    public void initPlantModel(int plantId)
    {
        initPlantModel(plantId, null);
    }

    //设置Model本地X轴
    public void initPlantModel(int plantId, float modelLocalPositionX)
    {
        // If plantId equals the loaded id, the offset is stored but the existing model is not
        // moved.
        modelLocalPosX = modelLocalPositionX;
        initPlantModel(plantId, null);
    }

    #region ---------------加载module变量初始化---------------

    public void initPlantModel(int plantId, Transform parent)
    {
        if (currentPlantId == plantId)
            return;
        m_parent = (parent == null) ? transform : parent;
        // Stopping coroutines cancels a load still running for an earlier id, so it cannot finish
        // later and overwrite the new model.
        StopAllCoroutines();
        clearPlantModel();
        currentPlantId = plantId;
        StartCoroutine(loadPlantModel(plantId));
    }
    #endregion

    #region ---------------load加载get游戏对象---------------
    private IEnumerator loadPlantModel(int plantId)
    {
        ModelLoader loader = new ModelLoader(plantId);
        if (plantId != DEFAULT_MODEL)
            yield return StartCoroutine(loader.createGameObject());
        else
            loader.loadDefaultModel();
        currentPlantModel = loader.getGameObject();
        loader = null;
        if (currentPlantModel == null)
        {
            UnityEngine.Debug.LogError("initPlantModel->failed");
            yield break;
        }
        // Any exception during setup is only logged, which can leave the model parented but
        // without camera settings or animation.
        try
        {
            currentPlantModel.transform.parent = m_parent;
            currentPlantModel.transform.localPosition = Vector3.zero + new Vector3(modelLocalPosX, 0, 0);

            m_modelAnimationManager = currentPlantModel.GetComponent(typeof(ModelAnimationManager)) as ModelAnimationManager;
            if (m_modelAnimationManager == null)
            {
                m_modelAnimationManager = currentPlantModel.AddComponent(typeof(ModelAnimationManager)) as ModelAnimationManager;
            }

            PlantAnimation modelScript = (PlantAnimation)currentPlantModel.GetComponent(typeof(PlantAnimation));

            modelCamera = modelScript.CameraAnchorPoint;
            modelCamera.transform.parent = m_parent;
            // Clearing only depth lets the model draw over what earlier cameras rendered instead
            // of over a solid background.
            modelCamera.clearFlags = CameraClearFlags.Depth;
            modelCamera.depth = cameraDepth;
            modelCamera.fieldOfView = cameraFieldOfView;

            if (aUICamera != null)
            {
                // The viewport follows the Top_Left and Bottom_Right anchors as seen from
                // aUICamera; the frame limits are set only when setRestrictFrame supplied both
                // transforms.
                UIViewport viewportScript = (UIViewport)modelCamera.gameObject.AddComponent(typeof(UIViewport));
                viewportScript.sourceCamera = aUICamera;
                viewportScript.topLeft = this.Top_Left;
                viewportScript.bottomRight = this.Bottom_Right;
                if (leftMaxTrans != null && rightMaxTrans != null)
                {
                    viewportScript.leftMax = leftMaxTrans;
                    viewportScript.rightMax = rightMaxTrans;
                    viewportScript.restrictFrame = true;
                }
            }

            if (this.hideModelShadow)
            {
                Transform shadow = currentPlantModel.transform.FindChild("yingzi");
                if ((bool)(shadow))
                {
                    shadow.gameObject.SetActive(false);
                }
            }

            // The default model gets its animation stopped and never enters the idle and attack
            // loop.
            if (plantId != DEFAULT_MODEL)
            {
                startAnimation();
            }
            else
            {
                doNotPlay = true;
                this.stopAnimation();
            }

            modelCamera.gameObject.SetActive(true);
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
        }
    }
    #endregion

    #region ---------------设置模型和摄像机清除默认---------------
    /// <summary>
    /// Resets the flags even when no model exists; the camera and model are destroyed only if a
    /// model was loaded.
    /// </summary>
    public void clearPlantModel()
    {
        doNotPlay = true;
        if (currentPlantModel != null)
        {
            StopAllCoroutines();
            stopAnimation();
            if (modelCamera != null)
            {
                Destroy(modelCamera.gameObject);
            }
            Destroy(currentPlantModel);
        }
        modelCamera = null;
        currentPlantModel = null;
        currentPlantId = 0;
    }

    public void setModelCameraEnable(bool isEnable)
    {
        if (modelCamera == null)
            return;
        setModelCamera(isEnable, -1f);
    }

    /// <summary>
    /// Passing -1 keeps the current depth. With no camera yet, a new depth is only stored in
    /// cameraDepth and applied at the next load.
    /// </summary>
    public void setModelCamera(bool isEnable, float depth)
    {
        if (modelCamera == null)
        {
            if (depth != -1f)
                cameraDepth = depth;
            return;
        }

        modelCamera.enabled = isEnable;

        if (depth != -1f)
        {
            cameraDepth = depth;
            modelCamera.depth = cameraDepth;
        }
    }

    #endregion

    void OnDrag(Vector2 delta)
    {
        if (currentPlantModel == null)
            return;

        // Only horizontal drag is used, turning the model about its vertical axis; vertical drag
        // is ignored.
        currentPlantModel.transform.Rotate(new Vector3(0, -delta.x, 0));
    }

    #region ---------------播放静止动画---------------
    private void startAnimation()
    {
        if (playIdleOnly)
        {
            m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Idel);
        }
        else
        {
            playModelAnimation();
        }
    }
    #endregion

    #region ---------------播放模型动画---------------
    private void playModelAnimation()
    {
        // The random extra wait is drawn once per call and reused in every following idle and
        // attack cycle.
        this.randomTime = UnityEngine.Random.Range(0.0f, 1.0f);
        this.doNotPlay = false;
    }
    #endregion

    #region ---------------模型动作处理---------------
    /// <summary>
    /// Waits three times the value returned for idle plus the random offset, then plays attack.
    /// Example: idle returns 2 and randomTime is 0.4, so attack starts after 6.4 s. Re-arming
    /// doNotPlay at the end lets Update start the next cycle.
    /// </summary>
    private IEnumerator playAllAnimation()
    {
        float time = m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Idel);
        yield return new WaitForSeconds(time * 3 + this.randomTime);
        time = m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Attack);
        yield return new WaitForSeconds(time);
        doNotPlay = false;
    }
    #endregion

    private void stopAnimation()
    {
        m_modelAnimationManager.stopAnimation();
    }
}
