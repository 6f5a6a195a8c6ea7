// The small step that makes the game's database files from the SQL text that ships in src/Data:
// a working folder holding ResData/resource.db (with base.db stored in it, as a build ships it)
// and Resources/Raw/player (the player database template). The game runs with that folder as its
// current directory (terminalconfig's resourcePath is "ResData/").
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Microsoft.Data.Sqlite;

public static class GameDataFiles
{
	/// the repository's root: the nearest folder above this program, or above the current one, holding src/Game.csproj
	public static string FindRoot()
	{
		string built = typeof(GameDataFiles).Assembly.GetCustomAttribute<AssemblyMetadataAttribute>()?.Value;
		foreach (string start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory(), built })
		{
			for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
			{
				if (File.Exists(Path.Combine(d.FullName, "src", "Game.csproj"))) return d.FullName;
			}
		}
		throw new DirectoryNotFoundException("no src/Game.csproj above " + AppContext.BaseDirectory);
	}

	/// makes a fresh working folder (a new one under the temp folder when none is given) and points the engine at it
	public static string Prepare(string root, string workDir = null)
	{
		workDir = workDir ?? Path.Combine(Path.GetTempPath(), "plantwar-" + Guid.NewGuid().ToString("N"));
		string resData = Path.Combine(workDir, "ResData");
		string raw = Path.Combine(workDir, "Resources", "Raw");
		Directory.CreateDirectory(resData);
		Directory.CreateDirectory(raw);
		string data = Path.Combine(root, "src", "Data");

		string baseDb = Path.Combine(workDir, "base.db");
		Run(baseDb, Directory.GetFiles(Path.Combine(data, "base"), "*.sql").OrderBy(f => f, StringComparer.Ordinal));
		string resourceDb = Path.Combine(resData, "resource.db");
		Run(resourceDb, new[] { Path.Combine(data, "resource.sql") });
		byte[] content = File.ReadAllBytes(baseDb);
		using (SqliteConnection c = Open(resourceDb))
		{
			SqliteCommand insert = c.CreateCommand();
			insert.CommandText = "INSERT INTO res_data(res_content) VALUES ($c); "
				+ "INSERT INTO res_mapping VALUES ('base.db', $n, last_insert_rowid(), 1);";
			insert.Parameters.AddWithValue("$c", content);
			insert.Parameters.AddWithValue("$n", content.Length);
			insert.ExecuteNonQuery();
		}
		string player = Path.Combine(workDir, "player.db");
		Run(player, new[] { Path.Combine(data, "player.sql") });
		File.Copy(player, Path.Combine(raw, "player.bytes"), true);

		UnityEngine.SceneMap.Load(Path.Combine(root, "src", "scenes.map"));
		UnityEngine.Resources.SearchDirs.Clear();
		UnityEngine.Resources.SearchDirs.Add(Path.Combine(workDir, "Resources"));
		UnityEngine.Resources.SearchDirs.AddRange(Directory.GetDirectories(Path.Combine(root, "src"), "Resources", SearchOption.AllDirectories));
		return workDir;
	}

	static SqliteConnection Open(string path)
	{
		SqliteConnection c = new SqliteConnection("Data Source=" + path + ";Pooling=False");
		c.Open();
		return c;
	}

	static void Run(string dbPath, System.Collections.Generic.IEnumerable<string> sqlFiles)
	{
		if (File.Exists(dbPath)) File.Delete(dbPath);
		using (SqliteConnection c = Open(dbPath))
		{
			foreach (string file in sqlFiles)
			{
				SqliteCommand command = c.CreateCommand();
				command.CommandText = File.ReadAllText(file);
				command.ExecuteNonQuery();
			}
		}
	}
}
