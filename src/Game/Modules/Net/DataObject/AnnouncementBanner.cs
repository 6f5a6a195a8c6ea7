/*
 * Holds a banner id with two strings, tagged with JR_Field indexes 1 to 3.
 */
using TaltaNex.Network;

public class AnnouncementBanner
{
	[JR_Field(fieldIndex=1)]
	public int bannerId;
	[JR_Field(fieldIndex=2)]
	public string imgName;
	[JR_Field(fieldIndex=3)]
	public string imgUrl;

	public AnnouncementBanner()
	{
	}
}
