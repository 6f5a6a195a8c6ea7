/*
 * Drives the new-player guide as a sequence of numbered steps. A guide id is set, StartGuiding
 * switches to step 1, and ShowGuild reads the configured entries for the current guide, step and
 * isBeginFromMain flag. It then opens the matching UI through the step, team, model, select and
 * dialog managers. Steps advance through AddStep, either from a matched click or from the end of a
 * dialog via DilaogEndAndNextStep, and the guide ends when a step has no entries. Ending records
 * the guide id as the last one reached, which GetGuideNewestId reports to gates such as
 * FunctionLimit.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideManager
{
    public enum GuideState
    {
        Guiding,
        BeginGuiding,
        NotGuiding,
    }


    private static GuideManager instance;
    public static GuideManager getInstance()
    {
        if (instance == null)
        {
            instance = new GuideManager();
        }

        return instance;
    }
    /// <summary>
    /// Current step. BeginGuid resets it to 1 and GuildOver to 0; every lookup pairs it with
    /// m_guildId and m_isBeginFromMain.
    /// </summary>
    private int m_Step = 1;
    private bool m_isGuiding = false;
    /// <summary>
    /// Set when a two-entry step shows a click step or a model guide. While it is set, a finished
    /// dialog does not advance the step, so the click has to.
    /// </summary>
    private bool mStepAndDialogShow = false;
    private int m_guildId = 0;
    /// <summary>
    /// Id of the guide most recently ended, or set through SetLastGuideId; combined with m_guildId
    /// it gives GetGuideNewestId.
    /// </summary>
    private int m_lastGuideId = 0;
    /// <summary>
    /// Cameras searched for clickable guide objects, kept so that AddStep() and dialog-driven steps
    /// can reuse them.
    /// </summary>
    private List<Camera> m_cameraList;
    private int m_isBeginFromMain;
    /// <summary>
    /// Called by GuideDialogManager after a dialog ends. While guiding, it advances to the next
    /// step unless the current step also has a click or model guide; when not guiding, it only
    /// tears down any guide UI.
    /// </summary>
    public void DilaogEndAndNextStep()
    {
        if (m_isGuiding)
        {
         
            if (!mStepAndDialogShow)
            {
                AddStep(m_cameraList);
            }
        }
        else
        {
            HideGuild();
        }
    }

    public bool IsGuidingState()
    {
        return m_isGuiding;
    }

    void ShowDialog(int dialogId)
    {
        GuideDialogManager.getInstance().ShowGuideDialog(dialogId);
    }

    void ShowGuildStep(string showRect, string clickRect, int dialogDirection, int endToMainMenuScene)
    {
        GuideStepManager.getInstance().ShowGuideStep(showRect, clickRect, m_cameraList, dialogDirection, endToMainMenuScene);
    }
    /// <summary>
    /// A null camera yields an empty list rather than a list holding null.
    /// </summary>
    public void ShowGuild(Camera camera,int isBeginFromMain)
    {
        m_cameraList = new List<Camera>();
        if (camera != null)
        {
            m_cameraList.Add(camera);
        }
        ShowGuild(m_cameraList, isBeginFromMain);
    }

    public int GetGuideStepId()
    {
        // Returns the methodId of the first method-1 entry at the current step, or -1 when there
        // is none. UIGuideStepLayer compares this value with GuideClickObject.stepId.
        List< const_guide > guildList = PersistenceGameData.GetInstance().getGuildByGuildIdAndStep(m_guildId, m_Step, m_isBeginFromMain);
        foreach (const_guide info in guildList)
        {
            if (info.method == 1)
            {
                return info.methodId;
            }
        }
        return -1;
    }
    public void ShowGuild(List<Camera> cameraList,int isBeginFromMain)
    {
        // The combined flag is cleared and the previous step's UI is torn down first, so every
        // branch below starts from an empty screen.
        mStepAndDialogShow = false;
        HideGuild();
        if (cameraList != null)
        {
            m_cameraList = cameraList;
        }
        else
        {
            m_cameraList = new List<Camera>();
        }
        m_isBeginFromMain = isBeginFromMain;
        List<const_guide> guildList = PersistenceGameData.GetInstance().getGuildByGuildIdAndStep(m_guildId, m_Step, isBeginFromMain);
        // The entry count decides the layout. None ends the guide, one entry is dispatched on its
        // method, two are shown together, and more are only logged as an error.
        if (guildList.Count > 0)
        {
            if (guildList.Count == 1)
            {
                // Method 1 opens the click step layer, 2 the team guide, 4 the model guide and 3
                // the select highlight; any other value is taken as a dialog id.
                if (guildList[0].method == 1)
                {
                    const_guide_step stepInfo = PersistenceGameData.GetInstance().getGuideStepInfoByGuideStepId(guildList[0].methodId);
                    ShowGuildStep(stepInfo.showRect, stepInfo.clickRect, stepInfo.direction, stepInfo.endToMainMenuScene);
                }
                else if (guildList[0].method == 2)
                {
                    TeamGuideManager.getInstance().ShowTeamGuide();
                }
                else if (guildList[0].method == 4)
                {
                    const_guide_model stepInfo = PersistenceGameData.GetInstance().getModelGuideStepInfoByGuideStepId(guildList[0].methodId);
                    Rect showRect = CommonFunc.ParseStringRect(stepInfo.showRect);
                    GuideModelManager.getInstance().ShowModelGuide(showRect, stepInfo.direction, stepInfo.guideTargetDes);
                }
                else if (guildList[0].method == 3)
                {
                    const_guide_select selectInfo = PersistenceGameData.GetInstance().getSelectGuideInfo(guildList[0].methodId);
                    Rect rect = CommonFunc.ParseStringRect(selectInfo.showRect);
                    GuideSelectManager.getInstance().ShowSelect(rect.x, rect.y, rect.width, rect.height);
                }
                else
                {
                    ShowDialog(guildList[0].methodId);
                }
            }
            else if (guildList.Count == 2)
            {
                // Ids stay 0 when absent, so an id of 0 in the data is never shown here, and a
                // method-2 entry in a pair is not collected.
                int DialogId = 0;
                int stepId = 0;
                int modelId = 0;
                int selectId = 0;
                foreach (const_guide info in guildList)
                {
                    if (info.method == 1)
                    {
                        stepId = info.methodId;
                    }
                    else if (info.method == 0)
                    {
                        DialogId = info.methodId;
                    }
                    else if (info.method == 4)
                    {
                        modelId = info.methodId;
                    }
                    else if (info.method == 3)
                    {
                        selectId = info.methodId;
                    }
                }
                // Example: entries {method 0, id 12} and {method 1, id 5} show click step 5, set
                // mStepAndDialogShow, and then open dialog 12. Ending the dialog therefore leaves
                // the advance to the click.
                if (selectId != 0)
                {
                    const_guide_select selectInfo = PersistenceGameData.GetInstance().getSelectGuideInfo(selectId);
                    Rect rect = CommonFunc.ParseStringRect(selectInfo.showRect);
                    GuideSelectManager.getInstance().ShowSelect(rect.x, rect.y, rect.width, rect.height);
                }
                if (stepId != 0)
                {
                    mStepAndDialogShow = true;
                    const_guide_step stepInfo = PersistenceGameData.GetInstance().getGuideStepInfoByGuideStepId(stepId);
                    ShowGuildStep(stepInfo.showRect, stepInfo.clickRect, stepInfo.direction, stepInfo.endToMainMenuScene);
                }
                if (modelId != 0)
                {
                    mStepAndDialogShow = true;
                    const_guide_model stepInfo = PersistenceGameData.GetInstance().getModelGuideStepInfoByGuideStepId(modelId);
                    Rect showRect = CommonFunc.ParseStringRect(stepInfo.showRect);
                    GuideModelManager.getInstance().ShowModelGuide(showRect, stepInfo.direction, stepInfo.guideTargetDes);
                }
                if (DialogId != 0)
                {
                    ShowDialog(DialogId);
                }
            }
            else
            {
                Debug.LogError("step too much");
            }
        }
        else
        {
            EndGuid();
        }
    }

    public void HideGuild()
    {
        GuideModelManager.getInstance().HideModelGuide();
        GuideDialogManager.getInstance().HideGuideDialog();
        GuideStepManager.getInstance().DestroyGuideStep();
        GuideSelectManager.getInstance().HideSelect();
    }

    /// <summary>
    /// Only an active guide records its id as the last one and hides its UI; the guiding flag, step
    /// and id are reset either way.
    /// </summary>
    public void EndGuid()
    {
        if (m_isGuiding)
        {
            if (m_guildId != 0)
            {
                m_lastGuideId = m_guildId;
            }
            HideGuild();
        }
        GuildOver();
    }
    /// <summary>
    /// Advances the counter without showing anything. Returns true when the guide ended here or was
    /// not running, and false when the new step has entries.
    /// </summary>
    public bool AddStepNotShow()
    {
        if (m_isGuiding)
        {
            m_Step++;
            List<const_guide> guildList = PersistenceGameData.GetInstance().getGuildByGuildIdAndStep(m_guildId, m_Step, m_isBeginFromMain);
            if (guildList.Count != 0)
            {
                return false;
            }
            else
            {
                EndGuid();
                return true;
            }
        }
        return true;
    }
    public bool AddStep()
    {
        return AddStep(m_cameraList);
    }
    /// <summary>
    /// Replaces the stored camera list with one holding just this camera, then advances with it.
    /// </summary>
    public bool AddStep(Camera camera)
    {
        if (m_isGuiding)
        {
            List<Camera> cameraList = new List<Camera>();
            cameraList.Add(camera);
            m_cameraList = cameraList;
            return AddStep();
        }
        return true;
    }
    /// <summary>
    /// Returns false when the next step exists and was shown, and true when the guide ended here or
    /// was not running. The list is stored before ShowGuild, which substitutes an empty list for
    /// null.
    /// </summary>
    public bool AddStep(List<Camera> cameraList)
    {
        if (m_isGuiding)
        {
            m_cameraList = cameraList;
            m_Step++;
            List<const_guide> guildList = PersistenceGameData.GetInstance().getGuildByGuildIdAndStep(m_guildId, m_Step, m_isBeginFromMain);
            if (guildList.Count > 0)
            {
                ShowGuild(cameraList, m_isBeginFromMain);
                return false;
            }
            else
            {
                EndGuid();
                return true;
            }
        }
        return true;
    }
    void GuildOver()
    {
        m_isGuiding = false;
        m_Step = 0;
        m_guildId = 0;
    }
    void BeginGuid()
    {
        m_Step = 1;
        m_isGuiding = true;
    }

    public int GetGuideId()
    {
        return m_guildId;
    }

    /// <summary>
    /// True when not guiding or when the current step has no entries.
    /// </summary>
    public bool StepIsOver()
    {
        if (m_isGuiding)
        {
            int curStep = m_Step;
            List<const_guide> guildList = PersistenceGameData.GetInstance().getGuildByGuildIdAndStep(m_guildId, curStep, m_isBeginFromMain);
            if (guildList.Count <= 0)
            {
                return true;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Same check one step ahead, so callers can tell whether the present step is the last one.
    /// </summary>
    public bool NextStepIsOver()
    {
        if (m_isGuiding)
        {
            int nextStep = m_Step+1;
            List<const_guide> guildList = PersistenceGameData.GetInstance().getGuildByGuildIdAndStep(m_guildId, nextStep, m_isBeginFromMain);
            if (guildList.Count <= 0)
            {
                return true;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Setting a different id while another is set ends the old guide first. That records the old
    /// guide as the last one if it was running and resets the step to 0, so StartGuiding must then
    /// be called to begin at step 1.
    /// </summary>
    public void SetGuideId(int guideId)
    {
        Debug.Log("#######################SetGuideId =" + guideId + ","+m_guildId);
        if (guideId != m_guildId)
        {
            if (m_guildId == 0)
            {
                m_guildId = guideId;
            }
            else
            {
                EndGuid();
                m_guildId = guideId;
            }
        }
    }

    public void SetLastGuideId(int guideId)
    {
        Debug.Log("#######################SetLastGuideId =" + guideId);
        m_lastGuideId = guideId;
    }

    /// <summary>
    /// The larger of the last and current ids: last 3 with current 5 gives 5, and last 6 with
    /// current 0 gives 6.
    /// </summary>
    public int GetGuideNewestId()
    {
        if (m_lastGuideId < m_guildId)
        {
            return m_guildId;
        }
        return m_lastGuideId;
    }

    /// <summary>
    /// Starts only when not already guiding and an id is set, moving to step 1 and returning
    /// BeginGuiding. With no id it returns NotGuiding; while already running it returns Guiding and
    /// changes nothing.
    /// </summary>
    public GuideState StartGuiding()
    {
        if (!m_isGuiding)
        {
            if (m_guildId != 0)
            {
                BeginGuid();
                return GuideState.BeginGuiding;
            }
            else
            {
                return GuideState.NotGuiding;
            }
        }
        return GuideState.Guiding;
    }
}
