/*
 * Resource-service settings: the local resource database file name, development and release server
 * hosts with their ports, and a server tag.
 */
namespace TaltaNex.Resource
{
	internal class JR_ResContants
	{
		public const string RESOURCE_DB_NAME = "resource.db";
		
		public const string RESOURCE_SERVER_DEV = "resdev.example";		
		public const short	RESOURCE_SERVER_PORT_DEV = 6667;
		
		public const string RESOURCE_SERVER_RELEASE = "download.example";
		public const short	RESOURCE_SERVER_PORT_RELEASE = 6020;
		
		public const int RESOURCE_SERVER_TAG = 100;
	}
}
