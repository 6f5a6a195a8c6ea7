/*
 * Drives the plant-mixing panel. A main plant from a shared user_plant list takes material plants
 * picked in ManageSelectList, and the panel previews the experience and the cost before asking the
 * server to consume the materials. initPlantMix must run first to set the list and the main index.
 * ManageSelectList then hands its picked index list back through refreshAddedPlant, and that list
 * becomes addedPlantIndexList. The gold and diamond buttons store the pay type, run
 * checkMixAvailable and send the request. A successful reply is held while a one-second use
 * animation plays; after that the materials are removed from the shared list and the result tip is
 * shown.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;

public class ManagePlantMix : MonoBehaviour {

	#region fields of ui component
	public GameObject emptyGameObject;//文本编辑下使用
	public UICamera uiCamera;//空对象的父节点

	public UILabel plantName;//动物名字
	public UILabel expNeed;//还需要多少才能升级
	public UILabel expMix;//将此动物作为材料可以获取多少经验
	public UILabel moneyCost;//金币花费
	public UILabel diamondCost;//钻石花费
	public GameObject costView;

	public Transform[] plantCells;//排序
	public Transform plantIconParent;//加入的动物的头像的父对象位置
	public Transform useAnimParent;
	#endregion

	public PlantScene plantSceneManager;
	public ManageSelectList selectListManager;
	
	/// <summary>
	/// Index of the main plant in userPlantList. The select list never offers this index as a
	/// material.
	/// </summary>
	private int currentPlantIndex;//当前角色在糖果屋列表中的下标
	/// <summary>
	/// The same list object the caller passed to initPlantMix, so consumed materials removed here
	/// are also gone from the caller's list.
	/// </summary>
	private List<user_plant> userPlantList;//糖果屋动物列表引用
	private user_plant currentPlantInfo;//当前动物的信息
	/// <summary>
	/// Indexes into userPlantList. refreshAddedPlant replaces this field with the list it is given
	/// rather than copying it.
	/// </summary>
	private List<int> addedPlantIndexList;//当前加入的动物
	

	/// <summary>
	/// 1 for gold, 2 for diamonds. It is kept in a field because requestStrengthenPlant can be
	/// reached later from the confirm dialog, with no arguments.
	/// </summary>
	private byte payType_temp;//支付方式
	/// <summary>
	/// Holds the successful reply across the one-second delay until useAnimDidFinished applies it.
	/// </summary>
	private StrengthenPlantResp resp_temp;//返回的信息

	/// <summary>
	/// 初始化，实在addPlant之前显示
	/// </summary>
	/// <param name="plant">Plant.</param>
	public void initPlantMix(List<user_plant> plantList, int index){
		// The panel starts with an empty material list, so the preview shows zero costs and the
		// guide step is not advanced.
		currentPlantIndex = index;
		userPlantList = plantList;
		currentPlantInfo = plantList[index];
		//设置动物等级信息
		refreshAddedPlant(new List<int>(0));
	}


	/// <summary>
	/// 刷新融合信息
	/// </summary>
	/// <param name="addedPlantList">Added plant list.</param>
	public void refreshAddedPlant(List<int> addedPlantList){
		// The guide advances only once materials are present, so the empty call from initPlantMix
		// leaves it where it is.
		if(addedPlantList.Count != 0){//一个都没有的时候可以开始push
			Camera guideCamera = uiCamera.GetComponent<Camera>();
			GuideManager.getInstance().AddStep(guideCamera);//融合第一只宠物，第6点
		}

		CommonFunc.DestroyAllChild(plantIconParent);//清除icon，再重新加载，省麻烦
		
		addedPlantIndexList = addedPlantList;//先置好再去refreshItemForVaild
		
		plantName.text = "[ffff00]" + currentPlantInfo.GetPlantName() + "[-] 当前等级 [ffff00]" + currentPlantInfo.plantInfo.plantLevel + "[-]";
		
		// At max level the panel shows the blocked message, clears the experience preview and
		// hides the cost view before any icon is built.
		if(currentPlantInfo.plantInfo.isReachMaxLevel == 1){
			//到最大等级了
			expNeed.text = "等级已达上限，不能融合";
			expMix.text = string.Empty;
			costView.SetActive(false);
			return;
		}
		
		// Remaining experience is expGap minus effortExp; for example, 500 and 320 give 180.
		expNeed.text = "升级到下一级需要经验：\n      [ffff00]" + (currentPlantInfo.plantInfo.expGap-currentPlantInfo.plantInfo.effortExp) + "[-]";
		
		float addedExp = 0;//加入的经验
		for (int i = 0; i < addedPlantIndexList.Count; ++ i) {
			user_plant userplant = userPlantList[addedPlantIndexList[i]];
			// Icon i is placed at plantCells[i], so the material count must stay within the cells;
			// the select list caps it at six.
			GameObject temp = CommonFunc.CreateGameObjectByPath("Prefab/MainMenuScene/PlantLayer/IconNode", 
			                                                    plantIconParent, 
			                                                    plantCells[i].localPosition);

			temp.GetComponent<IconNode>().initIconNode(
				userplant.plantInfo.plantIconId,
				userplant.plantInfo.plantLevel,
				userplant.plantDetail.family);

			// Each material gives 30% of its plantExp if it shares the main plant's family,
			// otherwise 20%, plus 100 times plant_process squared. For example, plantExp 1000 in
			// the same family with plant_process 2 gives 300 + 400 = 700. The sum is rounded up
			// for display.
			addedExp += userplant.plantInfo.plantExp*(currentPlantInfo.plantDetail.family == userplant.plantDetail.family?0.3f:0.2f) + Mathf.Pow(userplant.plantDetail.plant_process, 2) * 100;
		}//客户端算了算了
		
		expMix.text = "本次融合可获得标准经验值：\n      [ffff00]" + (int)Mathf.Ceil(addedExp) + "[-]";
		// Gold cost is main level × material count × 100, so level 10 with 3 materials costs 3000.
		// Diamond cost is 10 per material, here 30.
		moneyCost.text = "" + currentPlantInfo.plantInfo.plantLevel*addedPlantList.Count*100;
		diamondCost.text = "" + addedPlantList.Count*10;
		costView.SetActive(true);
	}
	//刷新结果提示
	private void showMixResult(byte mixResultType){
		//播放音效
		SoundPlayer.getInstance().playSoundEffectById(16);

		// The tip prefab is created without a parent and destroys itself after its display time.
		GameObject resultTip = (GameObject)GameObject.Instantiate(
			Resources.Load(
				"Prefab/MainMenuScene/PlantLayer/MixResultTip"));
		resultTip.GetComponent<MixResultTip>().initMixResultTip(mixResultType);
	}
	
	#region btn action
	/// <summary>
	/// A max-level plant at level 99 cannot mix at all, and any other max-level plant must evolve
	/// first. Otherwise the select list opens with the current picks and the main index to skip.
	/// </summary>
	private void OnPlantAdd(GameObject go){
		//达到等级上限时不能融合
		if(currentPlantInfo.plantInfo.isReachMaxLevel == 1 && 
		   currentPlantInfo.plantInfo.plantLevel == 99){
			Toast.showToast("等级已达上限，不能融合", ToastConfig.ToastShowLength.minddleLen);
			SoundPlayer.getInstance().playSoundEffectById(19);
			return;
		}else if(currentPlantInfo.plantInfo.isReachMaxLevel == 1){
			Toast.showToast("等级已达上限，请先进化再融合", ToastConfig.ToastShowLength.minddleLen);
			SoundPlayer.getInstance().playSoundEffectById(19);
			return;
		}else {
			//添加动物到列表
			selectListManager.initPlantMixList(userPlantList,
			                                   addedPlantIndexList,
			                                   currentPlantIndex);
		}
	}
	
	/// <summary>
	/// Both pay buttons record their type and then run the same checks.
	/// </summary>
	private void OnGoldMix(){
		//使用金币融合
		payType_temp = 1;
		checkMixAvailable();
	}
	
	private void OnDiamondMix(){
		//使用钻石融合
		payType_temp = 2;
		checkMixAvailable();
	}
	
	private void checkMixAvailable(){
		// An unusable VIP plant gets the VIP dialog, and every chosen material is dropped, both
		// icons and indexes, so the picks must be made again.
		if(!CommonFunc.VipPlantCanUsed(currentPlantInfo.plantInfo.playerPlantId)){
			//不能用的vip宠物
			List<VIPDialogType> tmpTips = new List<VIPDialogType>();
			tmpTips.Add(VIPDialogType.care);
			CommonFunc.showVipPlantDialog(currentPlantInfo.plantInfo.playerPlantId, tmpTips);

			CommonFunc.DestroyAllChild(plantIconParent);
			
			for (int i = addedPlantIndexList.Count-1; i >= 0; i--) {
				addedPlantIndexList.RemoveAt(i);
			}
			
			return;
		}
		//达到等级上限时不能融合
		if(currentPlantInfo.plantInfo.isReachMaxLevel == 1 && 
		   currentPlantInfo.plantInfo.plantLevel == 99){
			Toast.showToast("等级已达上限，不能融合", ToastConfig.ToastShowLength.minddleLen);
			SoundPlayer.getInstance().playSoundEffectById(19);
			return;
		}
		
		if(currentPlantInfo.plantInfo.isReachMaxLevel == 1){
			Toast.showToast("等级已达上限，请先进化再融合", ToastConfig.ToastShowLength.minddleLen);
			SoundPlayer.getInstance().playSoundEffectById(19);
			return;
		}
		
		// The checks run in order: VIP, max level, empty selection, then the rarity warning. With
		// no materials the request is not sent.
		if(addedPlantIndexList.Count == 0){
			Toast.showToast("请选择融合宠物", ToastConfig.ToastShowLength.minddleLen);
			SoundPlayer.getInstance().playSoundEffectById(19);
			return;
		}else {
			bool hasHighRarityPlant = false;
			// A material with plant_process above 3 counts as high rarity. One whose
			// max_plant_process is 6 or more counts as rare, and the rare warning wins when both
			// apply.
			foreach(int index in addedPlantIndexList){
				if(userPlantList[index].plantDetail.plant_process > 3){
					hasHighRarityPlant = true;
				}
			}
			//含有稀有宠物的话，弹出提示框
			bool hasRarePlant = false;
			foreach(int index in addedPlantIndexList){
				if(userPlantList[index].plantDetail.max_plant_process >= 6){
					hasRarePlant = true;
				}
			}

			string tip = string.Empty;
			if(hasRarePlant){
				tip = "宠物融合后会消失，您所融合的宠物中包含可进化至六星的[ff0000]【稀有宠物】[-]，是否继续融合？";
			}else if(hasHighRarityPlant){
				tip = "宠物融合后会消失，您所融合的宠物中包含四星或以上的宠物，是否继续融合？";
			}
			// When a warning applies, the request waits on the dialog. The confirm button is given
			// this GameObject and the method name, so it reaches requestStrengthenPlant by name.
			if(tip != string.Empty){
				DialogBtnDefine confirm = new DialogBtnDefine();
				confirm.BtnText = StringInfo.getString("确认");
				confirm.ClickBtnListener = gameObject;
				confirm.ClickFuncName = "requestStrengthenPlant";
				confirm.obj = gameObject;
				
				DialogBtnDefine cancel = new DialogBtnDefine();
				cancel.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
				DialogManager.showTwoBtnTextCommonDialog(tip, confirm, cancel);
			}else{
				requestStrengthenPlant();
			}
		}
	}
	
	/// <summary>
	/// Builds the request from the main plant id, the player plant id of each material in pick
	/// order, and the stored pay type.
	/// </summary>
	private void requestStrengthenPlant(){
		Waiting.ShowWaiting();
		List<SimpleString> consumePlantIds = new List<SimpleString>(addedPlantIndexList.Count);
		
		foreach(int index in addedPlantIndexList){
			consumePlantIds.Add(new SimpleString(userPlantList[index].plantInfo.playerPlantId));
		}
		
		StrengthenPlantReq req = new StrengthenPlantReq ();
		req.id = UserData.GetInstance().GetPlayerInfoId();
		req.token = UserData.GetInstance().GetPlayerInfoToken();
		req.playerPlantId = currentPlantInfo.plantInfo.playerPlantId;
		req.consumePlantIds = consumePlantIds;
		req.payType = payType_temp;
		
		NetWorkManager.getInstance ().sendRequest(
			20, 
			req, 
			onNetworkResponse);
	}
	#endregion
	
	/// <summary>
	/// Only a reply with the expected head code is handled and clears the waiting indicator. On a
	/// transport error the indicator is cleared with no message.
	/// </summary>
	private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg) {
		if (errorType == JR_NetContants.MessageError.None) {
			if (msg.head.code == 221134) {
				Waiting.HideWaiting();
				StrengthenPlantResp resp = msg.message as StrengthenPlantResp;
				// A server-side error shows its message and leaves the picks and the list
				// unchanged.
				if (resp.errorCode != 0) {
					Toast.showToast(resp.errorMessage,ToastConfig.ToastShowLength.minddleLen);
				}else{
					//播放使用动画
					resp_temp = resp;
					startUseAnim();					
				}
			}
		}else{
			//请求超时或,报错
			Waiting.HideWaiting();
		}
	}
	
	/// <summary>
	/// Plays one use animation per material at its icon cell. It then blocks input with the empty
	/// layer until useAnimDidFinished runs one second later.
	/// </summary>
	private void startUseAnim(){
	///Use Anim
		for (int i = 0; i < addedPlantIndexList.Count; i++) {
			GameObject anim = CommonFunc.CreateGameObjectByPath("Prefab/Common/List/useAnim", 
			                                                    useAnimParent, 
			                                                    plantCells[i].localPosition);

			anim.transform.localScale = new Vector3(72f,72f,1f);
		}
		LayerManager.getInstance().addLayer(emptyGameObject);//使上1秒底层不可点击
		Invoke("useAnimDidFinished", 1);

	}

	private void useAnimDidFinished(){
		// Applies the new balance and replaces the main plant's plantInfo with the server's detail
		// before the list is changed.
		UserData.GetInstance().ChangeUserBalance(resp_temp.balanceInfo);
		currentPlantInfo.plantInfo = resp_temp.playerPlantDetailInfo;
		//数据
		int pos = currentPlantIndex;
		addedPlantIndexList.Sort();//如果不排序就会出现，选中了动物，然后进循环删除动物，把动物删除了本应该删除动物而没有删除，而是删除了角色
		// Removal runs from the highest index down, so each RemoveAt leaves the lower indexes
		// pointing at the right plants; for example, picks [6, 1] sort to [1, 6], and 6 is removed
		// before 1. pos drops once per removed index below the main one, so main at 4 with picks 1
		// and 6 gives 3.
		for(int i = addedPlantIndexList.Count-1; i>=0; --i){
			int aIndex = addedPlantIndexList[i];
			if(aIndex < currentPlantIndex){
				pos --;
			}
			userPlantList.RemoveAt(aIndex);
		}
		Toast.showToast("获得" + resp_temp.detalExp + "经验", ToastConfig.ToastShowLength.shortLen);

		showMixResult(resp_temp.strengthenType);

		// Refreshes the scene by the main plant's id, then clears the animations and lifts the
		// input block.
		plantSceneManager.refreshPlantInfo(currentPlantInfo.plantInfo.playerPlantId);

		CommonFunc.DestroyAllChild(useAnimParent);
		LayerManager.removeLayer(emptyGameObject);
	}
}
