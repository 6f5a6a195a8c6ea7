/*
 * Handles the lucky-egg panel's server traffic for the three egg cards. initLuckyEgg asks for egg
 * info, and the cards call OnLottery, OnBatchLottery or OnPlantPreview, each of which first
 * records the calling card in lotteryEgg. All three requests show the waiting indicator and share
 * onNetworkResponse, which picks a branch by message code. Egg info sets up the cards and the
 * preview list, a single draw opens an EggResult and may start a guide, and a batch draw opens a
 * reward dialog. Both kinds of draw then refresh the card's progress and the user's balance.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;

/// <summary>
/// 祈福蛋的面板，显示三种祈福蛋并提供相应的操作（祈福、宠物预览）
/// </summary>
public class LuckyEggManager : MonoBehaviour {

	/// <summary>
	/// 普通祈福蛋
	/// </summary>
	public LuckyEgg eggNormal;

	/// <summary>
	/// 高级祈福蛋
	/// </summary>
	public LuckyEgg eggAdvanced;

	/// <summary>
	/// 顶级祈福蛋
	/// </summary>
	public LuckyEgg eggSupper;

	/// <summary>
	/// Filled from the egg info response; until then OnPlantPreview returns early because the list
	/// is null.
	/// </summary>
	private List<Egg_Preview_Info> eggPreviewInfoList;

	/// <summary>
	///传入游戏时的祈福蛋实体
	/// </summary>
	private LuckyEgg lotteryEgg;

	/// <summary>
	/// 抽取宠物蛋
	/// </summary>
	public void OnLottery(LuckyEgg egg)
	{
		// The response handler reads lotteryEgg to pick the egg prefab and refresh progress, so it
		// must be set before the request goes out.
		this.lotteryEgg = egg;
		requestLuckyEggLottery();
	}                                          

	/// <summary>
	/// 批量抽取宠物蛋
	/// </summary>
	public void OnBatchLottery(LuckyEgg egg)
	{
		this.lotteryEgg = egg;
		requestBatchLuckyEggLottery ();
	}
	
	/// <summary>
	/// 宠物预览
	/// </summary>
	public void OnPlantPreview(LuckyEgg egg)
	{
        
		Debug.Log ("------- OnPlantPreview --------");
		this.lotteryEgg = egg;
		if(this.eggPreviewInfoList==null || this.eggPreviewInfoList.Count==0)
		{
			Debug.Log ("------- eggPreviewInfoList is null --------");
			return;
		}
		
		// Only the first entry whose eggId matches opens a preview layer; with no match nothing
		// opens.
		foreach (Egg_Preview_Info v in this.eggPreviewInfoList) {
			if(v.eggId == lotteryEgg.eggId)
			{
               
				// 打开祈福蛋预览菜单
				GameObject planiShowMenu = CommonFunc.CreateGameObjectByPath("Prefab/PetShop/PlantExchangeScene/PlantPreviewLayer",null,Vector3.zero);
                PlantPreview preview = planiShowMenu.GetComponent<PlantPreview>();
				preview.init(v);
				break;
			}
		}

		
	}
	
	/// <summary>
	/// 初始化祈福界面
	/// </summary>
	public void initLuckyEgg()
	{
		requestGetLuckyEgg ();
	}

	/// <summary>
	/// 获取祈福蛋基本信息的请求
	/// </summary>
	private void requestGetLuckyEgg()
	{
		Waiting.ShowWaiting ();

		GetLuckyEggReq req = new GetLuckyEggReq ();
		req.id = UserData.GetInstance ().GetPlayerInfo ().playerInfoId;
		req.token = UserData.GetInstance ().GetPlayerInfoToken ();

		// Every request uses this same handler, so responses are told apart by msg.head.code in
		// onNetworkResponse.
		NetWorkManager.getInstance().sendRequest(20,req,new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
	}

	/// <summary>
	/// 发送幸运蛋抽奖的请求
	/// </summary>
	private void requestLuckyEggLottery()
	{
		Waiting.ShowWaiting ();

		LuckyEggLotteryReq req = new LuckyEggLotteryReq ();
		req.id = UserData.GetInstance ().GetPlayerInfo ().playerInfoId;
		req.token = UserData.GetInstance ().GetPlayerInfoToken ();
		// The egg id comes from the card recorded by OnLottery.
		req.eggId = lotteryEgg.eggId;


		NetWorkManager.getInstance().sendRequest(20,req,new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
	}

	/// <summary>
	/// 发送幸运蛋批量抽奖的请求
	/// </summary>
	private void requestBatchLuckyEggLottery()
	{
		Waiting.ShowWaiting ();
		
		BatchLuckyEggLotteryReq req = new BatchLuckyEggLotteryReq ();
		req.id = UserData.GetInstance ().GetPlayerInfo ().playerInfoId;
		req.token = UserData.GetInstance ().GetPlayerInfoToken ();
		req.eggId = lotteryEgg.eggId;
		
		
		NetWorkManager.getInstance().sendRequest(20,req,new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
	}
	
	/// <summary>
	/// 处理服务器端响应 
	/// </summary>
	private void onNetworkResponse (JR_NetContants.MessageError errorType, JR_Message msg)
	{
		if(errorType==JR_NetContants.MessageError.SUCCESS)
		{
			switch(msg.head.code)
			{
				case 229001 : 
				{
					GetLuckyEggResp resp = (GetLuckyEggResp)msg.message;
					if(resp.errorCode ==0)
					{
						this.eggPreviewInfoList = resp.eggPreviewInfoList;
						// Cards map to eggList by position 0, 1 and 2, so the response must carry
						// at least three entries in that order.
						this.eggNormal.initEgg(resp.eggList[0],this);
						this.eggAdvanced.initEgg(resp.eggList[1],this);
						this.eggSupper.initEgg(resp.eggList[2],this);
					}
                    else
                    {
                        // On an error the running guide is ended before the server message is
                        // toasted.
                        GuideManager.getInstance().EndGuid();
                        Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                    }
					Waiting.HideWaiting();
					break;
				}
				case 229002 : 
				{
					LuckyEggLotteryResp resp = (LuckyEggLotteryResp)msg.message;
					if(resp.errorCode == 0)
					{
                        Debug.Log("resp.lotteryPlantId=" + resp.lotteryPlantId);
                        Debug.Log("resp.process=" + resp.process);
                        // A plant id of 0 counts as a failed grant: the guide ends and a toast is
                        // shown instead of the result layer.
                        if (resp.lotteryPlantId != 0)
                        {
                            GameObject eggResult = CommonFunc.CreateGameObjectByPath("Prefab/PetShop/EggResult", null, Vector3.zero);
                            // Depth 3 puts the result layer's camera at 3 and its egg animation
                            // camera at 4.
                            eggResult.GetComponent<EggResult>().initEggResult(resp.lotteryPlantId, this.lotteryEgg.eggId, 3);
                            // A nonzero guideId starts that guide, and it is drawn on the result's
                            // layerCamera only when StartGuiding reports BeginGuiding.
                            if (resp.guideId != 0)
                            {
                                GuideManager.getInstance().SetGuideId(resp.guideId);
                                GuideManager.GuideState state = GuideManager.getInstance().StartGuiding();
                                if (state == GuideManager.GuideState.BeginGuiding)
                                {
                                    GuideManager.getInstance().ShowGuild(eggResult.GetComponent<EggResult>().layerCamera, 0);
                                }
                            }
                        }
                        else
                        {
                            GuideManager.getInstance().EndGuid();
                            Toast.showToast("宠物发放失败，请联系管理员", ToastConfig.ToastShowLength.longLen);
                        }
						Debug.Log("resp.process " + resp.process);
						// Progress and balance are updated whether or not a plant was granted.
						this.lotteryEgg.refreshProcess(resp.process);
                        UserData.GetInstance().ChangeUserBalance(resp.balanceInfo);

					}
                    else
                    {
                        Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
                    }
					Waiting.HideWaiting();
					break;
				}
				case 229003:
				{
					BatchLuckyEggLotteryResp resp = (BatchLuckyEggLotteryResp)msg.message;
					if(resp.errorCode == 0)
					{
						Debug.Log("resp.lotteryPlantId=" + resp.lotteryPlantIdList);
						Debug.Log("resp.process=" + resp.process);
						// A null or empty list skips the dialog, but progress and balance still
						// refresh below.
						if(resp.lotteryPlantIdList != null && resp.lotteryPlantIdList.Count>0)
						{
                            Debug.Log("resp.lotteryPlantIdList.Count " + resp.lotteryPlantIdList.Count);

                            ShowBatchEggResult(resp);
                        }
                        else
                        {
                            Debug.Log("resp.lotteryPlantIdList.Count " + 0);
                        }
						this.lotteryEgg.refreshProcess(resp.process);
                        UserData.GetInstance().ChangeUserBalance(resp.balanceInfo);

					}else
					{
						Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
					}
					Waiting.HideWaiting();
					break;
				}
			}
		}else
		{
			// A transport error only hides the waiting indicator; no toast is shown.
			Waiting.HideWaiting();
		}
	}

    private void ShowBatchEggResult(BatchLuckyEggLotteryResp resp)
    {
        List<DialogIconDefine> dialogIconList = new List<DialogIconDefine>();
        // At most five rewards are listed; e.g. seven entries show only the first five.
        for (int i = 0; i < Mathf.Min(5, resp.lotteryPlantIdList.Count); i++)
        {
            DialogIconDefine diaICon = new DialogIconDefine();
            diaICon.IconId = resp.lotteryPlantIdList[i].goodsIcon;
            diaICon.Number = resp.lotteryPlantIdList[i].goodsNum;
            diaICon.name = resp.lotteryPlantIdList[i].goodsName;
            dialogIconList.Add(diaICon);
        }
        string title = "恭喜您获得：";
        DialogManager.showMoreIconListDialog(title, null, dialogIconList);
    }
}
