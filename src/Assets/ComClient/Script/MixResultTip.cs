/*
 * A mix result popup: initMixResultTip picks the icon, text and background colour from the result
 * type, and the popup destroys itself 1.5 seconds after Start.
 */
using UnityEngine;

public class MixResultTip : MonoBehaviour {

	//文本默认位置 + 动画提示文字
	public Transform tip;
	public UILabel mixTips;
	public UISprite mixTipsFrame;
	
	#region 提示框
	//图片
	public UISprite icon;

	//提示框背景
	public UISprite bg;
	/// <summary>
	/// Indexed directly by the result type, so types 1 to 4 get red, blue, green and yellow.
	/// </summary>
	private Color[] bgColor = {Color.white,Color.red,Color.blue,Color.green, Color.yellow};
	#endregion
	
	private float showTipTime = 1.5f;
	
	void Start(){
		tip.localScale = new Vector3(0.1f,0.1f,1f);
		Invoke("dismissTip", showTipTime);
	}
	
	public void initMixResultTip(byte type){
		switch (type) {
		case 1:
			icon.spriteName = "Eat_Result_1";
			mixTips.text = "经验获得提升";
			break;
		case 2:
			icon.spriteName = "Eat_Result_2";
			mixTips.text = "额外提升10%经验";
			break;
		case 3:
			icon.spriteName = "Eat_Result_3";
			mixTips.text = "额外提升30%经验";
			break;
		case 4:
			icon.spriteName = "Eat_Result_4";
			mixTips.text = "额外提升60%经验";
			break;
		}
		bg.color = bgColor[type];
	}
	
	private void dismissTip(){
		Destroy(gameObject);
	}
	
	/// <summary>
	/// Cancels the pending dismissal if the popup is destroyed before it runs.
	/// </summary>
	private void OnDestroy(){
		if(IsInvoking("dismissTip")){
			CancelInvoke("dismissTip");
		}
	}
}
