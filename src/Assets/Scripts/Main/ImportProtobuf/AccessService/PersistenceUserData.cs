/*
 * Keeps the player's local SQLite store of mails, announcements, recent server choices, saved
 * accounts and lottery history behind one lazily created instance. The constructor makes sure
 * player_new.db exists, seeding it from the bundled Raw/player asset, and opens it. When the file
 * has just been created and an older player.db exists, it copies that database's server and mail
 * rows through the same SetRecentServer and AddMail calls that callers use. Every query is built
 * with string.Format, and string values pass through EscapeSql and sit inside single quotes. Every
 * writer that returns bool catches exceptions, logs them and returns false, while several readers
 * let exceptions reach the caller.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Mono.Data.Sqlite;
using TaltaNex.Database;
using TaltaNex.Beans;
public class PersistenceUserData
{
	//单例
	private static PersistenceUserData m_instance = null;
	//sqlist连接
	private TaltaNex.Database.JR_SQLiteConnection m_connection = null;
	//用于转换原有的数据到player_new.db数据库的临时连接
	private TaltaNex.Database.JRDB_SQLiteConnection m_oldConnection = null;
	
	/// <summary>
	/// Taken only by AddAnnouncement, SetAllAnnouncementNotPopup and DeleteAllAnnouncement, so
	/// these writes to const_user_announcement run one at a time; the announcement readers and the
	/// other tables do not take it.
	/// </summary>
	protected object m_announcementLock = new object();
	
	/// <summary>
	/// Order matters here: the database file must exist before it is opened, and the migration
	/// needs m_connection already open because it writes through AddMail and SetRecentServer.
	/// </summary>
	private PersistenceUserData()
	{
		string path = GlobalConfig.GetInstance().GetTCardResPath() + "player_new.db";
		bool fileExist = true;
		if ( FileUtil.GetInstance().IsFileExist(path) == false)
		{
			// Remembers that the file was just created, so the copy from player.db runs only on
			// this first creation and not on later starts.
			fileExist = false;
			TextAsset playerdb = Resources.Load("Raw/player") as TextAsset;
			Debug.Log("player db not exist ,create new");
			// The new database starts as a byte-for-byte copy of the bundled TextAsset.
			FileUtil.GetInstance().CreateFile(path, playerdb.bytes);
		}
		
		m_connection = new JR_SQLiteConnection();
        m_connection.openByDefaultPwd(path);
		if (fileExist == false)
		{
			copyOldPlayerDBInfo();
		}
		//创建公告表
		CreateAnnouncementTable();
	}

	/// <summary>
	/// Closes the connection when the instance is garbage-collected; Destroy only drops the static
	/// reference, so the close happens here once nothing else holds the instance.
	/// </summary>
	~PersistenceUserData()
	{
		if (m_connection != null)
		{
			m_connection.close();
			m_connection = null;
		}
	}
	
	//get
	public static PersistenceUserData GetInstance()
	{
		//不存在则创建
        if (m_instance == null)
        {
            // The first call runs the whole constructor, including file creation and any
            // migration.
            m_instance = new PersistenceUserData();
        }
		
		return m_instance;
	}
	
	
	//destroy
	public static void Destroy()
	{
		if (m_instance == null)
			return;
		Debug.Log("MailNoticeData destroy");
		// Clearing the reference makes the next GetInstance build a fresh instance and reopen the
		// database.
		m_instance = null;
	}

	//复制旧的player.db中的数据到player_new.db
	private void copyOldPlayerDBInfo()
	{
		string path = GlobalConfig.GetInstance().GetTCardResPath() + "player.db";
		// Without an old player.db nothing is copied, and the new database keeps only the asset's
		// contents.
		if ( FileUtil.GetInstance().IsFileExist(path) != false)
		{
			Debug.LogError("copy player.db data to player_new.db");
			m_oldConnection = new TaltaNex.Database.JRDB_SQLiteConnection();
			m_oldConnection.openByDefaultPwd(path);
			
			// Servers are copied before mails; each mail is inserted without its old mail_id, in
			// the order the old rows were read.
			copyUserServerDataFromOldPlayerDB();
			copyUserMailDataFromOldPlayerDB();
			
			if (m_oldConnection != null)
			{
				m_oldConnection.close();
				m_oldConnection = null;
			}
		}
	}
	
	private void copyUserServerDataFromOldPlayerDB()
	{
		List<user_server> serverInfoList = GetServerInfoFromOldPlayerDB();
		for (int i=0; i<serverInfoList.Count; i++)
		{
			// SetRecentServer upserts by third_part_id, so old rows sharing an id end up as one
			// row, with the zone_id of the last one read.
			SetRecentServer(serverInfoList[i]);
		}
	}
	
	private void copyUserMailDataFromOldPlayerDB()
	{
		List<user_mail> mailInfoList = GetMailInfoFromOldPlayerDB();
		for (int i=0; i<mailInfoList.Count; i++)
		{
			AddMail(mailInfoList[i]);
		}
	}
		
	//从旧的player.db中获取服务器的信息
	private List<user_server> GetServerInfoFromOldPlayerDB()
	{
		SqliteDataReader reader = null;
		List<user_server> serverInfoList = new List<user_server>();
		// A failure while reading is logged and ends the read: rows read before it are still
		// returned, and a failure before the first row gives an empty list.
		try
		{
			string sql = string.Format("select * from user_server");
			reader = m_oldConnection.execQuery(sql);
			while(reader.Read())
			{	
				var serverInfo = m_oldConnection.getDataObject<user_server>(reader);
				serverInfoList.Add(serverInfo);
			}
		}
		catch (Exception e)
		{
			Debug.Log("getServerInfoFromOldPlayerDB fail: " + e.Message);
		}
		finally
		{
			// reader stays null if execQuery threw, hence the check before Close.
			if (reader != null)
			{
				reader.Close();	
			}
		}

		return serverInfoList;
	}
	
	private List<user_mail> GetMailInfoFromOldPlayerDB()
	{
		SqliteDataReader reader = null;
		List<user_mail> mailInfoList = new List<user_mail>();
		// Same pattern as the server read: errors are logged and the rows gathered so far are
		// returned.
		try
		{
			string sql = string.Format("select * from user_mail");
			reader = m_oldConnection.execQuery(sql);
			while(reader.Read())
			{	
				var mailInfo = m_oldConnection.getDataObject<user_mail>(reader);
				mailInfoList.Add(mailInfo);
			}
		}
		catch (Exception e)
		{
			Debug.Log("getMailInfoFromOldPlayerDB fail: " + e.Message);
		}
		finally
		{
			if (reader != null)
			{
				reader.Close();
			}
		}

		return mailInfoList;
	}	
	
	
	//获取玩家的所有邮件
	public List<user_mail> GetMailListByPlayerId(int playerId)
	{
		// rowid desc puts the most recently inserted mail first.
		string sql = string.Format("select * from user_mail where user_id={0} order by rowid desc", playerId);
		return m_connection.getDataObject<user_mail>(sql);
	}
	
	//删除超出数量的邮件（删除最前)
	public bool DeleteExcessMailByPlayerId(int maxMailCount, int playerId)
	{
		try
		{
			// The subquery picks this player's maxMailCount lowest rowids, the oldest mails, and
			// deletes them. With rowids 1 to 10 and maxMailCount 3, mails 1, 2 and 3 go, so
			// maxMailCount is the number removed, not the number kept.
			string sql = string.Format("delete from user_mail where rowid in(select m.rowid from user_mail m where m.user_id={1} order by m.rowid limit {0}) and  user_id={1}", maxMailCount, playerId);
			m_connection.execDML(sql);
			return true;			
		}
		catch (Exception ex)
		{
			Debug.Log("deleteExcessMailByPlayerId fail: "+ex.Message);
		}
		return false;		
	}
	
	//设置邮件为已读
	public bool SetMailReaded(int mailId)
	{
		try
		{
			// After this call read is 1, while GetUnreadMailCount counts rows with read 0; the
			// update matches on mail_id alone, whatever the player.
			string sql = string.Format("update user_mail set read = {0} where mail_id={1}", 1, mailId);
			m_connection.execDML(sql);
			return true;
		}
		catch (Exception ex)
		{
			Debug.Log("setMailRead "+mailId+" fail: "+ex.Message);
		}
		return false;				
	}	
	
	//增加新邮件
	public bool AddMail(user_mail mail)
	{
		try
		{
			// mail_id is not in the column list, so its value is left to the database; strings are
			// escaped and quoted, and numeric fields are written as formatted.
			string sql = string.Format("insert into user_mail (user_id,title,senderId,sendername,content,sendTime,read) values ({0},'{1}',{2},'{3}','{4}','{5}',{6})",
			               mail.user_id, EscapeSql(mail.title), mail.senderId, EscapeSql(mail.sendername), EscapeSql(mail.content), EscapeSql(mail.sendTime), mail.read);
			m_connection.execDML(sql);
			return true;
		}
		catch (Exception ex)
		{
			Debug.Log("addMail fail: "+ex.Message);
		}
		return false;				
	}
	
	//删除邮件 
	public bool DeleteMail(int mailId, int playerId)
	{
		try
		{
			// Both mail_id and user_id must match, so a mail of another player is left alone; a
			// delete that matches nothing still returns true.
			string sql = string.Format("delete from user_mail where mail_id={0} and user_id = {1}", mailId, playerId);
			m_connection.execDML(sql);
			return true;
		}
		catch (Exception ex)
		{
			Debug.Log("deleteMail "+mailId+" fail: "+ex.Message);
		}
		return false;				
	}
	
	//获取未读的邮件的数量
	public int GetUnreadMailCount(int playerId)
	{
		// Loads every unread row and counts them; an empty result gives 0.
		string sql = string.Format("select * from user_mail where user_id={0} and read={1}", playerId, 0);
		List<user_mail> list = m_connection.getDataObject<user_mail>(sql);
		int ret = 0;
		if (list.Count > 0)
		{
			ret = list.Count;
		}
		return ret;
	}
	
	//公告和滚屏通告
	//增加公告表，因为跑马灯的公告是活动公告，第一次登陆的公告是官方公告，两者公告内容不一定相同
	public bool CreateAnnouncementTable()
	{
		try
		{
			// IF NOT EXISTS makes this harmless on every start, since the constructor calls it
			// each time the instance is built.
			string sql = "CREATE TABLE IF NOT EXISTS 'const_user_announcement'('id' INTEGER, 'time' TEXT, 'content' TEXT, 'popup' INTEGER, 'type' INTEGER)";
			m_connection.execDML(sql);
			return true;
		}
		catch (Exception ex)
		{
			Debug.Log("CheckAnnouncementTable fail:"+ex.Message);
		}
		return false;				
	}
	
	//获取指定类型的公告公告，0弹窗类型，1滚屏类型
	public List<const_user_announcement> GetAnnouncementListByType(int type)
	{
		List<const_user_announcement> announcementList = new List<const_user_announcement>();
		// On a failed query the empty list created above is returned rather than null.
		try
		{
			string sql = string.Format("select * from const_user_announcement where type={0}",type);
			announcementList = m_connection.getDataObject<const_user_announcement>(sql);
		}
		catch (Exception ex)
		{
			Debug.Log("GetAnnouncementListByType fail:"+ex.Message);
		}
		return announcementList;
	}
	
	//获取全部的公告
	public List<const_user_announcement> GetAllAnnouncementList()
	{
		List<const_user_announcement> announcementList = new List<const_user_announcement>();
		try
		{
			string sql = string.Format("select * from const_user_announcement");
			announcementList = m_connection.getDataObject<const_user_announcement>(sql);
		}
		catch (Exception ex)
		{
			Debug.Log("GetAnnouncementListByType fail:"+ex.Message);
		}
		return announcementList;
	}
	
	//AnnouncementRequest在线程中调用，
	//增加公告通知
	public bool AddAnnouncement(const_user_announcement announcement)
	{
		lock (m_announcementLock)
		{
			try
			{
				// The table has no key of its own, so a repeated id is stored as a separate row.
				string sql = string.Format("insert into const_user_announcement (id,time,content,popup,type) values ({0},'{1}','{2}',{3},{4})",
				                           announcement.id, EscapeSql(announcement.time), EscapeSql(announcement.content), announcement.popup, announcement.type);
				m_connection.execDML(sql);
				return true;
			}
			catch (Exception ex)
			{
				Debug.Log("addAnnouncement fail: "+ex.Message);
			}
			return false;
		}
	}
	
	//将所有的公告设置为非弹窗公告
	public bool SetAllAnnouncementNotPopup(int notPopUpValue)
	{
		lock (m_announcementLock)
		{
			try
			{
				// There is no WHERE clause: every announcement row receives notPopUpValue.
				string sql = string.Format("update const_user_announcement set popup = {0}", notPopUpValue);
				m_connection.execDML(sql);
				return true;
			}
			catch (Exception ex)
			{
				Debug.Log("setAnnouncementNotPopup  fail: "+ex.Message);
			}
			return false;
		}
	}
	
	//删除当前玩家的所有公告
	public bool DeleteAllAnnouncement()
	{
		lock (m_announcementLock)
		{
			try
			{
				// Empties the whole table; it has no player column, so announcements are not split
				// by player.
				string sql = string.Format("delete from const_user_announcement");
				m_connection.execDML(sql);
				return true;
			}
			catch (Exception ex)
			{
				Debug.Log("deleteAllAnnouncement  fail: "+ex.Message);
			}
			return false;
		}
	}
	
	///最近服务器信息
	//保存第三方ID和zoneId
	public bool SetRecentServer(user_server server)
	{
		try
		{
			string sql = string.Empty;
			// The lookup decides between insert and update, so each third_part_id keeps a single
			// row with the latest zone_id. For example, saving zone 5 and then zone 7 for the same
			// id leaves one row with 7.
			if (GetRecentServerByThirdPartId(server.third_part_id) == null)//插入数据
			{
				sql = string.Format("insert into user_server (third_part_id,zone_id) values ('{0}',{1})",
				                           EscapeSql(server.third_part_id), server.zone_id);
			}
			else//修改数据
			{
				sql = string.Format("update user_server set zone_id = {0} where third_part_id = '{1}'", 
				                    server.zone_id, EscapeSql(server.third_part_id));
			}
			m_connection.execDML(sql);
			return true;
		}
		catch (Exception ex)
		{
			Debug.Log("setUserServer fail: "+ex.Message);
		}
		return false;
	}
	
	//根据第三方ID获取服务器信息
	public user_server GetRecentServerByThirdPartId(string thirdPartId)
	{
		List<user_server> serverList = null;
		user_server server = null;
        // A null thirdPartId is matched as an empty string through EscapeSql.
        string sql = string.Format("select * from user_server where third_part_id='{0}'", EscapeSql(thirdPartId));
        serverList = m_connection.getDataObject<user_server>(sql);

		// Returns the first matching row, or null when none match.
		if (serverList.Count > 0)
		{
			return serverList[0];
		}
		return server;
	}
	
	///账户记录
	//增加账户
	public bool AddAccount(Account info)
	{
		try
		{
			// All six fields are escaped and stored as quoted text.
			string sql = string.Format("insert into account (username,password,email,phone,question,answer) values ('{0}','{1}','{2}','{3}','{4}','{5}')",
			               EscapeSql(info.username), EscapeSql(info.password), EscapeSql(info.email), EscapeSql(info.phone), EscapeSql(info.question), EscapeSql(info.answer));
			m_connection.execDML(sql);
			return true;
		}
		catch (Exception ex)
		{
			Debug.Log("addAccount fail: "+ex.Message);
		}
		return false;
	}
	
	//删除账户
	public bool DeleteAccount(string username)
	{
		try
		{
			// Removes every row with that username.
			string sql = string.Format("delete from account where username = '{0}'", EscapeSql(username));
			m_connection.execDML(sql);
			return true;
		}
		catch (Exception ex)
		{
			Debug.Log("deleteAccount fail: "+ex.Message);
		}
		return false;
	}
	
	//通过用户名获取账户信息
	public Account GetAccount(string username)
	{
		List<Account> accountList = null;
		Account account = null;
        // Returns the first matching account, or null when none match.
        string sql = string.Format("select * from account where username = '{0}'", EscapeSql(username));
        accountList = m_connection.getDataObject<Account>(sql);

		if (accountList.Count > 0)
		{
			return accountList[0];
		}
		return account;
	}
	
	//获取所有账户记录
	public List<Account> GetAllAccount()
	{
		// Newest accounts first by rowid.
		string sql = string.Format("select * from account order by rowid desc");
		return m_connection.getDataObject<Account>(sql);
	}
	
	//删除超出3条的账户
	public bool DeleteExcessAccount()
	{
		try
		{
			// Keeps the three highest rowids and deletes the rest; with rowids 1 to 5, accounts 1
			// and 2 are removed.
			string sql = string.Format("delete from account where rowid not in (select m.rowid from account m order by m.rowid desc limit {0})", 3);
			m_connection.execDML(sql);
			return true;			
		}
		catch (Exception ex)
		{
			Debug.Log("deleteExcessAccount fail: "+ex.Message);
		}
		return false;		
	}
	
	//修改邮箱
	public bool UpdateAccountEmail(string email, string username)
	{
		try
		{
			string sql = string.Format("update account set email = '{0}' where username = '{1}'", EscapeSql(email), EscapeSql(username));
			m_connection.execDML(sql);
			return true;			
		}
		catch (Exception ex)
		{
			Debug.Log("updateAccountEmail fail: "+ex.Message);
		}
		return false;				
	}
	
	//修改密码
	public bool UpdatePassword(string password, string username)
	{
		try
		{
			string sql = string.Format("update account set password = '{0}' where username = '{1}'", EscapeSql(password), EscapeSql(username));
			m_connection.execDML(sql);
			return true;			
		}
		catch (Exception ex)
		{
			Debug.Log("updatePassword fail: "+ex.Message);
		}
		return false;				
	}
	
	/*
	 * 保存单个服务器的抽奖记录，服务器只会传过来两条，所以不需要保存超过2条
	 * const_lottery_history:
	 * user_id int
	 * lottery_item_name string 
	 * lottery_item_num int
	 */
	public void AddLotteryHistoryItem(string itemName, int num)
	{
		try
		{
			// The subquery ranks rowids across the whole table, and the delete removes this
			// player's rows outside the top two; the new row is then inserted. With this player
			// holding rowids 1, 2 and 3, row 1 goes and the new row 4 joins 2 and 3.
			string sql = string.Format("delete from const_lottery_history where  rowid not in (select m.rowid from const_lottery_history m order by m.rowid desc limit {0}) and user_id = {1}",2, UserData.GetInstance().GetPlayerInfoId());
			m_connection.execDML(sql);
			
			sql = string.Format("insert into const_lottery_history (user_id,lottery_item_name,lottery_item_num) values ({0},'{1}',{2})", 
			                             UserData.GetInstance().GetPlayerInfoId(),EscapeSql(itemName), num);
			m_connection.execDML(sql);
		}
		catch (Exception ex)
		{
			// The log also records the player id, item name and count; being void, the method
			// gives the caller no result.
			Debug.Log("AddLotteryHistoryItem fail: " + ex.Message 
			     		+","+UserData.GetInstance().GetPlayerInfoId() + "," + itemName + "," + num);
		}
	}
	
	public List<const_lottery_history> GetLotteryHistory()
	{
		List<const_lottery_history> ret = null;
		try
		{
			string sql = string.Format("select * from const_lottery_history where user_id = {0}", UserData.GetInstance().GetPlayerInfoId());
			ret = m_connection.getDataObject<const_lottery_history>(sql);
		}
		catch (Exception ex)
		{
			// Any failure of the select, not only a missing table, leads here; ret stays null, and
			// the CREATE has no IF NOT EXISTS guard.
			Debug.Log("GetLotteryHistory fail:"+ex.Message);
			//如果第一次使用，表还不存在，创建表
			string sql = "CREATE TABLE const_lottery_history(user_id int, lottery_item_name string, lottery_item_num int)";
			m_connection.execDML(sql);
		}
		return ret;
	}
	
	//转义SQL字符串中的单引号
	private static string EscapeSql(object value)
	{
		// null becomes an empty string, and each single quote is doubled so it stays inside a
		// quoted SQL literal: it's becomes it''s.
		return value == null ? string.Empty : value.ToString().Replace("'", "''");
	}
}
