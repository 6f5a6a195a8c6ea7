/// <summary>
/// Plain data holder pairing a count with a content string.
/// </summary>
public class Notification
{
	public int cnt;
	public string content;
}
