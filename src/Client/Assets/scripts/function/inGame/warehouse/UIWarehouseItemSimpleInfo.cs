/*
 * Shows or enables the action buttons on a warehouse item's short info panel. The magic sell,
 * magic use, compose and batch-use buttons are shown or hidden by activating their game objects.
 * The material-sell, take and quick-take buttons stay visible and only switch their enabled state.
 */
using UnityEngine;


public class UIWarehouseItemSimpleInfo : MonoBehaviour
{
	public UIButton m_magicSellBtn; // 出售魔法
	public UIButton m_magicUseBtn; // 使用魔法
	public UIButton m_materialSellBtn; // 出售材料
	public UIButton m_tempTakeBtn;  // 取出道具
	public UIButton m_tempQuickTackbtn; // 快捷取出道具

    public UIButton m_magicCompose; // 合成魔法按钮

    public UIButton m_batchUse; // 批量使用按钮

    public void EnableBatchUseBtn( bool enable )
    {
        m_batchUse.gameObject.SetActive(enable);
    }

    public void EnableMagicSellBtn( bool enable )
	{
		m_magicSellBtn.gameObject.SetActive( enable );
	}

	public void EnableMagicUseBtn( bool enable )
	{
		m_magicUseBtn.gameObject.SetActive( enable );
	}

    public void EnableMagicCompose( bool enable)
    {
        m_magicCompose.gameObject.SetActive(enable);
    }

	public void EnableMaterialSellBtn( bool enable )
	{
		m_materialSellBtn.isEnabled = enable;
	}

	public void EnableTempTakeBtn( bool enable )
	{
		m_tempTakeBtn.isEnabled = enable;
		// Take and quick take are always switched together, so enabling or disabling the take
		// button does the same to the quick-take button.
		EnableTempQuickTakeBtn( enable );
	}

	public void EnableTempQuickTakeBtn( bool enable )
	{
		m_tempQuickTackbtn.isEnabled = enable;
	}
}
