/*
 * Fills a chat row with text, a numbered emotion icon and an optional trailing text. The icon and
 * trailing label are placed after the first label's measured, scaled width. On the first call
 * only, the row gets a click collider and a message sender aimed at the parent.
 */
using UnityEngine;

public class UIChatRoomChatListEmotionItem : MonoBehaviour {
	public UILabel m_content1;
	public UILabel m_content2;
	public UISprite m_emotion;
	private float SEP = 4.0f;

	public void SetInfo(string content, string content2, GameObject parent) {
		if (content != null) {
			string[] sArray =content.Split(new char[]{'/'}); 

			if (sArray.Length > 0) {
				string emotionStr = sArray[sArray.Length-1];
				int value = 0;
				// The last '/' segment gives the icon number only at length 4 or 5, from one or
				// two leading digits; for example, "12xyz" yields 12, and other lengths leave 0.
				if(emotionStr.Length >= 4 && emotionStr.Length <= 5)
				{
					if (emotionStr.Length == 4)
					{
						value = emotionStr[0] - '0';
					}
					else
					{
						value = (emotionStr[0] - '0') * 10 + (emotionStr[1] - '0');
					}
				}
				// Cuts that segment and its slash off, so only the preceding text is shown.
				content = content.Substring(0, content.Length-emotionStr.Length-1);
				m_content1.text = content;

				// Pads to two digits: 7 gives Chat_Icon_07.
				if (value >= 10) {
					m_emotion.spriteName = "Chat_Icon_" + value;
				} else {
					m_emotion.spriteName = "Chat_Icon_0" + value;
				}
				Bounds bd1 = NGUIMath.CalculateRelativeWidgetBounds(m_content1.transform);
				m_emotion.transform.localPosition = new Vector3(bd1.size.x*m_content1.transform.localScale.x+SEP, m_content1.transform.localPosition.y, m_content1.transform.localPosition.z);
			}
		}
		if (content2 != null) {
			m_content2.text = content2;
			Bounds bd1 = NGUIMath.CalculateRelativeWidgetBounds(m_content1.transform);
			// Sits past the first label, a fixed 18 and two gaps, clearing the icon.
			m_content2.transform.localPosition = new Vector3(bd1.size.x*m_content1.transform.localScale.x+18+SEP+SEP, m_content2.transform.localPosition.y, m_content2.transform.localPosition.z);
		} else {
			m_content2.text = string.Empty;
		}


		BoxCollider bc = this.gameObject.GetComponent<BoxCollider>();
		// Later calls reuse the existing collider and its first-measured bounds, and keep the
		// first parent as click target.
		if(bc == null)
		{
			bc = this.gameObject.AddComponent<BoxCollider>();
			Bounds bd = NGUIMath.CalculateRelativeWidgetBounds(this.transform);
			bc.center =bd.center;
			bc.size = bd.size;
		}
		UIButtonMessage ubm = this.gameObject.GetComponent<UIButtonMessage>();
		if(ubm == null)
		{
			ubm = this.gameObject.AddComponent<UIButtonMessage>();
			ubm.target = parent;
			
			ubm.functionName = "ChatRoomChatListEmotionItemClick";
		}
	}
}
