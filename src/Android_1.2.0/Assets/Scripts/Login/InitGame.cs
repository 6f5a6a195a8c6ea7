/*
 * Sets up the title screen: it plays music, hides the start button, picks which logo to hide by
 * platform, and runs the resource update check on the first load only. The start button appears
 * when that check reports success, or immediately on later loads. Pressing start resets cached
 * activity, lottery and gem-cutting data, marks other screens as first-loaded, and opens the
 * third-party or account login.
 */
using UnityEngine;
using System.Collections.Generic;

public class InitGame : MonoBehaviour {

    public GameObject m_normalLogo;
    public GameObject m_specialLogo;

     public UIButtonMessage UI_StartGameBtn;

     public LoginSceneManager sceneManager;

     /// <summary>
     /// Static, so it survives scene reloads, and the resource check runs only once per process.
     /// </summary>
     static bool m_IsFirstLoad = true;
	// Use this for initialization
    void Start()
	{
        SoundPlayer.getInstance().playBgMusicById(1001);
		UI_StartGameBtn.gameObject.SetActive(false);

		LayerManager.getInstance().addLayer(this.gameObject);
		// On Apple platforms, or when IsImportApk returns 0, the special logo is hidden; otherwise
		// the normal logo is hidden.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer ||  Application.platform == RuntimePlatform.OSXEditor || JNIHelper.getInstance().IsImportApk() == 0)
        {
            if (m_specialLogo != null)
            {
                m_specialLogo.SetActive(false);
            }
        }
        else
        {
            if (m_normalLogo != null)
            {
                m_normalLogo.SetActive(false);
            }
        }

        JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_EXTRACTING_END, "before");
        CheckRes();
	}

    void CheckRes()
    {
        if (m_IsFirstLoad)
        {
            m_IsFirstLoad = false;
            ResourceUpdateManager.GetInstance().CheckRes();
            // DoResSuc is registered as the end callback and leads to ShowLoginBtn.
            ResourceUpdateManager.GetInstance().SetResEndDelegate(new UIResourceUpdateLayer.DoResSuc(DoResSuc));
        }
        else
        {
            UI_StartGameBtn.gameObject.SetActive(true);
        }
    }

	void OnDestroy()
	{
		LayerManager.removeLayer(this.gameObject);
	}
    
    void DoResSuc()
    {
        ShowLoginBtn();
    }

    public void ShowLoginBtn()
    {
        UI_StartGameBtn.gameObject.SetActive(true);
    }
	
	void onLoginClicked()
    {
        ChatroomData.getInstance().SetInitFlag(false);
        ActivityData.getInstance().SetDailyLottery(null);
        ActivityData.getInstance().SetExcitingActivitiesList(null);
        ActivityData.getInstance().SetShakeDiamond(null);
        ActivityData.getInstance().SetSystemGiftBagList(null);
        UICutGemDataManager.GetInstance().SetCurrentCutTypeAndFreeTime(1, new List<PlayerCuttingFreeTimes>());

        ActivityData.getInstance().setTreasure(null);
        UILotteryDetailInfo.ClearHistoryInfo();

        JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_CLICKSTART, UMengEventConfig.EVENT_LABEL);
        MainMenuSceneManager.m_isFirstLoad = true;
        ContinueLoginLayer.m_isFirstLoad = true;
        // Hidden before branching, so the button cannot be pressed again while a login view opens.
        UI_StartGameBtn.gameObject.SetActive(false);
        if (JNIHelper.getInstance().isThirdPartLogin())
        {
            sceneManager.showPlatformLogin();
        }
        else
        {
            sceneManager.showUserLogin();
        }
	}

}
