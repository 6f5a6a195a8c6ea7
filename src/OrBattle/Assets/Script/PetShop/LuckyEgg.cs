/*
 * Drives one lucky-egg card. initEgg fills the labels, pay-type sprite and progress bar from an
 * EggBasicInfo, and keeps the manager, id, pay type and fee. The private handlers check the
 * diamond balance and then pass this card to LuckyEggManager, which later calls refreshProcess
 * with the server's new "current/max" progress string.
 */
using UnityEngine;

public class LuckyEgg : MonoBehaviour {
	
	public UILabel eggName;

	public UILabel eggDesc;

	public UILabel lotteryFee;

	public UILabel batchLotteryFee;

	public UISprite lotteryType;

	public UISlider luckyProcess;

	public UILabel luckyProcessValue;

	public UISprite fullProcessTip;

	public bool isHaveBatch = false;

	[HideInInspector]
	public int eggId;

	private int payType;

	private int payNum;

	private LuckyEggManager manager;

	public void initEgg(EggBasicInfo info,LuckyEggManager manager)
	{
		this.manager = manager;
		this.eggId = info.eggId;
		this.payType = info.lotteryType;
		this.payNum = info.lotteryFee;
		eggName.text = info.eggName;
		eggDesc.text = info.eggDesc;
		lotteryFee.text = CommonFunc.getMoneyShowText((uint)info.lotteryFee, 999u);
		if (isHaveBatch) {
			// The batch fee shown is five times the single fee, e.g. 100 shows as 500.
			batchLotteryFee.text = CommonFunc.getMoneyShowText((uint)(info.lotteryFee*5));
		}
        // Pay type 1 keeps sprite type 1; every other value is shown as type 2.
        if (info.lotteryType == 1)
        {
            CommonFunc.SetPayType(lotteryType, 1);
        }
        else
        {
            CommonFunc.SetPayType(lotteryType, 2);
        }
		this.luckyProcessValue.text = info.process;
		this.luckyProcess.sliderValue = getPercentValue(info.process);
		// The full tip shows when both halves of the progress string are equal, e.g. "10/10";
		// "3/10" hides it.
		if(GetNumByString(info.process)[0] == GetNumByString(info.process)[1])
		{
			this.fullProcessTip.gameObject.SetActive(true);
		}
		else
		{
			this.fullProcessTip.gameObject.SetActive(false);
		}
	}

	///<summary>
	///设置进度条
	///</summary>
	public void refreshProcess(string process)
	{
		this.luckyProcessValue.text = process;
		this.luckyProcess.sliderValue = getPercentValue(process);
		if(GetNumByString(process)[0] == GetNumByString(process)[1])
		{
			this.fullProcessTip.gameObject.SetActive(true);
		}
		else
		{
			this.fullProcessTip.gameObject.SetActive(false);
		}
	}
	
	private void OnLottery()
	{
		// Only pay type 2 is checked against the diamond balance; a short balance opens the
		// recharge dialog instead of calling the manager.
		if(this.payType==2 && !CommonFunc.CheckDiamondBalance(this.payNum))
        {
            CommonFunc.RechargeDialog(gameObject);
			return;
        }

		manager.OnLottery (this);
	}

	private void OnBatchLottery()
	{
		Debug.Log ("--------- OnBatchLottery ---------");
		if(this.payType==2 && !CommonFunc.CheckDiamondBalance(this.payNum))
		{
            CommonFunc.RechargeDialog(gameObject);
			return;
		}
		
		manager.OnBatchLottery (this);
	}

	private void OnPlantPreview()
	{

        Debug.Log("----------- onPlantPreview -----------");
		manager.OnPlantPreview (this);
	}

	private void Recharge()
	{
		CommonFunc.Recharge(null);
	}
	
	///<summary>
	///设置进度条的进度
	///</summary>
	private float getPercentValue(string str)
	{
		float percent = 0;
		string[] v = str.Split('/');
		// A denominator of "0" returns 0 instead of dividing, so "0/0" gives an empty bar; "3/10"
		// gives 0.3.
		if(!"0".Equals(v[1]))
		{
			percent =  float.Parse(v[0]) / float.Parse(v[1]);
		}
		return percent;
	}
		
	///<summary>
	///将字符串的数字分离出来
	///</summary>
	private int[] GetNumByString(string s)
	{
		int[] num = new int[2];
		string[] strnum = s.Split('/');
		num[0] = int.Parse(strnum[0]);
		num[1] = int.Parse(strnum[1]);
		return num;
	}

	public int getEggId()
	{
		return this.eggId;
	}
}
