/*
 * Shows a rename dialog for one plant, checks the typed name locally and sends a paid rename
 * request. initPlantRename must be called first to store the target plant and show the panel.
 * Checks run in order: not empty, length 3 to 8, enough diamonds for the fixed cost. On a
 * successful reply the cost is taken from the cached player info, the nickname is written to the
 * stored plant, and PlantScene is refreshed with the name read back from SpriteHouseData.
 */
using UnityEngine;
using TaltaNex.Network;

public class ManagePlantRename : MonoBehaviour {
	/// <summary>
	/// The same value is used for the diamond check before the request and for the local deduction
	/// after success.
	/// </summary>
	private const int PLANT_RENAME_COST = 10;
	#region filed of UILabel
	public UILabel UILabel_renameTitle;
	public UILabel UILabel_renameContent;
	public UILabel UILabel_inputName;
	public UILabel UILabel_cancel;
	public UILabel UILabel_rename;
	#endregion

	public UIInput plantNameInput;	//宠物名称输入框
	public PlantScene plantSceneManager;

	private PlayerPlantDetailInfo plant;	//要改名的宠物
	#region 初始化显示函数
	/// <summary>
	/// Fills the static labels with localized text once, when the component starts.
	/// </summary>
	private void Start(){
		initUILabelText();
	}
	
	private void initUILabelText(){
		UILabel_renameTitle.text  = StringInfo.getString(StringInfo.STR_RENAME_TITLE);
		
		UILabel_renameContent.text  = StringInfo.getString(StringInfo.STR_RENAME_CONTENT);
		
		UILabel_inputName.text  = StringInfo.getString(StringInfo.STR_INPUT_NAME);
		
		UILabel_cancel.text  = StringInfo.getString(StringInfo.STR_CANCEL);
		
		UILabel_rename.text  = StringInfo.getString(StringInfo.STR_RENAME);
	}

	public void initPlantRename(PlayerPlantDetailInfo playerPlant){
		showSelf();
		plantNameInput.text = string.Empty;
		plant = playerPlant;
	}
	#endregion
	
	#region 输入内容校验函数
	/// <summary>
	/// 名字符合规范(3~8)
	/// </summary>
	private bool CheckNameLength(string name){
		// Length comes from CommonFunc.GetTextLength, so a length of 2 or 9 fails and 3 through 8
		// passes.
		int length = CommonFunc.GetTextLength(name, false);
		if(length > 8 || length < 3){
			return false;
		}
		return true;
	}
	/// <summary>
	/// 名字不为空
	/// </summary>
	private bool IfNameNotNull(string name){
		// Returns false only for the empty string.
		if(name == string.Empty){
			return false;
		}
		return true;
	}
	#endregion
	
	private void OnExit(){
		plantNameInput.text = string.Empty;
		hideSelf();
	}

	/// <summary>
	/// 发送改名请求
	/// </summary>
	private void OnModifyPlantName(){
		if(!IfNameNotNull(plantNameInput.text)){
			Toast.showToast(StringInfo.getString(StringInfo.STR_NAME_MUST_NOT_EMPTY), 
			                ToastConfig.ToastShowLength.longLen);
			return;
		}

		if(!CheckNameLength(plantNameInput.text)){
			Toast.showToast(StringInfo.getString(StringInfo.STR_PLANT_NAME_INVALID_TIP), 
			                ToastConfig.ToastShowLength.longLen);
			return;
		}
		
		//验证钻石数量
		if(!CommonFunc.CheckDiamondBalance(PLANT_RENAME_COST)){
			CommonFunc.RechargeDialog(gameObject);
			return;
		}

		requestModifyPlayerPlantName();
	}

	/// <summary>
	/// 请求动物改名
	/// </summary>
	private void requestModifyPlayerPlantName(){
		Waiting.ShowWaiting();
		ModifyPlayerPlantNameReq req = new ModifyPlayerPlantNameReq ();
		req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		req.token =  UserData.GetInstance().GetPlayerInfoToken();
		req.playerPlantId = plant.playerPlantId;
		req.nickName = plantNameInput.text;
		
		NetWorkManager.getInstance().sendRequest(
			20,
			req,
			onNetworkResponse);

	}
#region 处理动物改名回复
	 
	/// <summary>
	/// Any reply clears the waiting indicator. An error code shows the server message and keeps the
	/// dialog open.
	/// </summary>
	private void onNetworkResponse(JR_NetContants.MessageError errorType, JR_Message msg) {
		if (errorType == JR_NetContants.MessageError.None) {
			Waiting.HideWaiting();
			ModifyPlayerPlantNameResp resp = msg.message as ModifyPlayerPlantNameResp;
			if (resp.errorCode != 0) {
				Toast.showToast(resp.errorMessage,ToastConfig.ToastShowLength.minddleLen);
			}else{
				Toast.showToast(StringInfo.getString(StringInfo.STR_CHANGE_PLANTNAME_SUC),ToastConfig.ToastShowLength.shortLen);
				PlayerInfo playerInfo = UserData.GetInstance().GetPlayerInfo();
				// The balance is adjusted locally by the fixed cost, not read from the reply.
				playerInfo.diamond -= PLANT_RENAME_COST;
				UserData.GetInstance().SetPlayerInfo(playerInfo);
				//此句并不准确，防止取消的时候返回值为空
				plant.nickName = plantNameInput.text;
				
				//刷新糖果屋中宠物改名

				user_plant plantnew = SpriteHouseData.GetInstance().GetUserPlantByPlayerPlantId(plant.playerPlantId);
				// The shown name is read from SpriteHouseData's user_plant for this id, not from
				// the input text.
				plantSceneManager.refreshPlantName(plantnew.GetPlantName());
				hideSelf();
			}
		}else{
			//请求超时或,报错
			Waiting.HideWaiting();
		}
	}
#endregion
	
	
	//显示界面
	private void showSelf(){
		gameObject.SetActive(true);
	}
	//隐藏界面
	private void hideSelf(){
		gameObject.SetActive(false);
	}
}
