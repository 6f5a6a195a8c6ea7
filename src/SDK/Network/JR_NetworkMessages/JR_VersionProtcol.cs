/*
 * Request and response pair for fetching a resource update, neither encrypted nor auto-retried.
 * The request (code 102009) sends terminal info, an identifier, the client resource version and
 * the missing files. The response (code 202009) returns a download root URL, the server resource
 * version, resource locations and MD5 entries.
 */
using System.Collections.Generic;

using TaltaNex.Beans;
using TaltaNex.Resource;

namespace TaltaNex.Network.Messages
{
	//request
	[JR_MessageAttribute(messageCode = 102009, encrypt = false, autoRetry = false)]
	public class JR_GetUpdatePlantResReq : JR_BaseRequestHead
	{		
		[JR_Field(fieldIndex = 21)]
		public JR_TerminalInfo terminalInfo;
						
		[JR_Field(fieldIndex = 22)]
		public string identify;
		
		[JR_Field(fieldIndex = 23)]
		public int resVer;
		
		[JR_Field(fieldIndex = 24)]
		public List<JR_FileVerInfoExt> missFile;
	}
	
	//response
	[JR_MessageAttribute(messageCode = 202009, encrypt = false, autoRetry = false)]
	public class JR_GetUpdatePlantResResp : JR_BaseResponseHead
	{	
		/// <summary>
		/// Indexes from 20 upward stay clear of 10 and 11, which the inherited error fields use.
		/// </summary>
		[JR_Field(fieldIndex = 20)]
		public string rootUrl;	// download path
		[JR_Field(fieldIndex = 21)]
		public int resVer;	// server resource version
		
		[JR_Field(fieldIndex = 22)]
		public List<JR_ResLocationInfoExt> resLocationInfo;	// resource loaction info, JR_ResLocationInfo
		
		[JR_Field(fieldIndex = 23)]
		public List<JR_ResMd5Info> resMd5InfoList;
	}		
}
