/*
 * Routes taps on 3D main-menu objects to scene changes. Each frame it is not locked, a ray from
 * the cursor through the menu camera picks the first collider; if that collider carries
 * MainMenuItemInfo, a static half-second lock is set and the static OnClick dispatches on the
 * item's string key. Most keys load a scene. The world boss key first checks boss state, then
 * sends a network request whose response may re-request the next boss before loading the boss
 * scene. The static OnClick goes through the instance stored in Awake, so a component must have
 * awoken first.
 */
using UnityEngine;
using TaltaNex.Network;

public class MenuMenu3DOnClick : MonoBehaviour {
	Camera m_3DCamera;

	/// <summary>
	/// Click lock shared by all instances; a hit sets it, and it is cleared by resetIsHit 0.5 s
	/// later and in Start.
	/// </summary>
	static bool isHit;

    public static MainMenuSceneManager m_sceneManager = null;    //主界面管理，场景切换（从主界面->匹配界面）

    static MenuMenu3DOnClick m_instance;

    public bool m_isCanClick;

    void Awake()
    {
        GameObject tmpObj = GameObject.Find("SceneManager");
        if (tmpObj)
        {
            m_sceneManager = tmpObj.GetComponent<MainMenuSceneManager>();
        }
        // The static OnClick forwards to this instance; a later Awake replaces it.
        m_instance = this;
    }

	void Start () {
		m_3DCamera = MainMenuSceneCameraManager.GetInstance().GetUsedCamera();
		MenuMenu3DOnClick.isHit = false;
	}
	
	void Update () {
		if (isHit || !m_isCanClick) {
			return;
		}

		if (Application.isPlaying) {  
			Ray ray = m_3DCamera.ScreenPointToRay(Input.mousePosition);
			RaycastHit rayhit;
			if (Physics.Raycast(ray, out rayhit)) {
				MainMenuItemInfo _temp = rayhit.collider.gameObject.GetComponent<MainMenuItemInfo>();
				if (_temp) {
					// Locking before OnClick stops the following frames from firing again while
					// the scene loads; the Invoke lifts the lock after 0.5 s.
					isHit = true;

					Invoke("resetIsHit", 0.5f);

					OnClick(_temp);
				}
			}
		}
	}

	public static void OnClick(MainMenuItemInfo info) {
		SoundPlayer.getInstance().playSoundEffectById(1);

		if (info.m_itemInfo == "instance") {
			m_instance.ShowInstance();
		} 
		else if (info.m_itemInfo == "petshop") {
            m_instance.ShowPetShop();
		} 
		else if (info.m_itemInfo == "match") {
			m_instance.ShowMatch();
		} 
		else if (info.m_itemInfo == "gold") {
			m_instance.ShowGold();
		} 
		else if (info.m_itemInfo == "rank") {
			m_instance.ShowRank();
		} 
		else if (info.m_itemInfo == "mysterycave") {
			m_instance.ShowMysteryCave();
		}
		else if (info.m_itemInfo == "worldboss") {
			JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_ATTACK_BOSS,UMengEventConfig.EVENT_LABEL);
			if(DailyBossInfo.getInstance().GetIsBossShow())
			{
				bool ismayenter = DailyBossInfo.getInstance().EnterWorldBossLayerCheck();
				if(ismayenter == false)
				{
					Toast.showToast("世界BOSS已死，请明日再挑战",ToastConfig.ToastShowLength.shortLen);
				}
				else
				{
					m_instance.SendGetWorldBossDetailInfo();
				}
			}
		}
		else if (info.m_itemInfo == "gem") {
			m_instance.ShowCutGem();
		}
		else {
			// Any other key is sent as a method name to the item's object; with
			// DontRequireReceiver a missing method is ignored.
			info.gameObject.SendMessage(info.m_itemInfo, SendMessageOptions.DontRequireReceiver);
		}
	}

    void SendGetWorldBossDetailInfo()
    {
        GetWorldBossReq msg = new GetWorldBossReq();
        msg.id = UserData.GetInstance().GetPlayerInfoId();
        msg.token = UserData.GetInstance().GetPlayerInfoToken();
        msg.bossId = DailyBossInfo.getInstance().GetWorldBossID();
        // The waiting overlay stays up until onNetworkResponse hides it.
        NetWorkManager.getInstance().sendRequest(21, msg, onNetworkResponse);

        Waiting.ShowWaiting();
    }

    void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, JR_Message msg)
    {
        if (errorType == JR_NetContants.MessageError.NO_ERROR)
        {
            switch (msg.head.code)
            {
                case 227012:
                    {
                        Waiting.HideWaiting();
                        GetWorldBossResp temp = (GetWorldBossResp)msg.message;
                        if (temp.errorCode == 0)
                        {
							// While the boss status is 5 and the id isn't the last one, the id
							// advances and the request repeats, so the chain stops at the first
							// other status or at the last id.
							if(temp.bossDetailInfo.bossStatus == 5 && DailyBossInfo.getInstance().IsLastBossId(DailyBossInfo.getInstance().GetWorldBossID()) == false)
							{
								DailyBossInfo.getInstance().GetNextBossId();
								Waiting.ShowWaiting();
								SendGetWorldBossDetailInfo();
								return;
							}
                            // Boss detail and rank list are stored before the load so the boss
                            // scene can read them.
                            WorldBossData.getInstance().SetBossDetailInfoAndRankList(temp.bossDetailInfo, temp.rankList);
                            CommonFunc.LoadNewLevel("WorldBossScene");
                        }
                        else
                        {
                            Toast.showToast(temp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                        }
                    }
                    break;
                default:
                    break;
            }
        }
        else
        {
            // On the error path only code 127012 hides the overlay; any other code is ignored in
            // both branches.
            switch (msg.head.code)
            {
                case 127012:
                    {
                        Waiting.HideWaiting();
                    }
                    break;
                default:
                    break;
            }
        }
    }

	void resetIsHit() {
		MenuMenu3DOnClick.isHit = false;
	}

	void ShowShop() {
		CommonFunc.LoadNewLevel("ShopAndWarehouseScene");
	}
	
	void ShowMatch() {
		CommonFunc.LoadNewLevel("MatchScene"); 
	}

	void ShowInstance() {
		CurrectInstanceInfo.getInstance().clearCurrectInstance();
		CommonFunc.LoadNewLevel("InstanceScene"); 
	}

	void ShowPetShop() {
		CommonFunc.LoadNewLevel("PetShopScene"); 
	}

	void ShowSpriteHouse() {
		CommonFunc.LoadNewLevel("SpriteHouseScene"); 
	}

	void ShowGold() {
		CommonFunc.LoadNewLevel("GoldScene"); 
	}

	void ShowRank() {
		CommonFunc.LoadNewLevel("RankEntry"); 
	}
	void ShowMysteryCave() {
		JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_SCARYCAVE,UMengEventConfig.EVENT_LABEL);
		CommonFunc.LoadNewLevel("MysteryCaveScene");
	}

	void ShowCutGem() {
		CommonFunc.LoadNewLevel("GemScene"); 
	}
}
