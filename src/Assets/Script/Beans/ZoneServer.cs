/*
 * Data holder for one zone: ids, name, description, icon id and its GameServer list, each field
 * tagged with a JR_Field index from 0 to 5.
 */
using System.Collections.Generic;
using TaltaNex.Network;

public class ZoneServer
{
    [JR_Field(fieldIndex = 0)]
    public int zoneId;
    [JR_Field(fieldIndex = 1)]
    public int gameId;
    [JR_Field(fieldIndex = 2)]
    public string zoneName;
    [JR_Field(fieldIndex = 3)]
    public string zoneDesc;
    [JR_Field(fieldIndex = 4)]
    public short iconId;
    [JR_Field(fieldIndex = 5)]
    public List<GameServer> gameServerList;
}
