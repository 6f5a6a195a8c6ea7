/*
 * Holds one announcement's id, strings and two numeric fields, tagged with JR_Field indexes 1 to
 * 7; strings stay null until set.
 */
using TaltaNex.Network;

public class Announcement
{
	[JR_Field(fieldIndex=1)]
	public int id;
	[JR_Field(fieldIndex=2)]
	public string title;
	[JR_Field(fieldIndex=3)]
	public string timeShow;
	[JR_Field(fieldIndex=4)]
	public string content;
	[JR_Field(fieldIndex=5)]
	public byte popup;
	[JR_Field(fieldIndex=6)]
	public int backgroundImgId;
	[JR_Field(fieldIndex=7)]
	public string imgUrl;

	public Announcement()
	{
	}
}
