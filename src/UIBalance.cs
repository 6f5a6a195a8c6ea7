/*
 * Shows the player's coin, diamond and card balances in up to three labels, filling them at start
 * and refreshing on each UserData notification until destroyed.
 */
using UnityEngine;

public class UIBalance : MonoBehaviour 
{
		public UILabel m_coin ;
		public UILabel m_diamond ;
		public UILabel m_card  ;
	private void ShowBalance()
	{
		PlayerInfo info = UserData.GetInstance ().GetPlayerInfo ();
		// Each label is optional; an unassigned one is skipped.
		if(m_coin!=null)
		{
			m_coin.text = CommonFunc.getMoneyShowText(info.billingMoney);
		}
		if(m_card!=null)
		{
			m_card.text = CommonFunc.getMoneyShowText(info.petCard);
		}
		if(m_diamond!=null)
		{
			m_diamond.text = CommonFunc.getMoneyShowText(info.diamond);
		}
	}

	private void Start()
	{
		ShowBalance ();
		UserData.GetInstance ().AddNotify(ShowBalance);
	}
	
	private void OnDestroy()
	{
		// Undoes the AddNotify registration made in Start.
		UserData.GetInstance().RemoveNotify(ShowBalance);
	}
}
