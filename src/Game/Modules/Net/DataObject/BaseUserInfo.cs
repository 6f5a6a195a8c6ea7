/*
 * Holds a user's profile fields, mostly strings, tagged with JR_Field indexes 1 to 14.
 */
using TaltaNex.Network;

public class BaseUserInfo
{
	[JR_Field(fieldIndex=1)]
	public int UserId;
	[JR_Field(fieldIndex=2)]
	public string UserName;
	[JR_Field(fieldIndex=3)]
	public string Nickname;
	[JR_Field(fieldIndex=4)]
	public string RealName;
	[JR_Field(fieldIndex=5)]
	public byte Sex;
	[JR_Field(fieldIndex=6)]
	public string Birthday;
	[JR_Field(fieldIndex=7)]
	public string PortraitId;
	[JR_Field(fieldIndex=8)]
	public string Signature;
	[JR_Field(fieldIndex=9)]
	public string Desc;
	[JR_Field(fieldIndex=10)]
	public string Email;
	/// <summary>
	/// Telephone is a short, so it holds a number from -32768 to 32767 rather than text.
	/// </summary>
	[JR_Field(fieldIndex=11)]
	public short Telephone;
	[JR_Field(fieldIndex=12)]
	public byte Privacy;
	[JR_Field(fieldIndex=13)]
	public string CreateTime;
	[JR_Field(fieldIndex=14)]
	public string ModifyTime;

	public BaseUserInfo()
	{
	}
}
