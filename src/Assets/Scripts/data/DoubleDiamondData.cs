/// <summary>
/// Lazily created singleton holding the double-diamond description; a null or empty description
/// means the double state is off. Setting the description calls every handler added through
/// AddNotify, which ChargeScene uses to refresh its label.
/// </summary>
public class DoubleDiamondData
{
	
	private static DoubleDiamondData m_instance;

	public delegate void DoubleDiamondNotify();
	protected event DoubleDiamondNotify doubleDiamondNotify;
	
	private string m_doubleDiamondDesc;
	
	public static DoubleDiamondData getInstance()
	{
		if( m_instance == null )
		{
			m_instance = new DoubleDiamondData();
		}
		
		return m_instance;
	}
	
	public string getDoubleDiamondDesc()
	{
		return this.m_doubleDiamondDesc;
	}
	
	public void setDoubleDiamondDesc(string desc)
	{
		this.m_doubleDiamondDesc = desc;
		if (this.doubleDiamondNotify != null) {
			this.doubleDiamondNotify();
		}
	}
	
	public bool inDoubleDamond()
	{
		if (this.m_doubleDiamondDesc == null || this.m_doubleDiamondDesc == string.Empty) {
			return false;
		}
		return true;
	}

	public void AddNotify(DoubleDiamondNotify notify)
	{
		this.doubleDiamondNotify += notify;
	}

	public void RemoveNotify(DoubleDiamondNotify notify)
	{
		this.doubleDiamondNotify -= notify;
	}
}
