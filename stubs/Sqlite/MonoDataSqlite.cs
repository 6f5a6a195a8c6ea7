// Stand-in for Mono.Data.Sqlite (the members the game calls), over Microsoft.Data.Sqlite via SqliteStandIn.
using MS = Microsoft.Data.Sqlite;

namespace Mono.Data.Sqlite
{
	public class SqliteConnection : SqliteStandIn.Connection
	{
		public SqliteConnection(string connectionString) { ConnectionString = connectionString; }

		// the shipped databases are not encrypted
		public void SetPassword(string password) { }

		public SqliteCommand CreateCommand() { return new SqliteCommand(this); }
		public SqliteTransaction BeginTransaction() { return new SqliteTransaction(Begin()); }
	}

	public class SqliteCommand : SqliteStandIn.Command
	{
		internal SqliteCommand(SqliteConnection c) : base(c) { }
		public SqliteDataReader ExecuteReader() { return new SqliteDataReader(Reader()); }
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
