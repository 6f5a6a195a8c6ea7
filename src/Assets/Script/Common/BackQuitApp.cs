/*
 * Watches the Home and Escape keys each frame and decides what a back press does. If a current
 * BackDeal exists, the press goes to it and back presses then pause for half a second. Otherwise
 * it runs a platform-specific exit path or shows and hides a two-button quit confirmation. Presses
 * are ignored while quitting, during that pause, while Waiting reports busy, or when
 * BackDealManager disallows back. Choosing OK calls quitApp by name, which waits 0.4 s and then
 * exits the SDK and the game.
 */
using UnityEngine;
using System.Collections;

class BackQuitApp : MonoBehaviour
{
    DialogText m_dialog = null;
    bool isCanClick = true;
    /// <summary>
    /// Static, so once any instance starts quitting, every instance ignores further presses;
    /// nothing here clears it.
    /// </summary>
    private static bool m_isInExiting = false;

    void Update()
    {
        if(m_isInExiting)
        {
            return ;
        }
        if (isCanClick == false)
            return;

        if (Waiting.IsInWaiting())
            return;

        if (BackDealManager.getInstance().GetCanBack() == false)//屏蔽返回键的中间层与回合制的战斗中才屏蔽
            return;

        // Home is read with GetKey, so it fires on every frame it is held, while Escape fires only
        // on the frame it goes down.
        if (Input.GetKey (KeyCode.Home) || Input.GetKeyDown(KeyCode.Escape))
        {
            BackDeal bd = BackDealManager.getInstance().GetCurrentBackDeal();
            if (bd != null)
            {
                // During a guide the press is swallowed with no cooldown.
                if (GuideManager.getInstance().IsGuidingState() == false)
                {
                    bd.DealBackKey();
                    isCanClick = false;

                    // Started by name, so renaming WaitBackKeyCanUse would leave isCanClick false
                    // and back presses blocked.
                    StartCoroutine("WaitBackKeyCanUse");
                }
            }
            else
            {                
                if (JNIHelper.getInstance().GetThirdPartType() == (int)TaltaNex.JRConfig.JR_ThirdPartType.THIRD_LENOVO)
                {
                    JNIHelper.getInstance().ShowExit();
                }
                else if( JNIHelper.getInstance().GetThirdPartType() == (int)TaltaNex.JRConfig.JR_ThirdPartType.THIRD_QIHOO )
                {
                    if(m_dialog != null)
                    {
                        m_dialog.hideDialog();
                    }
                    else
                    {
                        JNIHelper.getInstance().SDKExit();
                    }
                }
                else
                {
                    if (m_dialog != null)
                    {
                        m_dialog.hideDialog();
                    }
                    else
                    {
                        DialogBtnDefine btn0 = new DialogBtnDefine();
                        btn0.BtnText = StringInfo.getString(StringInfo.STR_BACK);
                        btn0.ClickBtnListener = gameObject;
                        btn0.ClickFuncName = null;
                        btn0.closeDialog = true;
        
                        DialogBtnDefine btn1 = new DialogBtnDefine();
                        btn1.BtnText = StringInfo.getString(StringInfo.STR_OK);
                        btn1.ClickBtnListener = gameObject;
                        // The dialog invokes this method by name on gameObject, so the string must
                        // match quitApp.
                        btn1.ClickFuncName = "quitApp";
                        btn1.closeDialog = true;
                        
                        m_dialog = DialogManager.showTwoBtnTextDialog(StringInfo.getString(StringInfo.STR_EXIT_GAME), btn0, btn1);
                    }
                }
            }
        }
    }

    IEnumerator WaitBackKeyCanUse()
    {
        yield return new WaitForSeconds(0.5f);

        isCanClick = true;
    }

    void quitApp()
    {
        m_isInExiting = true;
        StartCoroutine(Quit());
    }

    IEnumerator Quit()
    {
        yield return new WaitForSeconds(0.4f);
        JNIHelper.getInstance().SDKExit();
        CommonFunc.ExitGame();
    }
}
