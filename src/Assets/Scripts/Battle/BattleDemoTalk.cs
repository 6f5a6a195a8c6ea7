/*
 * Plays a scripted dialogue one line at a time. startTalk takes the lines and an optional
 * background, and showCurrectTalk shows the entry at m_CurrectTalkIndex. onNextClicked moves to
 * the next entry; once it passes the last entry it raises onTalkEndNotify instead of showing
 * anything. While enabled, the object is registered with LayerManager as a special layer, and it
 * is removed again on disable.
 */
using UnityEngine;
using System.Collections.Generic;

public class BattleDemoTalk : MonoBehaviour
{
    public UITexture UI_TalkBg;
    public UITexture UI_LeftPortrait;
    public UITexture UI_RightPortrait;
    public UILabel UI_TalkName;
    public UILabel UI_TalkContent;
    public UISprite UI_DefaultBG;

    private List<const_dialog_content> m_TalkContent;
    private int m_CurrectTalkIndex;

    #region event
    public delegate void onTalkEndDelegate();
    public event onTalkEndDelegate onTalkEndNotify;
    #endregion
    
    /// <summary>
    /// A bgId above zero loads a full-screen background into UI_TalkBg; zero or below shows the
    /// default sprite instead. The list must hold at least one entry, because its first line is
    /// shown at once.
    /// </summary>
    public void startTalk(int bgId, List<const_dialog_content> talkContent)
    {
        m_TalkContent = talkContent;
        m_CurrectTalkIndex = 0;
        if (bgId > 0)
        {
            UI_TalkBg.gameObject.SetActive(true);
            UI_DefaultBG.gameObject.SetActive(false);

            ResourceLoader.GetInstance().GetFullScreenBgById(bgId, UI_TalkBg);
        }
        else
        {
            UI_TalkBg.gameObject.SetActive(false);
            UI_DefaultBG.gameObject.SetActive(true);
        }
        showCurrectTalk();
    }

    private void onNextClicked()
    {
        // Past the last entry the index stays beyond the end of the list, so nothing more is shown
        // unless startTalk runs again.
        m_CurrectTalkIndex++;
        if (m_CurrectTalkIndex >= m_TalkContent.Count)
        {
            if (onTalkEndNotify != null)
            {
                onTalkEndNotify();
            }
        }
        else
        {
            showCurrectTalk();
        }
    }

    private void showCurrectTalk()
    {
        const_dialog_content currectTalk = m_TalkContent[m_CurrectTalkIndex];

        //设置头像
        UITexture portraitTexture = null;
        // An npc_pos of 0 uses the left portrait, and any other value uses the right one.
        if (currectTalk.npc_pos == 0)
        {
            UI_LeftPortrait.gameObject.SetActive(true);
            UI_RightPortrait.gameObject.SetActive(false);
            portraitTexture = UI_LeftPortrait;
        }
        else
        {
            UI_LeftPortrait.gameObject.SetActive(false);
            UI_RightPortrait.gameObject.SetActive(true);
            portraitTexture = UI_RightPortrait;
        }
        // An npc_id above zero is an NPC line with its own name. Any other value marks a player
        // line, which uses the player's head icon and nickname.
        if (currectTalk.npc_id > 0)
        {
            ResourceLoader.GetInstance().GetNPCPortraitById(currectTalk.npc_id, portraitTexture);
            UI_TalkName.text = currectTalk.npc_name;
        }
        else
        {
            ResourceLoader.GetInstance().GetOldPlayerPortraitById(UserData.GetInstance().GetPlayerInfo().headIcon, portraitTexture);
            UI_TalkName.text = UserData.GetInstance().GetPlayerInfo().nickname;
        }
        portraitTexture.MakePixelPerfect();
        Vector3 pos = portraitTexture.gameObject.transform.localPosition;
        // The portrait's y is derived from its pixel-perfect height: height / 2 - 5. A height of
        // 300 gives y = 145.
        pos.y = portraitTexture.gameObject.transform.localScale.y/2 - 5;
        portraitTexture.gameObject.transform.localPosition = pos;

        UI_TalkContent.text = currectTalk.content;
    }

    void OnEnable()
    {
        LayerManager.getInstance().addSpecialLayer(gameObject);
    }

    void OnDisable()
    {
        LayerManager.removeSpecialLayer(gameObject);
    }

    public void Destroy()
    {
        GameObject.Destroy(gameObject);
    }
}
