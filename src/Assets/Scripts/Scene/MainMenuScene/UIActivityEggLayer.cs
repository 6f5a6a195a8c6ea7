/*
 * Runs the activity-egg panel of the pet shop. InitForActivity fills it from
 * petShopUI.activityEggInfo, and InitForNotAcitvity fills it with placeholder values; each one
 * also sets whether the lottery button can be clicked. The featured plant's details, 3D model and
 * star row are drawn into widgets owned by petShopUI. A lottery click checks the diamond balance
 * and sends request 20. onNetworkResponse then shows an EggResult and writes the returned
 * "current/max" progress back to the panel and to the cached egg info.
 */
using UnityEngine;

public class UIActivityEggLayer : MonoBehaviour 
{
	public PetShopUI petShopUI;
	
	public UILabel m_activityEggName;
	public UILabel m_activityEggTime;
	public UILabel m_activityEggLeftTime;
	public UILabel m_lotteryCost;
	public UILabel m_activityEggDesc;
	
	public UISlider m_luckySlider;
	public UILabel m_luckySliderNum;
	public UISprite m_fullProcessTip;
	
	public GameObject m_activityEggInfo;
	public GameObject m_notActivityEggInfo;
	
	public UIButton m_lotteryButton;
	
	public void InitForActivity()
	{
		SetLotteryButtonIfCanClick(true);
		m_activityEggInfo.SetActive(true);
		m_notActivityEggInfo.SetActive(false);
		ShowActivityEgg();
		ShowActivityEggPetInfo();
	}

	public void InitForNotAcitvity()
	{
		SetLotteryButtonIfCanClick(false);
		m_activityEggInfo.SetActive(false);
		m_notActivityEggInfo.SetActive(true);
		ShowNotActivityEgg();
		ShowNotActivityEggPetInfo();
	}
	
	/// <summary>
	/// Turning the BoxCollider off stops clicks without hiding the button; the placeholder view
	/// passes false.
	/// </summary>
	public void SetLotteryButtonIfCanClick(bool canUsed)
	{
		m_lotteryButton.GetComponent<BoxCollider>().enabled = canUsed;
	}
	
	/// <summary>
	/// Placeholder state: zero cost, an empty lucky bar showing 0/20, and the full-progress tip
	/// hidden.
	/// </summary>
	private void ShowNotActivityEgg()
	{
		m_lotteryCost.text = "0";
		m_activityEggDesc.text = "可开出？-？星高级宠物，有概率获得明星宠物";
		
		m_luckySliderNum.text = "0" + "/" + "20";
		m_luckySlider.sliderValue = 0.0f;
		m_fullProcessTip.gameObject.SetActive(false);
	}
	
	private void ShowNotActivityEggPetInfo()
	{
		// SetInfo(0) and DEFAULT_MODEL fill the shared detail view and model. The star row is
		// hidden because there is no plant to rate.
		petShopUI.m_uiPetExchangeDetailInfo.SetInfo(0);
		petShopUI.m_model.cameraDepth = 1.0f;
		petShopUI.m_model.initPlantModel(ManagePlantModel.DEFAULT_MODEL, petShopUI.m_uiPetExchangeDetailInfo.transform);
		
		petShopUI.m_petExchangeStarList.gameObject.SetActive(false);
	}
	
	private void ShowActivityEgg()
	{
		ActivityEggInfo activityEgg = petShopUI.activityEggInfo;
		
		m_activityEggName.text = activityEgg.eggInfo.eggName;
		m_activityEggTime.text = activityEgg.activityTime;
		m_activityEggLeftTime.text = CommonFunc.GetLeftTime(petShopUI.activityLeftTime);
		m_lotteryCost.text = activityEgg.eggInfo.lotteryFee.ToString();
		m_activityEggDesc.text = activityEgg.eggInfo.eggDesc;
				
		// process is text in the form "current/max"; for example, "5/20" gives 5 * 1.0f / 20 =
		// 0.25 on the slider.
		m_luckySlider.sliderValue = GetNumByString(activityEgg.eggInfo.process)[0] * 1.0f / GetNumByString(activityEgg.eggInfo.process)[1];
		m_luckySliderNum.text = activityEgg.eggInfo.process;
		
		// The full-progress tip shows only when current equals max, for example "20/20".
		if (GetNumByString(activityEgg.eggInfo.process)[0] == GetNumByString(activityEgg.eggInfo.process)[1])
		{
			m_fullProcessTip.gameObject.SetActive(true);
		}
		else
		{
			m_fullProcessTip.gameObject.SetActive(false);
		}
	}
	
