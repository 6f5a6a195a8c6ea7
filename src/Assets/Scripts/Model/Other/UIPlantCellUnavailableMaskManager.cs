/*
 * Covers a plant cell with an unavailable mask. ShowUnavailableMask picks the tip sprite by
 * status, in the array or in a property slot; any other status leaves things unchanged. The mask
 * is created once from the prefab under the cell's parent and reused until Hide destroys it.
 */
using UnityEngine;

public class UIPlantCellUnavailableMaskManager : MonoBehaviour 
{
	GameObject m_unavailableMaskObj;

	public void ShowUnavailableMask(int reason, GameObject unavailableMaskPrefab)
	{
		if (reason == user_plant.PLANT_STUTAS_IN_PLANT_ARRAY)
		{
			SetInPlantArray(unavailableMaskPrefab);
		}
		else if (reason == user_plant.PLANT_STUTAS_IN_PROPERTY)
		{
			SetInProperty(unavailableMaskPrefab);
		}
	}

	void SetInPlantArray(GameObject unavailableMaskPrefab)
	{
		if (m_unavailableMaskObj == null)
		{
			m_unavailableMaskObj = CommonFunc.CreateGameObject(transform.parent.gameObject, unavailableMaskPrefab);
		}
		// Copies the cell's scale and position, then offsets local z by -100. The prefab needs a
		// child named Tip carrying a UISprite.
		m_unavailableMaskObj.transform.localScale = transform.localScale;
		m_unavailableMaskObj.transform.position = transform.position;
		m_unavailableMaskObj.transform.localPosition = m_unavailableMaskObj.transform.localPosition + new Vector3(0, 0, -100);
		UISprite sp = m_unavailableMaskObj.transform.FindChild("Tip").GetComponent<UISprite>();
		sp.spriteName = "Text_Disable_1";
		sp.MakePixelPerfect();
	}

	void SetInProperty(GameObject unavailableMaskPrefab)
	{
		if (m_unavailableMaskObj == null)
		{
			m_unavailableMaskObj = CommonFunc.CreateGameObject(transform.parent.gameObject, unavailableMaskPrefab);
		}

		m_unavailableMaskObj.transform.localScale = transform.localScale;
		m_unavailableMaskObj.transform.position = transform.position;
		m_unavailableMaskObj.transform.localPosition = m_unavailableMaskObj.transform.localPosition + new Vector3(0, 0, -100);
		UISprite sp = m_unavailableMaskObj.transform.FindChild("Tip").GetComponent<UISprite>();
		sp.spriteName = "Text_Disable_2";
		sp.MakePixelPerfect();
	}

	public void Hide()
	{
		if (m_unavailableMaskObj != null)
		{
			// Clearing the field lets the next show create a fresh mask.
			Destroy(m_unavailableMaskObj);
			m_unavailableMaskObj = null;
		}
	}
}
