/// <summary>
/// A plain record holding one notice's id, text, popup flag, image and title.
/// </summary>
public class notice
{

    public int notice_id;
    public string content;
    public int popup;
    public string imageName;
    public string title;
    public int backgroundImgId;
}