	private void ShowActivityEggPetInfo()
	{
		cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(petShopUI.activityEggInfo.starPlantId);
		const_plant_max_value plantMaxValue = PersistenceGameData.GetInstance().getPlantMaxValueById(plant.plant_id);
		
		petShopUI.m_uiPetExchangeDetailInfo.SetInfo(plant.family, plant.attact_type, plant.plant_name, plant.plant_id, plant.plant_icon, plant.attack_attibute, plantMaxValue);
		
		// A plant_icon of 0 falls back to the default model; any other value loads the model for
		// plant_id.
		if (plant.plant_icon == 0)
		{
			petShopUI.m_model.initPlantModel(ManagePlantModel.DEFAULT_MODEL, petShopUI.m_uiPetExchangeDetailInfo.transform);
		}
		else
		{	
			petShopUI.m_model.initPlantModel((int)plant.plant_id, petShopUI.m_uiPetExchangeDetailInfo.transform);
		}
		
		// Stars from an earlier plant are removed first. Destroy takes effect at the end of the
		// frame, so childCount stays the same during the loop and every old child is visited.
		if (petShopUI.m_petExchangeStarList.transform.childCount != 0)
		{
			for (int i = 0; i < petShopUI.m_petExchangeStarList.transform.childCount; ++i)
			{
				Destroy(petShopUI.m_petExchangeStarList.transform.GetChild(i).gameObject);
			}
		}
		
		// This centres the star row around x = 0 in steps of 25. For max_plant_process 5 the start
		// is -(4)/2*25 = -50; for 4 it is -37.5, because the maths is done in float.
		Vector3 srartOffsetPos = new Vector3(-(plant.max_plant_process - 1) * 1.0f / 2 * 25, 0.0f, 0.0f);
		PlantStarManager.GetInstance().ShowPlantStar(plant, petShopUI.m_petExchangeStarList.transform, srartOffsetPos);
	}
	
	/// <summary>
	/// Input must look like "a/b". Without a slash, temp[1] throws IndexOutOfRangeException; a part
	/// that is not a number makes int.Parse throw FormatException.
	/// </summary>
	private int[] GetNumByString(string s)
	{
		int[] result = new int[2];
		string[] temp = s.Split('/');
		result[0] = int.Parse(temp[0]);
		result[1] = int.Parse(temp[1]);
		return result;
	}
	
	/// <summary>
	/// If the balance cannot cover lotteryFee, the recharge dialog opens and no request is sent.
	/// Otherwise the request carries the player id, the token and the egg's eggId as activityId.
	/// </summary>
	private void EggLotteryButtonClick()
	{
		if (!CommonFunc.CheckDiamondBalance(petShopUI.activityEggInfo.eggInfo.lotteryFee))
		{
			CommonFunc.RechargeDialog(gameObject);
			return;
		}
		
		ActivityEggLotteryReq req = new ActivityEggLotteryReq();
		req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.activityId = petShopUI.activityEggInfo.eggInfo.eggId;
		NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);

		Waiting.ShowWaiting();
	}
	
	private void Recharge()
	{
		CommonFunc.Recharge(petShopUI.gameObject.transform);
	}
	
	/// <summary>
	/// Only a response with errorType NONE and head code 228002 is processed. Any network error
	/// hides the waiting indicator and does nothing else.
	/// </summary>
	void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg)
	{
		if(errorType == TaltaNex.Network.JR_NetContants.MessageError.NONE)
		{
			if(msg.head.code == 228002)
			{
				ActivityEggLotteryResp resp = (ActivityEggLotteryResp)msg.message;
				if(resp.errorCode != 0)
				{
					Waiting.HideWaiting();
					Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);
				}
				else
				{
					Waiting.HideWaiting();
					
					GameObject result = CommonFunc.CreateGameObjectByPath("Prefab/PetShop/EggResult", null, new Vector3(0.0f, 0.0f, 0.0f));
					EggResult eggResult = result.GetComponent<EggResult>();
					eggResult.initEggResult(resp.lotteryPlantId, 20004, 3.0f);
					
					// The returned balanceInfo replaces the user's balance, so the diamonds spent
					// on the draw are reflected.
					UserData.GetInstance().ChangeUserBalance(resp.balanceInfo);
					
					m_luckySlider.sliderValue = GetNumByString(resp.process)[0] * 1.0f / GetNumByString(resp.process)[1];
					m_luckySliderNum.text = resp.process;
					// Writing the new progress into the cached egg info keeps ShowActivityEgg in
					// step when the panel is filled again.
					petShopUI.activityEggInfo.eggInfo.process = resp.process;
					
					if (GetNumByString(resp.process)[0] == GetNumByString(resp.process)[1])	
					{
						m_fullProcessTip.gameObject.SetActive(true);
					}
					else
					{
						m_fullProcessTip.gameObject.SetActive(false);
					}
				}
			}
		}
		else
		{
			Waiting.HideWaiting();
		}
	}
	
	void Start () 
	{
	}
	
	void Update () 
	{
	}
}
