/*
 * One server endpoint: a module id with its host string and int port.
 */
using TaltaNex.Network;

public class GameServer
{
	[JR_Field(fieldIndex = 0)]
	public short moduleId;
	[JR_Field(fieldIndex = 1)]
	public string host;
	[JR_Field(fieldIndex = 2)]
	public int port;
}
