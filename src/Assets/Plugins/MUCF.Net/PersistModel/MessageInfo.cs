using TaltaNex.Network;
using System;

/// <summary>
/// 消息列表项 对象封装
/// </summary>
public class MessageInfo
{
	/// <summary>
	/// 消息编号
	/// </summary>
	[JR_Field(fieldIndex = 1)]
	public int MsgId;
	/// <summary>
	/// 消息发送者编号
	/// </summary>
	[JR_Field(fieldIndex = 2)]
	public int SrcUserId;
	/// <summary>
	/// 消息接受者编号
	/// </summary>
	[JR_Field(fieldIndex = 3)]
	public int DstUserId;
	/// <summary>
	/// 消息发送者头像
	/// </summary>
	[JR_Field(fieldIndex = 4)]
	public int Avarta;
	/// <summary>
	/// 消息发送者等级
	/// </summary>
	[JR_Field(fieldIndex = 5)]
	public int Level;
	/// <summary>
	/// 消息内容
	/// </summary>
	[JR_Field(fieldIndex = 6)]
	public string MsgContent;
	/// <summary>
	/// 消息时间
	/// </summary>
	[JR_Field(fieldIndex = 7)]
	public string MsgTime;
	/// <summary>
	/// 消息类型
	/// 1=普通聊天消息
	/// 2=玩家间私聊
	/// 3=玩家间发送物品
	/// </summary>
	[JR_Field(fieldIndex = 8)]
	public byte Type;
	/// <summary>
	/// 消息时长，语音消息
	/// </summary>
	[JR_Field(fieldIndex = 9)]
	public int duration;
	[JR_Field(fieldIndex = 10)]
	public string Reserved1;
	
	public MessageInfo ()
	{
	}
}
