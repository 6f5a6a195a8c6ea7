/*
 * Provides one shared access point to a local SQLite resource database, which is opened once on
 * the first getInstance() call and held for the object's lifetime. Resource names map through
 * res_mapping to a row in res_data that holds the bytes, while res_info holds the version and
 * stage record. addResource looks up the mapping with getResourceInfo inside its transaction. It
 * then either rewrites both rows in place, or inserts a new data row plus a mapping that points at
 * that row's rowid.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using TaltaNex.Beans;
using TaltaNex.Database;
using TaltaNex.NativeCode;
using Community.CsharpSqlite.SQLiteClient;
using TaltaNex.Util;

namespace TaltaNex.Resource
{
	public class JR_ResourceManager
	{
		/// <summary>
		/// Created lazily by getInstance(). destroy() only clears this reference, so the connection
		/// is closed later by the finalizer.
		/// </summary>
		static JR_ResourceManager m_instance = null;
		
		JR_SQLiteConnection m_connection = null;
		
		private JR_ResourceManager()
		{
			string dbFilePath;
			
			// On iPhone and OSX platforms the file name is appended straight after the resource
			// path; on every other platform a slash separator is inserted first.
			if(Application.platform == RuntimePlatform.IPhonePlayer ||
				Application.platform == RuntimePlatform.OSXEditor ||
				Application.platform == RuntimePlatform.OSXPlayer)
			{
				dbFilePath = JR_NativeHelper.getInstance().getResourcePath() + "resource.db";
			}
			else
			{
				dbFilePath = JR_NativeHelper.getInstance().getResourcePath() + "/" + "resource.db";
			}
			
			m_connection = new JR_SQLiteConnection();
			m_connection.openByDefaultPwd(dbFilePath);
			
			
			Debug.Log("JR_ResourceManager inited,resource db path=" + dbFilePath);
		}
		
		/// <summary>
		/// Runs when the garbage collector finalizes the instance, which can happen any time after
		/// destroy() drops the reference; the connection stays open until then.
		/// </summary>
		~JR_ResourceManager()
		{
			if(m_connection != null)
			{
				m_connection.close();
				m_connection = null;
			}
		}
		
		public static JR_ResourceManager getInstance()
		{
			// After destroy(), the next call builds a fresh instance and opens the database again.
			if(m_instance == null){
				m_instance = new JR_ResourceManager();
			}
			return m_instance;
		}
		
		//销毁
		public static void destroy()
		{
			if(m_instance == null){
				return;
			}
			
			Debug.Log("JRPersistenceResourceData destroy");
			m_instance = null;
		}
		
		private static string escapeSql(string value)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g.
			// it's becomes it''s. Null passes through as null.
			return value == null ? null : value.Replace("'", "''");
		}
		
		public int getResourceVer()
		{
			JR_ResInfo resVer = null;
			
			try
			{
				string sqlStr = string.Format("select * from res_info");
				List<JR_ResInfo> ret = m_connection.getDataObject<JR_ResInfo>(sqlStr);
				// Only the first row of res_info supplies the version.
				if(ret.Count > 0){
					resVer = ret[0];
				}
			}catch(Exception e){
				Debug.Log(e.StackTrace);
				Debug.Log("getResourceVer fail: " + e.Message);
			}
			
			return resVer.res_version;
		}
		
		public bool changeResourceVer(int version,int stage)
		{
			SqliteCommand command = m_connection.createCommand();
			
			try{
				// There is no WHERE clause, so every row of res_info gets the new stage and
				// version. Any exception is logged and the method returns false.
				command.CommandText = "update res_info set res_stage = :a,res_version=:b";
				command.Parameters.Add("a", stage);
				command.Parameters.Add("b", version);
				command.ExecuteNonQuery();
				return true;
			}catch(Exception e){
				Debug.Log("ChangeResourceInfo " +
						version + "," + stage + 
						" fail: " + e.Message);
			}
			
			return false;
		}
		
		public JR_ResMapping getResourceInfo(string resourceName)
		{
			JR_ResMapping fileMapping = null;
			SqliteDataReader mSqliteDataReader = null;

			try
			{
				// The name is escaped and embedded as a literal. The result is null when no
				// mapping row exists or the query throws.
				string sqlStr = string.Format("select * from res_mapping where res_name = '{0}'",escapeSql(resourceName));
				List<JR_ResMapping> resultList = m_connection.getDataObject<JR_ResMapping>(sqlStr);
				if(resultList.Count > 0){
					fileMapping = resultList[0];
				}

			}catch(Exception e){
				JRLogger.getInstance().printError(e);
				
			}finally{
				if(mSqliteDataReader != null){
					mSqliteDataReader.Close();
				}
			}
			
			return fileMapping;
		}
		
		public JR_ResData getResourceByteFlow(string resourceName)
		{
			JR_ResData resData = null;
			try
			{
				// Joins each mapping to its data row through res_rowid = rowid, so the result
				// carries the stored res_size alongside the data columns.
				string sqlStr = string.Format("select t2.res_size,t1.* from res_data t1,res_mapping t2 where t1.rowid = t2.res_rowid and t2.res_name = '{0}'",escapeSql(resourceName));
				List<JR_ResData> dataList = m_connection.getDataObject<JR_ResData>(sqlStr);
				if(dataList.Count > 0){
					resData = dataList[0];
				}
				
			}catch(Exception e){
				Debug.Log(e.StackTrace);
				Debug.Log("getResourceByteFlow " +
						resourceName + 
						" fail: " + e.Message);
			}
			
			return resData; 
		}
		
		public bool addResource(string filename,int ver,byte[] data)
		{
			SqliteDataReader mSqliteDataReader = null;
			SqliteTransaction transaction = null;
			
			try
			{
				// The lookup below runs on the same connection, so it sees the database state
				// inside this transaction.
				transaction = m_connection.beginTransaction();
				
				JR_ResMapping fileMapping = getResourceInfo(filename);
				
				//update
				if(fileMapping != null){
					
					// For an existing resource the mapping keeps its rowid. Size and version are
					// updated on the mapping, and the bytes are overwritten in the data row it
					// points at.
					int rowId = fileMapping.res_rowid;
					
					SqliteCommand update1 = m_connection.createCommand();
					update1.CommandText = "update res_mapping set res_size = :a,res_ver=:b where res_name=:c";
					update1.Parameters.Add("a", data.Length);
					update1.Parameters.Add("b", ver);
					update1.Parameters.Add("c", fileMapping.res_name);
					update1.ExecuteNonQuery();
					
					SqliteCommand update2 = m_connection.createCommand();
					update2.CommandText = "update res_data set res_content = :d where rowid = :e";
					update2.Parameters.Add("d", data);
					update2.Parameters.Add("e", rowId);
					update2.ExecuteNonQuery();
					
					transaction.Commit();
					
					return true;
				}
				
				//add new
				SqliteCommand command = m_connection.createCommand();
				command.CommandText = "INSERT INTO res_data(res_content) VALUES(:a)";
				command.Parameters.Add("a", data);
				command.ExecuteNonQuery();
				
				// The rowid just assigned to the new res_data row is stored as res_rowid in the
				// mapping, which is how getResourceByteFlow later finds the bytes.
				long id = m_connection.getLastInsertRowId();
				
				string cmd = string.Format("INSERT INTO res_mapping(res_name,res_size,res_rowid,res_ver) " +
						"VALUES('{0}',{1},{2},{3})",
						escapeSql(filename),
						data.Length,
						id,
						ver);
				
				m_connection.execDML(cmd);
				transaction.Commit();
				return true;
				
			}catch(Exception e){
				// A failure in either branch rolls back the changes to both tables, and the method
				// then returns false.
				JRLogger.getInstance().printError(e);
				transaction.Rollback();
				
			}finally{
				if(mSqliteDataReader != null){
					mSqliteDataReader.Close();
				}
			}
			
			return false;
		}
	}
}
