using UnityEngine;

public class UILeftTime : IgnoreTimeScale
{
	//天
	public UILabel m_day;
	//小时
	public  UILabel m_hour;
	//分钟
	public UILabel m_minute;
	//秒
	public UILabel m_second;

	private float m_delta = 0;
	//剩余时间 ，单位毫秒
	private long m_leftTime;

	// Use this for initialization
	void Start () 
	{
	
	}

	public void SetLeftTime(long time)
	{
		m_leftTime = time+1;
		//重置时间计数器
		m_delta = 1;
	}
	// Update is called once per frame
	void Update () 
	{
		m_delta += this.UpdateRealTimeDelta ();
		if (m_delta >= 1) 
		{
			m_leftTime -= ((int)m_delta)*1000;
			m_delta -= (int)m_delta;
			LeftTime leftTime = CommonFunc.GetLeftTimeInfo (m_leftTime);
			this.m_day.text = leftTime.day;
			this.m_hour.text = leftTime.hour;
			this.m_minute.text = leftTime.minute;
			this.m_second.text = leftTime.second;
		}
	}
}
