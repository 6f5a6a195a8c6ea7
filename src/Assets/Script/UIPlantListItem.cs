/*
 * Fills one plant list cell: it replaces the icon texture, shows the level and family background,
 * and toggles the status badges.
 */
using UnityEngine;

public class UIPlantListItem : MonoBehaviour {

	public GameObject m_icon;
	public UILabel    m_plantLv;
	public UISprite    m_plantBg;
	public UISprite    m_inArrayIcon;
	public UISprite    m_inPropertyIcon;
	public UISprite    m_inMatchIcon;
	public UISprite    m_bg;
	public UISprite    m_lockedIcon;

	public void ShowInfo(int iconId,int family, int level, bool inArray, bool locked, bool inProperty, bool inMatch)
	{
		// The old UITexture is removed and a new one is added on each call, so the icon is loaded
		// into a fresh texture component.
		UITexture mIconTextrue = m_icon.GetComponent<UITexture>();
		if (mIconTextrue != null)
			Object.DestroyImmediate(mIconTextrue);
		
		mIconTextrue = m_icon.AddComponent<UITexture>() as UITexture;
		mIconTextrue.shader = Shader.Find("Unlit/Transparent Colored");
		ResourceLoader.GetInstance().GetIconById(iconId, mIconTextrue);
		
		m_plantLv.text = level.ToString();
		m_plantBg.spriteName = CommonFunc.GetPlantFamilyBg(family);

		m_inArrayIcon.gameObject.SetActive(false);
		if (inArray)
			m_inArrayIcon.gameObject.SetActive(true);

		m_inMatchIcon.gameObject.SetActive(false);
		// Badges follow a priority: being in the array hides the match badge, and the lock badge
		// shows only when array, property and match are all false. For example, inArray false,
		// inMatch true and locked true shows the match badge but not the lock.
		if (inArray == false && inMatch)
			m_inMatchIcon.gameObject.SetActive(true);

		m_inPropertyIcon.gameObject.SetActive(false);
		if (inProperty)
			m_inPropertyIcon.gameObject.SetActive(true);

		m_lockedIcon.gameObject.SetActive(false);
		if (inArray == false && inProperty == false && inMatch == false && locked)
			m_lockedIcon.gameObject.SetActive(true);
	}
	
}
