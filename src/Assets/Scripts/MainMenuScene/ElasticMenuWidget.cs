/*
 * Each click slides UI_Menu between x=0 and x=520 over half a second and swaps the sprite
 * animation prefix to match the new state. Expand reuses the same toggle to bring the menu back to
 * x=0.
 */
using UnityEngine;

public class ElasticMenuWidget : MonoBehaviour {

	public GameObject UI_Menu;
	public UISprite Menu_Animation;

	/// <summary>
	/// True while the menu sits at x=520.
	/// </summary>
	private bool m_IsElasticed = false;

	private void OnElasticBtnClicked(GameObject obj)
	{
		if (m_IsElasticed)
		{
			TweenPosition.Begin(UI_Menu, 0.5f, new Vector3(0, 0, 0));
			Menu_Animation.gameObject.GetComponent<UISpriteAnimation>().namePrefix = "Mainmenu_Ani_2_";
		}
		else
		{
			TweenPosition.Begin(UI_Menu, 0.5f, new Vector3(520, 0, 0));
			Menu_Animation.gameObject.GetComponent<UISpriteAnimation>().namePrefix = "Mainmenu_Ani_1_";
		}
		
		m_IsElasticed = !m_IsElasticed;
	}

	/// <summary>
	/// 该方法用于在指南中
	/// 让底栏按钮展开，便于点击
	/// </summary>
	public void Expand()
	{
		if (m_IsElasticed)
		{
			// The click handler never reads its argument, so null is enough here.
			OnElasticBtnClicked(null);
		}
	}
}
