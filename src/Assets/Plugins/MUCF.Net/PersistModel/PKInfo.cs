/*
 * A full PK result. It holds a background and star level, a pkEqual byte and the winner's player
 * id, and each side's PlayerInfo and NPCInfo list. It also holds the RoundInfo list, the
 * attacker's exp, honor and NB deltas as shorts, an NB rate, and lists of surviving NPCs and skill
 * targets.
 */
using TaltaNex.Network;
using System.Collections.Generic;

public class PKInfo
{
	[JR_Field(fieldIndex = 21)]
	public byte backGround;
	[JR_Field(fieldIndex = 22)]
	public byte starLevel;
	[JR_Field(fieldIndex = 23)]
	public byte pkEqual;
	/// <summary>
	/// An int player id that can be matched against the attacker's or resister's PlayerInfo.
	/// </summary>
	[JR_Field(fieldIndex = 24)]
	public int winPlayerInfoId;
	[JR_Field(fieldIndex = 25)]
	public PlayerInfo attackerPlayerInfo;
	[JR_Field(fieldIndex = 26)]
	public PlayerInfo resisterPlayerInfo;
	[JR_Field(fieldIndex = 27)]
	public List<NPCInfo> attackerNpcInfoList;
	[JR_Field(fieldIndex = 28)]
	public List<NPCInfo> resisterNpcInfoList;
	[JR_Field(fieldIndex = 29)]
	public List<RoundInfo> roundInfoList;
	[JR_Field(fieldIndex = 31)]
	public short attackerPlayerDeltaExp;
	[JR_Field(fieldIndex = 32)]
	public short attackerPlayerHonorPointDelta;
	[JR_Field(fieldIndex = 33)]
	public short attackerPlayerNBDelta;
	/// <summary>
	/// Each entry names an NPC by id and position, as PkPostNPCLive defines.
	/// </summary>
	[JR_Field(fieldIndex = 34)]
	public List<PkPostNPCLive> pkPostLiveNpcList;
	[JR_Field(fieldIndex = 35)]
	public int gradeAddNbRate;
	[JR_Field(fieldIndex = 36)]
	public List<SkillTarget> skillTargetList;
}
