/*
 * Shows one short on-screen message per call. showToast first moves up or clears the toasts
 * already on screen through ToastManager, then instantiates the Toast prefab, sizes its background
 * to the text, registers it and offsets it slightly. Each toast counts its own lifetime in Update
 * and, once its configured seconds are reached, unregisters and destroys itself.
 */
using UnityEngine;

public class Toast : MonoBehaviour {

    public UILabel UI_ToastText;
    public UISprite UI_ToastBg;
    public Transform m_moveWhenAdd;
    float m_LiveTime = 0;
    float m_ShowTime = 0;


    /// <summary>
    /// 显示
    /// </summary>
    public static void showToast(string text,ToastConfig.ToastShowLength length){
        // Runs before AddToast so the new toast itself is not moved or destroyed.
        ToastManager.getInstance().MoveToast();

        GameObject toast = (GameObject)GameObject.Instantiate(Resources.Load ("Prefab/Common/Toast/Toast"));
        Toast ToastScript = toast.GetComponent<Toast>();
        ToastScript.showText (text, length);
	    ToastManager.getInstance().AddToast(ToastScript);
        // The index increases with every toast shown, so each new toast sits 5 units higher than
        // the one before: 0, 5, 10 and so on.
        toast.transform.localPosition = new Vector3(toast.transform.localPosition.x,toast.transform.localPosition.y  + ToastManager.getInstance().GetIdx() * 5 ,toast.transform.localPosition.z);
    }

	public void MoveUp(){
		// Shifts only the m_moveWhenAdd child up by 65 units; the toast's root position is
		// unchanged.
		m_moveWhenAdd.transform.localPosition = new Vector3(m_moveWhenAdd.transform.localPosition.x,m_moveWhenAdd.transform.localPosition.y  + 65,m_moveWhenAdd.transform.localPosition.z);
	}

	public void destroy(){
		Destroy(gameObject);
	}

    void Update() {
        m_ShowTime += Time.deltaTime;
        // Example: a longLen toast is destroyed on the first frame at which at least 6 seconds
        // have passed.
        if (m_ShowTime >= m_LiveTime) {
            ToastManager.getInstance().Del(this);
            Destroy(gameObject);
        }
    }


    void showText(string text, ToastConfig.ToastShowLength length) {
        UI_ToastText.text = text;
        // The width is computed from the text returned by CommonFunc.RemoveColorInfo, not from the
        // raw text that was assigned to the label.
        string showText = CommonFunc.RemoveColorInfo(text);

        Vector3 scale = UI_ToastBg.transform.localScale;
        // 25 units per character plus 40; a 10-character message gives a width of 290.
        scale.x = 25 * showText.Length + 40;
        UI_ToastBg.transform.localScale = scale;
        switch (length) {
            case ToastConfig.ToastShowLength.shortLen:
                m_LiveTime = ToastConfig.SHOWTIME_SHORT;
                break;
            case ToastConfig.ToastShowLength.minddleLen:
                m_LiveTime = ToastConfig.SHOWTIME_MID;
                break;
            case ToastConfig.ToastShowLength.longLen:
                m_LiveTime = ToastConfig.SHOWTIME_LONG;
                break;
            default:
                m_LiveTime = ToastConfig.SHOWTIME_SHORT;
                break;
        }
        // Resetting here makes the lifetime count from the moment the text is set.
        m_ShowTime = 0f;
    }
}
