/*
 * Lazily created instance that shows one guide dialog at a time. ShowGuideDialog replaces any open
 * talk layer with a fresh TalkUI prefab loaded with that dialog's lines. When the talk ends, it
 * hides the layer and tells GuideManager to move on.
 */
using System.Collections.Generic;
using UnityEngine;

public class GuideDialogManager  {
    public static GuideDialogManager instance;
    public static GuideDialogManager getInstance()
    {
        if (instance == null)
        {
            instance = new GuideDialogManager();
        }

        return instance;
    }
    public BattleDemoTalk m_guideDialogLayer;
    /// <summary>
    /// Runs when the talk layer reports its last line. The layer is cleared before GuideManager may
    /// advance and show the next step's UI.
    /// </summary>
    void OnTalkEndNotify()
    {
        HideGuideDialog();
        GuideManager.getInstance().DilaogEndAndNextStep();
    }
    void OnDestroy()
    {
        m_guideDialogLayer.onTalkEndNotify -= OnTalkEndNotify;
    }
    public void HideGuideDialog()
    {
        if (m_guideDialogLayer != null)
        {
            m_guideDialogLayer.Destroy();
            m_guideDialogLayer = null;
        }
    }
    public void ShowGuideDialog(int dialogId)
    {
        if (m_guideDialogLayer != null)
        {
            m_guideDialogLayer.Destroy();
            m_guideDialogLayer = null;
        }
        GameObject talkObj = CommonFunc.CreateGameObjectByPath("Prefab/BattleScene/TalkUI", null, new UnityEngine.Vector3(100, 0, 0));
        m_guideDialogLayer = talkObj.GetComponent<BattleDemoTalk>();
        List<const_dialog_content> dialogList = PersistenceGameData.GetInstance().getDialogContentByDialogId(dialogId);

        // The talk starts at index 0 of the loaded list, and the end handler is attached right
        // after.
        m_guideDialogLayer.startTalk(0, dialogList);
        m_guideDialogLayer.onTalkEndNotify += new BattleDemoTalk.onTalkEndDelegate(OnTalkEndNotify);
    }
}
