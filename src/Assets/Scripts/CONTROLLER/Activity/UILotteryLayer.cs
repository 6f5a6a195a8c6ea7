/*
 * Shows the daily lottery title and the player's diamond count. The count stays current through a
 * balance-change subscription that lasts until the object is destroyed, and exit returns to the
 * main menu.
 */
using UnityEngine;

public class UILotteryLayer : MonoBehaviour {
	//活动标题
	public UILabel m_title;
	//历史中奖记录
	public UIScrollLabel m_scrollLabel;
	//玩家钻石数量
	public UILabel m_diamond;

	void InitUI()
	{
		m_scrollLabel.SetScrollNum (3);
		UserData.GetInstance ().AddNotify (ShowDiamond);
		m_title.text = ActivityData.getInstance().GetTitleById(ActivityData.DAILY_LOTTERY);
	}
	// Use this for initialization
	void Start () {
		InitUI ();
		ShowDiamond ();
	}

	void OnDestroy()
	{
		UserData.GetInstance().RemoveNotify(ShowDiamond);
	}

	private void ShowDiamond()
	{
		m_diamond.text = CommonFunc.getMoneyShowText(UserData.GetInstance().GetPlayerInfo().diamond);
	}

	void Update () {
	
	}

	void OnExitClicked(GameObject item)
	{
		CommonFunc.LoadNewLevel ("MainMenuScene");
	}
}
