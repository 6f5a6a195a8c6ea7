/*
 * Row holders filled by column name: a version number, a name with a row id and version, and a
 * byte blob.
 */
namespace TaltaNex.Beans
{
	// resource.db 表的行, 字段名即列名(JR_SQLiteConnection.getDataObject)
	
	// res_info
	public class JR_ResInfo
	{
		public int res_version;
	}
	
	// res_mapping
	public class JR_ResMapping
	{
		public string res_name;
		public int res_rowid;
		public int res_ver;
	}
	
	// res_data
	public class JR_ResData
	{
		public byte[] res_content;
	}
}
