// Stand-in for Community.CsharpSqlite.SQLiteClient (the members the game calls), over Microsoft.Data.Sqlite via SqliteStandIn.
using MS = Microsoft.Data.Sqlite;

namespace Community.CsharpSqlite.SQLiteClient
{
	public class SqliteConnection : SqliteStandIn.Connection
	{
		public SqliteCommand CreateCommand() { return new SqliteCommand(this); }
		public SqliteTransaction BeginTransaction() { return new SqliteTransaction(Begin()); }

		public long LastInsertRowId
		{
			get {
				var c = Inner.CreateCommand();
				c.Transaction = Current;
				c.CommandText = "select last_insert_rowid()";
				return (long)c.ExecuteScalar();
			}
		}
	}

	public class SqliteCommand : SqliteStandIn.Command
	{
		internal SqliteCommand(SqliteConnection c) : base(c) { Parameters = new SqliteParameterCollection(Inner); }
		public SqliteParameterCollection Parameters { get; private set; }
		public SqliteDataReader ExecuteReader() { return new SqliteDataReader(Reader()); }
	}

	public class SqliteParameterCollection
	{
		readonly MS.SqliteCommand cmd;
		internal SqliteParameterCollection(MS.SqliteCommand c) { cmd = c; }

		// "a" binds ":a" in the SQL
		public void Add(string name, object value) { cmd.Parameters.AddWithValue(name, value); }
	}

	public class SqliteDataReader : SqliteStandIn.Reader
	{
		internal SqliteDataReader(MS.SqliteDataReader r) : base(r) { }
	}

	public class SqliteTransaction : SqliteStandIn.Transaction
	{
		internal SqliteTransaction(MS.SqliteTransaction t) : base(t) { }
	}
}
