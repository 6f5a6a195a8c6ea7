/*
 * Runs the match hub screen: it plays its background music, sets the title and registers with the
 * back-key, layer and guide managers. Opening solo PvP or the enrolment match list hides the hub's
 * title, content and exit button. The child layer is then created at x 10000 and given a reference
 * back, so it can show the hub again. The enrolment list is fetched from the server first and
 * opened only when it is non-empty. The static direct-entry flag, set by MatchLayer, makes Start
 * reopen solo PvP straight away.
 */
using TaltaNex.Network;
using System.Collections.Generic;
using UnityEngine;

public class MatchMainLayer : BackDeal
{
    // 标记当前是否是首先进入竞技界面
    public static bool mIsDirectEnterMatch = false;

	public List< Camera > m_cameraList;

    public GameObject titleView;
    public GameObject contentView;
    public GameObject exitButton;

    public static void SetIsDirectEnterMatch(bool isDirectEnterMatch)
    {
        mIsDirectEnterMatch = isDirectEnterMatch;
    }
	
	void Start()
	{
        SoundPlayer.getInstance().playBgMusicById(1011);
		BackDealManager.getInstance().Add( this );

        titleView.GetComponentInChildren<UILabel>().text = StringInfo.getString(StringInfo.MATCH_TITLE);

        LayerManager.getInstance().addLayer(gameObject);
        GuideManager.getInstance().AddStep(m_cameraList);

        if (mIsDirectEnterMatch)
        {
            // Reopens solo PvP at once when MatchLayer set the flag and was not left through its
            // Close method.
            OnSoloItem(null);
        }
    }
	
	void OnDestroy()
	{
       BackDealManager.getInstance().Del( this );
        LayerManager.removeLayer(gameObject);
	}
	
	void OnSoloItem( GameObject item )
	{
        showContentView(false);
        GameObject soloPvpLayer = CommonFunc.CreateGameObjectByPath("Prefab/MatchLayer/MatchLayer", null, new Vector3(10000, 0, -2));
        MatchLayer matchLayer = soloPvpLayer.GetComponent< MatchLayer >();
        matchLayer.matchMainLayerManager = this;
	}
	
	void OnEnrollMatch( GameObject item )
	{
		GetMatchList();
	}
	
	void GetMatchList()
	{
		GetMatchListReq war = new GetMatchListReq();
		war.id = UserData.GetInstance().GetPlayerInfoId();
		war.token = UserData.GetInstance().GetPlayerInfoToken();
		NetWorkManager.getInstance().sendRequest( 21, war, onNetworkResponse );
		Waiting.ShowWaiting();
	}
	
	void onNetworkResponse( JR_NetContants.MessageError errorType, JR_Message msg )
	{
		if( errorType == JR_NetContants.MessageError.NONE )
		{
			switch( msg.head.code )
			{
				case ( int )CProMessageDefine.MsgType.MSG_GET_MATCHLIST_RESP:
					Waiting.HideWaiting();
					GetMatchListResp resp = ( GetMatchListResp )msg.message;
                    // The extra PK cost is stored in the shared enrolment info before the error
                    // code is checked, so it is written even for a failed response.
                    CurrentEnrollMatchInfo.getInstance().extractPkCostDiamond = resp.extractPkCostDiamond;
					if( resp.errorCode == 0 )
					{
                        // An empty list only shows a short toast and keeps the hub visible.
                        if (resp.matchList.Count == 0)
                        {
                            Toast.showToast(StringInfo.getString(StringInfo.STR_NO_MATCH), ToastConfig.ToastShowLength.shortLen);
                        }
                        else
                        {
                            showContentView(false);
                            GameObject soloPvpLayer = CommonFunc.CreateGameObjectByPath("Prefab/MatchLayer/UIEnrollMatchListLayer", null, new Vector3(10000, 0, -2));
                            UIEnrollMatchListLayer matchList = soloPvpLayer.GetComponent< UIEnrollMatchListLayer >();
                            matchList.Init(resp);
                            matchList.matchMainLayerManager = this;
                        }
					}
					else
					{
						Toast.showToast( resp.errorMessage, ToastConfig.ToastShowLength.minddleLen );
					} 
					break;
			}
		}
		else
		{
			// On a network error the waiting indicator is hidden and nothing else changes.
			Waiting.HideWaiting();
		}
	}
	
	void OnTeamItem( GameObject item )
	{
    }
	
	void OnSocietiesItem( GameObject item )
	{
    }

    public override void DealBackKey()
    {
        OnExitClicked();
    }

	/// <summary>
	/// The exit button and the back key both lead here and load MainMenuScene.
	/// </summary>
	void OnExitClicked()
	{
		CommonFunc.LoadNewLevel( "MainMenuScene" );
	}

    /// <summary>
    /// Hides or shows the title, content and exit button together; MatchLayer calls it with true
    /// when it closes.
    /// </summary>
    public void showContentView( bool isShow)
    {
        titleView.SetActive(isShow);
        contentView.SetActive(isShow);
        exitButton.SetActive(isShow);
    }
}
