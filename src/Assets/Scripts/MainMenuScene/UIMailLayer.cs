/*
 * Mail window. Start registers it with BackDealManager and LayerManager, builds up to 30 list rows
 * from MailData, marks the first mail as read and shows it. Clicking a row shows that mail. The
 * delete button opens a confirmation dialog, and that dialog calls I_DelMail by name. OnDestroy
 * undoes both registrations.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIMailLayer : BackDeal {

	public DialogText m_dialog;
	public UIMailInfo m_mailInfo;
	/// <summary>
	/// Loaded from MailData and loaded again after each delete, so its indices line up with the
	/// grid rows.
	/// </summary>
	private List<user_mail> m_mailList;
	public MenuGroup m_group;
	public UIGrid m_grid;
	public UIDraggablePanel m_contentPanel;
	/// <summary>
	/// -1 while no mail is shown.
	/// </summary>
	private int m_hilightIdx = -1;

	void Close(GameObject item)
	{
		Destroy(gameObject);
	}

	public override void DealBackKey()
	{
		// Hides any open delete dialog before the window closes.
		if (m_dialog != null)
			m_dialog.hideDialog();
		Close (null);
	}

	void OnDestroy()
	{
		BackDealManager.getInstance().Del(this);
		LayerManager.removeOnSpeicalCommonLayer(gameObject);
	}

	/// <summary>
	/// 设置信息区的内容
	/// </summary>
	/// <param name="idx">邮件列表的索引</param>
	void SetMailInfo(int idx)
	{
		// idx must be a valid index whenever the list is not empty.
		if (m_mailList.Count > 0)
		{
			m_hilightIdx = idx;
			int playerInfoId = UserData.GetInstance().GetPlayerInfo().playerInfoId;
			// The unread count comes from PersistenceUserData, not from the rows in the list.
			int unReadMailCount = PersistenceUserData.GetInstance().GetUnreadMailCount(playerInfoId);
			m_mailInfo.SetMailInfo(string.Empty+m_mailList.Count,string.Empty+unReadMailCount,m_mailList[idx]);
		}
		else
		{
			m_mailInfo.ShowBlankMailInfo();
		}
	}

	/// <summary>
	/// 初始化邮件列表
	/// </summary>
	/// <param name="nHilight">高亮邮件索引，是指初始化完成后要高亮显示的邮件</param>
	void InitMailList(int nHilight)
	{
		int playerInfoId = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		m_mailList = MailData.GetInstance().GetMailList(playerInfoId);
		
		// At most 30 rows are built. For example, 45 mails give 30 rows, and the last 15 mails get
		// no row.
		int l_n_initMailListNum = Mathf.Min(m_mailList.Count,30);

		for(int i = 0; i < l_n_initMailListNum; ++i)
		{
			GameObject l_go_item = CommonFunc.CreateGameObjectByPath(
				"Prefab/MainMenuScene/MailLayer/MailItem", m_grid.transform, new Vector3(0f, 0f, -1f)) as GameObject;
			
			
			UIMailItem item = l_go_item.GetComponent<UIMailItem>();
			
			// The highlighted mail is marked read both in MailData and in the local list, so its
			// row shows the read sprite.
			if(i == nHilight)
			{
				MailData.GetInstance().SetMailRead(m_mailList[i].mail_id);
				m_mailList[i].read = 1;
			}
			
			MenuGroupItem groupItem = l_go_item.GetComponent<MenuGroupItem>();
			groupItem.m_menuGroup = m_group;
			// The group index matches the list index i.
			groupItem.m_index = i;
			m_group.m_MenuGroup.Add(l_go_item);			
			item.SetMailItem(m_mailList[i].read,m_mailList[i].title,m_mailList[i].sendTime);
			l_go_item.name = "item"+i;
			// The delete button sends its message to this layer.
			item.m_delMessageTarget.target = gameObject;
		}
		// Asks the grid to lay the new rows out again.
		m_grid.repositionNow = true;
	}

	/// <summary>
	/// 真的的初始化工作
	/// </summary>
	void RealStart()
	{
		// Highlights mail 0. With no mail the loop builds nothing and SetMailInfo clears the info
		// area.
		InitMailList(0);
		SetMailInfo(0);
		
	}

	void Start () {
		BackDealManager.getInstance().Add(this);
		LayerManager.getInstance().addOnSpeicalCommonLayer(gameObject,true);
		RealStart();
	}

	/// <summary>
	/// 根据物品对象返回物品的索引
	/// </summary>
	/// <returns>The mail idx by game object.</returns>
	/// <param name="item">Item.</param>
	int GetMailIdxByGameObject(GameObject item)
	{
		// Returns the row's position among the grid children, or -1 if it is not found.
		for(int i = 0; i < m_grid.transform.childCount; ++i)
		{
			if(m_grid.transform.GetChild(i).gameObject == item)
			{
				return i;
			}
		}
		return -1;
	}

	void OnMailClick(int selectIdx)
	{
		// The content panel is reset only when a different mail is selected.
		if(m_hilightIdx != selectIdx)
		{
			m_contentPanel.ResetPosition();
		}
		
		// An unread mail is marked read in MailData and its row switches to the read sprite.
		if (m_mailList[selectIdx].read == 0)
		{
			//设置label ui的央视就必须resetposition 2014/12/17
			m_group.gameObject.GetComponent<UIDraggablePanel>().ResetPosition();
			MailData.GetInstance().SetMailRead(m_mailList[selectIdx].mail_id);
			GameObject l_go_mail_item = m_grid.transform.GetChild(selectIdx).gameObject;
			UIMailItem item = l_go_mail_item.GetComponent<UIMailItem>();
			item.ChangeToRead();
		}
		
		SetMailInfo(selectIdx);
	}

	void I_DelMail(object ob)
	{
		GameObject m_go_item = ob as GameObject;  
		
		// ob is the delete button, and its parent is the row.
		int nIdx = GetMailIdxByGameObject(m_go_item.transform.parent.gameObject);
		
		if(nIdx == -1)
			return;

		// The mail is removed from MailData and from the menu group first. The list is then
		// reloaded, so later indices move down by one.
		MailData.GetInstance().DelMail(m_mailList[nIdx].mail_id);
		m_group.DelItem(nIdx);

		int playerInfoId = UserData.GetInstance().GetPlayerInfo().playerInfoId;
		m_mailList = MailData.GetInstance().GetMailList(playerInfoId);
		
		
		if (m_mailList.Count == 0)
		{
			m_hilightIdx = -1;
			m_mailInfo.ShowBlankMailInfo();
		}
		else
		{
			// The new highlight is whatever the group now reports as selected.
			m_hilightIdx = m_group.GetSelectItem();
		}
		
		if(m_hilightIdx != -1)
			SetMailInfo(m_hilightIdx);

		// DestroyImmediate removes the row at once, so the grid's child count and indices are
		// already updated when it repositions.
		Object.DestroyImmediate(m_go_item.transform.parent.gameObject);
		
		m_grid.repositionNow = true; 
	}

	/// <summary>
	/// 删除邮件
	/// </summary>
	/// <param name="item">item.</param>
	void DelMail(GameObject item)
	{
		DialogBtnDefine okBtn = new DialogBtnDefine();  
		okBtn.BtnText = StringInfo.getString(StringInfo.STR_OK);  
		okBtn.ClickBtnListener = this.gameObject;  
		// The dialog calls I_DelMail by name and passes okBtn.obj, the delete button, as its
		// argument.
		okBtn.ClickFuncName = "I_DelMail";  
		okBtn.closeDialog = true;
		okBtn.obj = item;
		
		DialogBtnDefine cancelBtn = new DialogBtnDefine();  
		cancelBtn.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);  
		cancelBtn.closeDialog = true;
		
		// Kept so that DealBackKey can hide the dialog.
		m_dialog = DialogManager.showTwoBtnTextCommonDialog(StringInfo.getString(StringInfo.STR_DEL_MAIL),okBtn,cancelBtn);
	}
}
