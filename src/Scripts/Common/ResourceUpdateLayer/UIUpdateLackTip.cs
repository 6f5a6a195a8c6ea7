/*
 * Shows a two-button prompt about missing resources: confirm sets ResourceUpdateManager's
 * m_updateLackAll and reloads the login scene, while back or cancel only destroys this object. The
 * buttons reach UpdateAll and Skip through method names held as strings, so those names must stay
 * in step.
 */
using UnityEngine;

public class UIUpdateLackTip : MonoBehaviour {
	
	void UpdateAll()
	{
		ResourceUpdateManager.GetInstance().m_updateLackAll = true;
		CommonFunc.LoadNewLevel("LoginScene");
	}
	
	void Skip()
	{
		Close();
	}
	
	void UpdateAllTip()
	{
		DialogBtnDefine l = new DialogBtnDefine();
		l.BtnText = StringInfo.getString(StringInfo.STR_CONFIRM);
		l.ClickBtnListener = this.gameObject;
		l.ClickFuncName = "UpdateAll";
		l.closeDialog = true;
		
		DialogBtnDefine r = new DialogBtnDefine();
		r.BtnText = StringInfo.getString(StringInfo.STR_BACK);
		r.ClickBtnListener = this.gameObject;
		r.ClickFuncName = "Skip";
		r.closeDialog = true;
		
		DialogBtnDefine cancel = new DialogBtnDefine();
		cancel.ClickFuncName = "Skip";
		cancel.closeDialog = true;
		
		DialogManager.showTwoBtnTextDialog(StringInfo.getString(StringInfo.STR_LACK_RESOURCE_UPDATE_ALL_TIP_CONTENT), l, r,cancel);
	}
	
	void Close()
	{
		Object.Destroy(this.gameObject);
	}
}
