/*
 * Wraps one Mono.Data.Sqlite connection for opening a database file, running SQL text and mapping
 * result rows onto objects. A connection must exist before execDML or execQuery, which throw when
 * none does. close disposes the last command and closes the connection. getDataObject reads the
 * reader's current row into a new T by matching public field names to column names.
 */
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using UnityEngine;

namespace TaltaNex.Database
{
    public class JRDB_SQLiteConnection
    {
        private SqliteConnection m_Connection;
        private SqliteCommand m_Command;
        private SqliteDataReader m_Reader;

        public void openByDefaultPwd(string szFile)
        {
            // Opens with a fixed built-in password.
            open(szFile, "<db-password>");
        }

        public void open(string szFile, string password)
        {
            try
            {
                // The connection string is "URI=file:" followed by the path, e.g.
                // "URI=file:/data/game.db".
                string connectionString = "URI=file:" + szFile;
                m_Connection = new SqliteConnection(connectionString);
                // A null or empty password opens the file without setting one.
                if (password != null && password.Length > 0)
                {
                    m_Connection.SetPassword(password);
                }
                m_Connection.Open();
                Debug.Log("Connected to db " + szFile);
            }
            catch (System.Exception e)
            {
                // Failures are logged, not thrown, so the caller is not told that opening failed.
                Debug.Log("Connected to db " + szFile + " fail:" + e.Message);
            }
        }

        public void close()
        {
            if (m_Command != null)
            {
                m_Command.Dispose();
            }
            m_Command = null;
            if (m_Reader != null)
            {
                m_Reader.Dispose();
            }
            m_Reader = null;
            if (m_Connection != null)
            {
                m_Connection.Close();
            }
            m_Connection = null;
            Debug.Log("Disconnected from db.");
        }

        public int execDML(string szSQL)
        {
            if (m_Connection == null)
            {
                throw new System.Exception("execDML " + szSQL + " fail:db not open or closed");
            }
            // Each call creates a fresh command and keeps only the latest in m_Command for close
            // to dispose.
            m_Command = m_Connection.CreateCommand();
            m_Command.CommandText = szSQL;
            return m_Command.ExecuteNonQuery();
        }

        public SqliteDataReader execQuery(string szSQL)
        {
            if (m_Connection == null)
            {
                throw new System.Exception("execQuery " + szSQL + " fail:db not open or closed");
            }
            m_Command = m_Connection.CreateCommand();
            m_Command.CommandText = szSQL;
            // close does not dispose this reader because it is never stored in m_Reader, so the
            // caller must dispose it.
            return m_Command.ExecuteReader();
        }

        public SqliteTransaction beginTransaction()
        {
            // With no connection, these two fail with NullReferenceException rather than the
            // descriptive exception above.
            return m_Connection.BeginTransaction();
        }

        public SqliteCommand createCommand()
        {
            return m_Connection.CreateCommand();
        }

        public T getDataObject<T>(SqliteDataReader reader) where T : new()
        {
            T obj = new T();
            // Public fields, static ones included, are visited; a field of any type other than
            // int, float, string or byte[] keeps its default value.
            FieldInfo[] fields = typeof(T).GetFields();
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo field = fields[i];
                try
                {
                    if (field.FieldType == typeof(int))
                    {
                        // GetOrdinal throws when no column matches the field name, so every mapped
                        // field needs a column of the same name.
                        int value = reader.GetInt32(reader.GetOrdinal(field.Name));
                        field.SetValue(obj, value);
                    }
                    else if (field.FieldType == typeof(float))
                    {
                        float value = reader.GetFloat(reader.GetOrdinal(field.Name));
                        field.SetValue(obj, value);
                    }
                    else if (field.FieldType == typeof(string))
                    {
                        string value = reader.GetString(reader.GetOrdinal(field.Name));
                        field.SetValue(obj, value);
                    }
                    else if (field.FieldType == typeof(byte[]))
                    {
                        using (MemoryStream stream = new MemoryStream())
                        {
                            byte[] buffer = new byte[10240];
                            long offset = 0;
                            long read;
                            // Blobs are copied in 10240-byte chunks until GetBytes returns 0. A
                            // 25000-byte value reads 10240, 10240 and 4520 bytes, then stops.
                            while ((read = reader.GetBytes(reader.GetOrdinal(field.Name), offset, buffer, 0, buffer.Length)) > 0)
                            {
                                stream.Write(buffer, 0, (int)read);
                                offset += read;
                            }
                            field.SetValue(obj, stream.ToArray());
                        }
                    }
                }
                catch (System.Exception e)
                {
                    Debug.Log("read " + field.Name + " fail:" + e.Message);
                    // Rethrows after logging the field name; throw e resets the stack trace to
                    // this point.
                    throw e;
                }
            }
            return obj;
        }
    }
}
