/*
 * Serializable beans for resource versions: a file name with an int version, a common path with a
 * list of those, and a resource URL with its MD5 string. The field indexes restart at 1 in each
 * class.
 */
using System.Collections.Generic;
using TaltaNex.Network;

namespace TaltaNex.Beans
{
	// JR_GetUpdatePlantResReq/Resp 中的资源版本信息
	public class JR_FileVerInfoExt
	{
		[JR_Field(fieldIndex = 1)]
		public string name;
		
		[JR_Field(fieldIndex = 2)]
		public int ver;
	}
	
	public class JR_ResLocationInfoExt
	{
		[JR_Field(fieldIndex = 1)]
		public string commonPath;
		
		[JR_Field(fieldIndex = 2)]
		public List<JR_FileVerInfoExt> fileVerInfoExt;
	}
	
	public class JR_ResMd5Info
	{
		[JR_Field(fieldIndex = 1)]
		public string resUrl;
		
		[JR_Field(fieldIndex = 2)]
		public string md5;
	}
}
