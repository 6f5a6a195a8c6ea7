//神秘洞穴数据
public class MysteryCaveData
{
	private static MysteryCaveData m_instance = null;

	//每日免费重置次数
	private const int FREE_RESET_TIMES = 1;
	//每日付费重置次数
	private const int FEE_RESET_TIMES = 2;
	//付费重置花费的钻石
	private const int RESET_COST = 50;
	//每5关一个大关，第5关是精英或BOSS
	private const int STAGE_GROUP_NUM = 5;

	/// <summary>
	/// Starts as an empty info object so the getters work before InitMysteryCaveData, and a null
	/// argument there keeps the current object.
	/// </summary>
	private PlayerMysteryCaveInfo m_info = new PlayerMysteryCaveInfo();

	//是否需要向服务器请求洞穴信息
	public bool NeedInit = true;

	public static MysteryCaveData GetInstance()
	{
		if (m_instance == null)
		{
			m_instance = new MysteryCaveData();
		}
		return m_instance;
	}

	public void InitMysteryCaveData(PlayerMysteryCaveInfo info)
	{
		if (info != null)
		{
			m_info = info;
		}
	}

	//已通过的最高关卡
	public int MaxStage
	{
		get { return m_info.passMaxStage; }
	}

	//当前挑战的关卡
	public int CurrentStage
	{
		get { return m_info.currentStage; }
	}

	public int FreeResetTimes
	{
		// Clamped at 0: with 1 free reset, 3 used resets still give 0 rather than -2.
		get { return System.Math.Max(FREE_RESET_TIMES - m_info.usedFreeResetTimes, 0); }
	}

	public int FeeResetTimes
	{
		get { return System.Math.Max(FEE_RESET_TIMES - m_info.usedFeeResetTimes, 0); }
	}

	//当前关卡已通关过才能快速挑战
	public bool IsQuickChallengeAvailable()
	{
		// For example, CurrentStage 4 with MaxStage 5 gives true, while CurrentStage 6 gives
		// false.
		return CurrentStage <= MaxStage;
	}

	public bool IsBossStage()
	{
		// Stages 5, 10 and 15 give true, and so does stage 0.
		return CurrentStage % STAGE_GROUP_NUM == 0;
	}

	//重置花费：0免费，-1次数已用完
	public int GetResetCost()
	{
		// Free resets are used first, and only after them the 50-diamond cost applies.
		if (FreeResetTimes > 0)
		{
			return 0;
		}
		if (FeeResetTimes > 0)
		{
			return RESET_COST;
		}
		return -1;
	}

	//挑战胜利后更新关卡，快速挑战直接打到已通关的最高关卡之后
	public void UpdateCurrentStage(bool quickChallenge)
	{
		if (quickChallenge)
		{
			// Skips to the stage after passMaxStage without raising it, so passMaxStage 7 gives
			// currentStage 8.
			m_info.currentStage = (short)(m_info.passMaxStage + 1);
			return;
		}
		// passMaxStage grows only when the won stage is beyond it, so winning an older stage
		// leaves it unchanged.
		if (m_info.currentStage > m_info.passMaxStage)
		{
			m_info.passMaxStage = m_info.currentStage;
		}
		m_info.currentStage++;
	}
}
