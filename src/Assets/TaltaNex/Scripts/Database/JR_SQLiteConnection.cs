/*
 * Wraps a Community.CsharpSqlite connection that can be encrypted. open builds a file URI
 * connection string, adding a password only when one is given and JR_Config.CRYTO_DB is on, and
 * stores the opened connection for every later call. execDML and execQuery build commands through
 * createCommand, log any failure through JRLogger and report success as a bool. getDataObject runs
 * a query through execQuery and copies each row into a new object by matching its public field
 * names to column names. open must come first and close ends the session.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Reflection;
using Community.CsharpSqlite.SQLiteClient;
using TaltaNex.Util;
using UnityEngine;

namespace TaltaNex.Database
{
    /// <summary>
    /// 加密的SQLite连接类
    /// </summary>
    public class JR_SQLiteConnection
    {
        /// <summary>
        /// This is null until open runs and is set back to null by close; every other method works
        /// through it.
        /// </summary>
        private SqliteConnection m_Connection;

        public JR_SQLiteConnection()
        {
        }

        /// <summary>
        /// 打开、创建一个加密的SQLite数据库
        /// 以默认密码打开
        /// </summary>
        /// <param name="szFile">数据库路径</param>
        public void openByDefaultPwd(string szFile)
        {
            // Passes a fixed built-in password, so encryption still depends on JR_Config.CRYTO_DB
            // inside open.
            open(szFile, "<default-db-password>");
        }
        /// <summary>
        /// 打开、创建一个加密的SQLite数据库        
        /// </summary>
        /// <param name="szFile">数据库路径</param>
        /// <param name="password">加密密码</param>
        public void open(string szFile, string password)
        {
            // Each call replaces any connection that was held before.
            m_Connection = new SqliteConnection();
            // A null or empty password, or the config flag being off, gives a plain
            // "uri=file:path" string with no password part.
            if (password != null && password.Length > 0 && JR_Config.CRYTO_DB)
            {
                m_Connection.ConnectionString = string.Format("uri=file:{0},password={1}", szFile, password);
            }
            else
            {
                m_Connection.ConnectionString = string.Format("uri=file:{0}", szFile);
            }
            // There is no catch here, so a failure to open reaches the caller after the field has
            // already been assigned.
            m_Connection.Open();
            JRLogger.getInstance().printLog("Connected to db " + szFile);
        }

        /// <summary>
        /// 关闭SQLite数据库连接
        /// </summary>
        public void close()
        {
            if (m_Connection != null)
                m_Connection.Close();
            m_Connection = null;
            JRLogger.getInstance().printLog("Disconnected from db.");
        }

        /// <summary>
        /// 加密SQLite执行DML语句(insert\delete\update)
        /// </summary>
        /// <param name="szSQL"></param>
        /// <returns></returns>
        public bool execDML(string szSQL)
        {
            // This not-open check sits outside the try, so the caller gets an exception. SQL
            // errors inside the try are only logged and return false.
            if (m_Connection == null)
            {
                throw new Exception("execDML " + szSQL + " fail:db not open or closed");
            }

            bool bRet = false;
            try
            {
                if (m_Connection == null)
                {
                    throw new Exception("execDML " + szSQL + " fail:db not open or closed");
                }

                SqliteCommand command = createCommand();
                command.CommandText = szSQL;
                // The affected row count is discarded, so true only means no exception was thrown,
                // even when zero rows changed.
                command.ExecuteNonQuery();
                bRet = true;
            }
            catch (Exception e)
            {
                JRLogger.getInstance().printLog("execDML fail:" + szSQL);
                JRLogger.getInstance().printError(e);
            }
            return bRet;
        }
        /// <summary>
        /// 加密SQLite DQL 语句
        /// </summary>
        /// <param name="szSQL"></param>
        /// <param name="reader"></param>
        /// <returns></returns>
        public bool execQuery(string szSQL, out SqliteDataReader reader)
        {
            // Unlike execDML, the not-open check here is inside the try, so it is logged and the
            // method returns false with reader left null.
            bool bRet = false;
            reader = null;
            try
            {
                if (m_Connection == null)
                {
                    throw new Exception("execQuery " + szSQL + " fail:db not open or closed");
                }

                SqliteCommand command = createCommand();
                command.CommandText = szSQL;
                // The caller owns the returned reader and must close it, as getDataObject does in
                // its finally block.
                reader = command.ExecuteReader();
                bRet = true;
            }
            catch (Exception e)
            {
                JRLogger.getInstance().printLog("execQuery fail:" + szSQL);
                JRLogger.getInstance().printError(e);
            }
            return bRet;
        }

        /// <summary>
        /// 对DQL生成实体列表
        /// </summary>
        /// <typeparam name="T">实体类型</typeparam>
        /// <param name="szSQL"></param>
        /// <returns></returns>
        public List<T> getDataObject<T>(string szSQL) where T : new()
        {
            if (m_Connection == null)
            {
                throw new Exception("execQuery " + szSQL + " fail:db not open or closed");
            }

            List<T> objList = new List<T>();
            SqliteDataReader reader = null;
            try
            {
                // A failed query throws into the catch below, so the method returns an empty list.
                if (!this.execQuery(szSQL, out reader))
                {
                    throw new Exception("execDML " + szSQL + " fail:db not open or closed");
                }
                while (reader.Read())
                {
                    // For reference types default(T) is null, so a new instance is built with the
                    // parameterless constructor.
                    T t = default(T) != null ? default(T) : new T();
                    // Only public fields are read. Fields whose type matches none of the branches
                    // below are left unset.
                    FieldInfo[] fields = typeof(T).GetFields();
                    foreach (FieldInfo field in fields)
                    {
                        if (field.FieldType == typeof(int) || field.FieldType == typeof(long) || field.FieldType == typeof(short) || field.FieldType == typeof(byte))
                        {
                            // All integer kinds are read as 64-bit and then narrowed.
                            // Convert.ChangeType throws if the value does not fit, for example 300
                            // into a byte. The catch then returns the rows already added.
                            long value = reader.GetInt64(reader.GetOrdinal(field.Name));
                            field.SetValue(t, Convert.ChangeType(value, field.FieldType));
                        }
                        else if (field.FieldType == typeof(float))
                        {
                            float value = reader.GetFloat(reader.GetOrdinal(field.Name));
                            field.SetValue(t, value);
                        }
                        else if (field.FieldType == typeof(double))
                        {
                            double value = reader.GetDouble(reader.GetOrdinal(field.Name));
                            field.SetValue(t, value);
                        }
                        else if (field.FieldType == typeof(string))
                        {
                            string value = reader.GetString(reader.GetOrdinal(field.Name));
                            field.SetValue(t, value);
                        }
                        else if (field.FieldType == typeof(byte[]))
                        {
                            // Blob columns are fetched as objects and cast to a byte array.
                            byte[] value = (byte[])reader.GetValue(reader.GetOrdinal(field.Name));
                            field.SetValue(t, value);
                        }
                    }
                    objList.Add(t);
                }
            }
            catch (Exception e)
            {
                JRLogger.getInstance().printError(e);
            }
            finally
            {
                // This runs on both success and failure, so the reader is always closed here.
                if (reader != null && !reader.IsClosed)
                    reader.Close();
            }
            return objList;
        }

        /// <summary>
        /// 返回最后的插入操作记录的ID(自增主键)
        /// </summary>
        /// <returns></returns>
        public long getLastInsertRowId()
        {
            // Requires an open connection. It reports the rowid of the most recent insert on this
            // connection.
            return (long)m_Connection.LastInsertRowId;
        }

        /// <summary>
        /// 创建一条SQLite 命令
        /// </summary>
        /// <returns></returns>
        public SqliteCommand createCommand()
        {
            // Every command is bound to the currently held connection, so open must have been
            // called.
            return (SqliteCommand)m_Connection.CreateCommand();
        }
        public SqliteTransaction beginTransaction()
        {
            // The caller must commit or roll back the transaction. Commands from createCommand
            // share the same connection.
            return (SqliteTransaction)m_Connection.BeginTransaction();
        }
    }
}
