/*
 * Drives one warehouse grid cell, which has one of three looks. SetInfo fills it with icon, count,
 * name and a patch mark, Lock shows it as locked, and Idle leaves it empty. Lock and Idle also set
 * up an optional MenuGroupItem on the same object, so a locked cell can still be clicked while an
 * idle cell takes no press and loses its selection. WarehouseItemInfo is a plain holder of an
 * item's display data.
 */
using UnityEngine;

public class WarehouseItem : MonoBehaviour
{
	public UIIconManager m_plantIcon;
	public UILabel m_num;
	public UILabel m_itemName;
	public UISprite m_lock;
    public UISprite m_patch;
	
	public void SetInfo( int icon, int num, string itemName, bool patch )
	{
		m_lock.gameObject.SetActive( false );
		
		m_plantIcon.ShowIconByIconId( Globe.ICON_TYPE.ICON_TYPE_ITEM, icon );
		// The count goes through CommonFunc.GetShowValue rather than a plain ToString, and SetNum
		// formats it the same way.
		m_num.text = CommonFunc.GetShowValue( num );
		m_itemName.text = itemName;

        m_patch.gameObject.SetActive(patch);
	}

    public void SetNum( int num )
    {
        m_num.text = CommonFunc.GetShowValue(num);
    }

	public void Lock()
	{
		m_plantIcon.gameObject.SetActive( false );
		m_num.text = string.Empty;
        m_patch.gameObject.SetActive(false);
		// Lock and Idle work with or without a MenuGroupItem; without one, only the visuals
		// change.
		MenuGroupItem groupItem = gameObject.GetComponent< MenuGroupItem >();
		if( groupItem )
		{
			groupItem.mJustCanClick = true;
		}
		
		m_lock.gameObject.SetActive( true );
	}

	public void Idle()
	{
        m_patch.gameObject.SetActive(false);
		m_lock.gameObject.SetActive( false );
		m_plantIcon.gameObject.SetActive( false );
		m_num.text = string.Empty;
		MenuGroupItem groupItem = gameObject.GetComponent< MenuGroupItem >();
		if( groupItem )
		{
			groupItem.mNoPress = true;
			groupItem.mJustCanClick = false;
			
			groupItem.m_selectSprite.SetActive( false );
			groupItem.m_index = -1;
		}
	}
}

public class WarehouseItemInfo
{
	public string name;
	public int iconId;
	public int num;
	public int coin;
	public int itemType;
	public string des;
}
