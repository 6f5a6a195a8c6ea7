/*
 * Holds a channel id, type, name and font color string, tagged 1 to 4.
 */
using TaltaNex.Network;

public class ChannelInfo
{
	[JR_Field(fieldIndex=1)]
	public byte channelId;
	[JR_Field(fieldIndex=2)]
	public string channelName;
	[JR_Field(fieldIndex=3)]
	public byte channelType;
	[JR_Field(fieldIndex=4)]
	public string fontColor;

	public ChannelInfo()
	{
	}
}
