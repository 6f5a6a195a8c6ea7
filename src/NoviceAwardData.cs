/*
 * Process-wide holder for the novice award description and goods list. It is created lazily by
 * getInstance and dropped by destroy, so the next getInstance starts empty. The two query methods
 * scan awardGetState. setNotGetStateToGetState sets an award's state to 1 and tells subscribers
 * registered through addNotify whether the award's day is other than 7.
 */
using System.Collections.Generic;
using UnityEngine;

public class NoviceAwardData
{
	private static NoviceAwardData m_instance;
	private string m_awardDesc;
	private List<NoviceAwardGoods> m_awardList;

	public static NoviceAwardData getInstance()
	{
		if (m_instance == null) {
			m_instance = new NoviceAwardData ();
		}
		return m_instance;
	}
	
	public static void destroy()
	{
		if (m_instance == null)
		{
			return;
		}
		Debug.Log ("ActivityData destroy");

		m_instance = null;
	}

	public string AwardDesc{
		set{
			m_awardDesc = value;
		}get{
			return m_awardDesc;
		}
	}

	public List<NoviceAwardGoods> AwardList{
		set{
			m_awardList = value;
		}get{
			return m_awardList;
		}
	}
	public delegate void NoviceAwardNotify (bool awardOver);

	//注意这个protected
	protected event NoviceAwardNotify noviceAwardNotify;

	/// <summary>
	/// True when any award has state 2; false for a null or empty list.
	/// </summary>
	public bool canGetNoviceAward()
	{
		bool temp = false;
		if (m_awardList != null) {
			foreach (NoviceAwardGoods item in m_awardList) {
				if (item.awardGetState == 2) {
					temp = true;
					break;
				}
			}
		}
		return temp;
	}

	public bool finishNoviceAward()
	{
		bool temp = false;
		if (m_awardList != null) {
			foreach (NoviceAwardGoods item in m_awardList) {
				// True when any award has state 2 or 3.
				if (item.awardGetState == 2 || item.awardGetState == 3) {
					temp = true;
					break;
				}
			}
		}
		return temp;
	}

	public void setNotGetStateToGetState(NoviceAwardGoods award){
		award.awardGetState = 1;
		if (noviceAwardNotify != null) {
			// Subscribers receive false only for the day-7 award.
			if(award.currentDay != 7){
				noviceAwardNotify(true);
			}else{
				noviceAwardNotify(false);
			}
		}
	}

	public void addNotify(NoviceAwardNotify notify)
	{
		noviceAwardNotify += notify;
	}
	
	public void removeNotify(NoviceAwardNotify notify)
	{
		noviceAwardNotify -= notify;
	}
}
