/*
 * Wraps one SQLite connection for Unity. openDatabase must run first: it opens the file, with an
 * optional password, and only logs any failure. execDML and execQuery then build a new command on
 * that connection. closeDatabase disposes the command and reader and drops the connection.
 */
using Mono.Data.Sqlite; 
using System; 
using UnityEngine;

public class CSharpSqlite {
	private SqliteConnection dbConnection;
	private SqliteCommand dbCommand;
	private SqliteDataReader reader;

	public CSharpSqlite ()
	{
	}

	public void openDatabase(string szFile, string password) { 
		try {
			string conn = "URI=file:" + szFile;
			dbConnection = new SqliteConnection(conn);
			// A null or empty password skips SetPassword, so the file is opened without one.
			if(password!=null && password.Length>0)
			{
				dbConnection.SetPassword(password);
			}
			dbConnection.Open();
			Debug.Log("Connected to db " + szFile); 	
		} catch (Exception e) { 
			Debug.Log("Connected to db " + szFile + " fail:" + e.Message);
		} 
	}

	public void closeDatabase() { 
		if(dbCommand!=null)
			dbCommand.Dispose(); 
		dbCommand = null;
		if(reader!=null)
			reader.Dispose(); 
		reader = null;
		if(dbConnection!=null)
			dbConnection.Close();
		dbConnection = null; 
		Debug.Log("Disconnected from db.");
	} 

	public int execDML(string szSQL) {
		if (dbConnection == null) {
			throw new Exception("execDML " + szSQL + " fail:db not open or closed");
		}
		// The command is kept in the field so closeDatabase can dispose the most recent one.
		dbCommand = dbConnection.CreateCommand(); 
		dbCommand.CommandText = szSQL;
		return dbCommand.ExecuteNonQuery();
	} 

	public SqliteDataReader execQuery(string szSQL) { 
		if (dbConnection == null) {
			throw new Exception("execQuery " + szSQL + " fail:db not open or closed");
		}
		dbCommand = dbConnection.CreateCommand(); 
		dbCommand.CommandText = szSQL; 
		// The caller reads the returned reader, and must do so before closeDatabase closes the
		// connection.
		return dbCommand.ExecuteReader();
	} 
}
