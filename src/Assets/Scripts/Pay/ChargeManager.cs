//****************************************
// 充值管理器
//****************************************

using System.Collections.Generic;

public class ChargeManager
{
	//单件声明
	private static ChargeManager  m_instance = null;

    //充值信息			
    private List<ChannelChargeInfo> m_chargeInfoList = new List<ChannelChargeInfo>(); 

	// 类构造函数
	public ChargeManager ()
	{
	}

	/// <summary>
	/// The instance is created on the first call and shared after that.
	/// </summary>
	public static ChargeManager getInstance()
	{
		if( m_instance == null )
		{
            m_instance = new ChargeManager();	
		}
		return m_instance;
	}

    //将ChargeInfo转化为对应的ChannelChargeInfo
    private ChannelChargeInfo ChargeInfo2ChannelChargeInfo(ChargeInfo chargeInfo)
    {
        ChannelChargeInfo channelChargeInfo = new ChannelChargeInfo();
        channelChargeInfo.diamond = chargeInfo.diamond;
        channelChargeInfo.discount = chargeInfo.discount;
        channelChargeInfo.iconId = chargeInfo.iconId ;
        channelChargeInfo.moneyRMB = chargeInfo.moneyRMB;
        channelChargeInfo.Reserved1 = chargeInfo.Reserved1;
        // thirdProductId is set to 0 for every entry built from backend data.
        channelChargeInfo.thirdProductId = 0;

        return channelChargeInfo;
    }

    //从后台设置充值信息
    public void SetChargeInfoList(List<ChargeInfo> chargeInfoList)
    {
        // Clearing first replaces the earlier contents, and an empty input leaves an empty list.
        m_chargeInfoList.Clear();
        for (int i = 0; i < chargeInfoList.Count; i++)
        {
            ChannelChargeInfo channelChargeInfo = ChargeInfo2ChannelChargeInfo(chargeInfoList[i]);
            m_chargeInfoList.Add(channelChargeInfo);
        }
    }

    //从渠道设置充值信息
    public void SetChannelChargeInfo(List<ChannelChargeInfo> chargeInfoList)
    {
        // The caller's list object is stored, not copied. Later changes by the caller show up
        // here, and a later SetChargeInfoList clears that same list.
        m_chargeInfoList = chargeInfoList;
    }

    public List<ChannelChargeInfo> GetChargeInfoList()
    {
        // Callers receive the stored list itself, so any change they make alters what the manager
        // holds.
        return m_chargeInfoList;
    }
}
