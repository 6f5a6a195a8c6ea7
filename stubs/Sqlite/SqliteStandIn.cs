// Shared core of the Mono.Data.Sqlite and Community.CsharpSqlite.SQLiteClient stand-ins, over Microsoft.Data.Sqlite.
using System;
using MS = Microsoft.Data.Sqlite;

namespace SqliteStandIn
{
	public class Connection : IDisposable
	{
		internal MS.SqliteConnection Inner;
		MS.SqliteTransaction tx;

		public string ConnectionString { get; set; }

		// "URI=file:path", "Data Source=path,version=3", "uri=file:path,password=x" -> Microsoft.Data.Sqlite
		// (no pooling, as the old clients; passwords are dropped: the shipped databases are not encrypted)
		internal static string Convert(string s)
		{
			var b = new MS.SqliteConnectionStringBuilder { Pooling = false };
			foreach (string part in s.Split(',', ';')) {
				int eq = part.IndexOf('=');
				// Parts without '=' are skipped, and every key except uri, data source and
				// datasource is dropped, unlike Mono.Data.Sqlite, which applies its other
				// connection-string settings.
				if (eq < 0) continue;
				string key = part.Substring(0, eq).Trim().ToLowerInvariant();
				string value = part.Substring(eq + 1).Trim();
				if (key == "uri" || key == "data source" || key == "datasource") {
					if (value.StartsWith("file://")) value = value.Substring(7);
					else if (value.StartsWith("file:")) value = value.Substring(5);
					b.DataSource = value;
				}
			}
			return b.ToString();
		}

		public void Open()
		{
			Inner = new MS.SqliteConnection(Convert(ConnectionString));
			Inner.Open();
		}

		public void Close()
		{
			if (Inner != null) Inner.Close();
		}

		public void Dispose()
		{
			Close();
		}

		protected MS.SqliteTransaction Begin()
		{
			tx = Inner.BeginTransaction();
			return tx;
		}

		// the old clients let every command join the open transaction
		internal MS.SqliteTransaction Current
		{
			get { return tx != null && tx.Connection != null ? tx : null; }
		}
	}

	public class Command : IDisposable
	{
		readonly Connection conn;
		protected readonly MS.SqliteCommand Inner;

		protected Command(Connection c)
		{
			conn = c;
			Inner = c.Inner.CreateCommand();
		}

		public string CommandText
		{
			get { return Inner.CommandText; }
			set { Inner.CommandText = value; }
		}

		public int ExecuteNonQuery()
		{
			Inner.Transaction = conn.Current;
			return Inner.ExecuteNonQuery();
		}

		protected MS.SqliteDataReader Reader()
		{
			Inner.Transaction = conn.Current;
			return Inner.ExecuteReader();
		}

		public void Dispose()
		{
			Inner.Dispose();
		}
	}

	// lenient like the old clients: NULL reads as null / 0
	public class Reader : IDisposable
	{
		readonly MS.SqliteDataReader r;

		protected Reader(MS.SqliteDataReader reader)
		{
			r = reader;
		}

		public bool Read() { return r.Read(); }
		public bool IsClosed { get { return r.IsClosed; } }
		public void Close() { r.Close(); }
		public void Dispose() { r.Dispose(); }
		public int GetOrdinal(string name) { return r.GetOrdinal(name); }
		/// <summary>
		/// NULL gives null here, whereas ADO.NET readers such as Mono.Data.Sqlite's give
		/// DBNull.Value, so a check against DBNull never matches.
		/// </summary>
		public object GetValue(int i) { return r.IsDBNull(i) ? null : r.GetValue(i); }
		public int GetInt32(int i) { return System.Convert.ToInt32(GetValue(i)); }
		public long GetInt64(int i) { return System.Convert.ToInt64(GetValue(i)); }
		public float GetFloat(int i) { return System.Convert.ToSingle(GetValue(i)); }
		public double GetDouble(int i) { return System.Convert.ToDouble(GetValue(i)); }
		public string GetString(int i) { return r.IsDBNull(i) ? null : System.Convert.ToString(r.GetValue(i)); }

		public long GetBytes(int i, long dataOffset, byte[] buffer, int bufferOffset, int length)
		{
			return r.IsDBNull(i) ? 0 : r.GetBytes(i, dataOffset, buffer, bufferOffset, length);
		}
	}

	public class Transaction
	{
		readonly MS.SqliteTransaction t;

		protected Transaction(MS.SqliteTransaction transaction)
		{
			t = transaction;
		}

		public void Commit() { t.Commit(); }
		public void Rollback() { t.Rollback(); }
	}
}
