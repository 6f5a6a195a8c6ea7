/*
 * Writes currency balances into four labels, formatted through getMoneyShowText. The four-value
 * overload sets every label directly. The list overload feeds each entry to the single-balance
 * overload, which updates only the label matching its currency type and also pushes that balance
 * to the user's stored data.
 */
using UnityEngine;
using System.Collections.Generic;

public class WarehouseBalance : MonoBehaviour
{
	public UILabel m_diamondNum;
	public UILabel m_coinNum;
	public UILabel m_hornorNum;
    public UILabel m_cardNum;

	public void SetBalance(uint diamondNum, uint coinNum, int hornorNum, uint cardNum)
	{
		m_diamondNum.text = CommonFunc.getMoneyShowText(diamondNum);
		m_coinNum.text = CommonFunc.getMoneyShowText(coinNum);
		// Honour arrives as an int but the formatter takes uint, so the value is cast before
		// display.
		m_hornorNum.text = CommonFunc.getMoneyShowText((uint)hornorNum);
        m_cardNum.text = CommonFunc.getMoneyShowText(cardNum);
	}

    public void SetBalance(List<BalanceInfo> balanceInfoList)
    {
        // Entries are applied in order, so if a currency appears twice the later entry's value is
        // the one left on screen and in UserData.
        foreach (BalanceInfo item in balanceInfoList)
        {
            SetBalance(item);
        }
    }
    public void SetBalance(BalanceInfo balance)
    {
        if (balance.balanceType == (int)Globe.CURRENCY_TYPE.CURRENCY_COIN)
        {
            m_coinNum.text = CommonFunc.getMoneyShowText(balance.balance);
        }
        else if (balance.balanceType == (int)Globe.CURRENCY_TYPE.CURRENCY_DIAMOND)
        {
            m_diamondNum.text = CommonFunc.getMoneyShowText(balance.balance);
        }
        else if (balance.balanceType == (int)Globe.CURRENCY_TYPE.CURRENCY_HORNOUR)
        {
            m_hornorNum.text = CommonFunc.getMoneyShowText(balance.balance);
        }
        else if (balance.balanceType == (int)Globe.CURRENCY_TYPE.CURRENCY_CARD)
        {
            m_cardNum.text = CommonFunc.getMoneyShowText(balance.balance);
        }
        //更新系统仓库的余额信息。
        UserData.GetInstance().ChangeUserBalance(balance);
    }
}
