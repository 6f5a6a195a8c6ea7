/*
 * One match listing with string id, name and time, a state byte, a join type with its money amount
 * and unit name, and the enroll count. It also carries rule and prize descriptions, an enrolled
 * byte, a limit description, an allow_enroll byte and the three extra fields at 14 to 16.
 */
using TaltaNex.Network;

public class MatchInfo {
	[JR_Field(fieldIndex = 1)]
	public string matchId;
	[JR_Field(fieldIndex = 2)]
	public string matchName;
	[JR_Field(fieldIndex = 3)]
	public string matchTime;
	[JR_Field(fieldIndex = 4)]
	public byte matchState;
	[JR_Field(fieldIndex = 5)]
	public byte joinType;
	/// <summary>
	/// This is the amount only; its unit comes as text in joinMoneyUnitName, not as a code.
	/// </summary>
	[JR_Field(fieldIndex = 6)]
	public int joinMoney;
	[JR_Field(fieldIndex = 7)]
	public string joinMoneyUnitName;
	[JR_Field(fieldIndex = 8)]
	public int currentMatchEnroll;
	[JR_Field(fieldIndex = 9)]
	public string matchRuleDesc;
	[JR_Field(fieldIndex = 10)]
	public string prizeInfoDesc;
	[JR_Field(fieldIndex = 11)]
	public byte hasEnroll;
	[JR_Field(fieldIndex = 12)]
	public string matchEnrollLimitDesc;
	[JR_Field(fieldIndex = 13)]
	public byte allow_enroll;

	//大乱斗面板显示那些神兽
	[JR_Field(fieldIndex = 14)]
	public string match_plant_desc;
	//报名限制类型
	[JR_Field(fieldIndex = 15)]
	public byte match_rule_type;
	//神兽 职业
	[JR_Field(fieldIndex = 16)]
	public byte family;
}
