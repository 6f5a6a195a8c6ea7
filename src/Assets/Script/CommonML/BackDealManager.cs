/*
 * Keeps a lazily created singleton stack of back-key handlers, where the most recently added
 * handler is the current one. It also stores a flag that callers can set and read to allow or
 * block going back. Destroy drops the instance, so the next getInstance starts again with an empty
 * list and the flag set to true.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackDealManager {
	private static BackDealManager m_instance = null;
	private List<BackDeal> m_backDealList = new List<BackDeal>();
	private bool m_canBack = true;
	
	public void Add(BackDeal item)
	{
		m_backDealList.Add(item);
	}
	
	public BackDeal GetCurrentBackDeal()
	{
		// Returns null when no handlers are registered.
		if (m_backDealList.Count > 0)
			return m_backDealList[m_backDealList.Count-1];	
		
		return null;
	}
	
	public void Clear()
	{
		m_backDealList.Clear();
	}
	
	public void Del(BackDeal item)
	{
		m_backDealList.Remove(item);
	}
	
	public static BackDealManager getInstance()
	{
		if (m_instance == null)
			m_instance = new BackDealManager();
		
		return m_instance;
	}
	
	public void SetCanBack(bool canBack)
	{
		m_canBack = canBack;
	}
	
	public bool GetCanBack()
	{
		return m_canBack;
	}
	
	public void Destroy()
	{
		// Clearing the instance means any caller still holding the old reference is working on a
		// list that is no longer used.
		if (m_instance != null)
			m_instance = null;
	}
}
