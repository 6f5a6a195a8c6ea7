/*
 * Runs the stamina top-up panel, where the player picks a target stamina and pays diamonds for the
 * difference. Start snapshots current and maximum stamina, the step size and the cost per step.
 * The left and right buttons and the slider all move changedHealthValue between the current and
 * full values. Label and diamond updates happen when OnSliderChange runs. OKButtonClicked
 * validates the choice, unless a guide is running, and sends a QuickPurchaseReq. onNetworkResponse
 * writes the server's new stamina and balance back into UserData and closes the panel.
 */
using UnityEngine;
using System.Collections.Generic;
using TaltaNex.Network;

public class HealthComplement : BackDeal
{
	public  UISlider   healthSlider;
	public  UILabel    healthValue;
    public  UILabel	   diamondAmount;
	
	/// <summary>
	/// currentHealthValue is the stamina snapshot taken in Start and is not refreshed later.
	/// changedHealthValue is the chosen target and is kept between current and full.
	/// </summary>
	private float      currentHealthValue;
	private float      fullHealthValue;
	private float      changedHealthValue;
	/// <summary>
	/// healthStep is the stamina bought per step, and payForPerHealth is the diamond cost of one
	/// step. Both come from buy event 2.
	/// </summary>
	private float      healthStep;
	
	private float      diamond;
	private float      payForPerHealth; 

    //guide use camera list
    public List<Camera> m_cameralist;

    void Start ()
	{
		BackDealManager.getInstance().Add(this);
        JR_NetworkManager network = JR_NetworkManager.getInstance();
        network.connectServer(20);

		currentHealthValue = UserData.GetInstance().GetPlayerInfo().physical;
		fullHealthValue = UserData.GetInstance().GetPlayerInfo().maxphysical;
		healthStep = PersistenceGameData.GetInstance().getBuyEventById(2).extend_1;

		// The slider starts at the current fraction and cannot go below it. For example, 37 of 120
		// gives 0.308.
		healthSlider.sliderValue = currentHealthValue / fullHealthValue;
		changedHealthValue = currentHealthValue;
		healthValue.text    = currentHealthValue.ToString() + "[FFFFFF]/" + fullHealthValue + "[-]";
		diamondAmount.text  = "0";

		payForPerHealth = PersistenceGameData.GetInstance().getBuyEventById(2).diamond_cost;
		LayerManager.getInstance ().addOnSpeicalCommonLayer (gameObject, true);

        //assit guide 
        GuideManager.getInstance().AddStep(m_cameralist);

        //register notify
        UserData.GetInstance().AddNotify(new DataChangeNotify(RefreshUserBanlanceInfo));
	}
    void OnDestroy()
    {
        //unregiste notify
        UserData.GetInstance().RemoveNotify(new DataChangeNotify(RefreshUserBanlanceInfo));

        BackDealManager.getInstance ().Del (this);
        LayerManager.removeOnSpeicalCommonLayer(gameObject);
    }

    /// <summary>
    /// Lowers the target by one step and never goes below the current value. A target at full can
    /// be off the step grid, so the first step down removes only the remainder. For example, with
    /// current 37, full 120 and step 10, 83 % 10 = 3 and the target drops to 117 = 37 + 8 steps. If
    /// the remainder is 0, a whole step is removed.
    /// </summary>
    private void LeftButtonClicked()
    {
        if (changedHealthValue - healthStep <= currentHealthValue)
        {
            changedHealthValue = currentHealthValue;
            healthSlider.sliderValue = currentHealthValue / fullHealthValue;
        }
        else if (changedHealthValue == fullHealthValue)
        {//full health 、only once 
            if ((fullHealthValue - currentHealthValue) % healthStep != 0)
            {
                changedHealthValue -= (fullHealthValue - currentHealthValue) % healthStep;
            }
            else if ((fullHealthValue - currentHealthValue) % healthStep == 0)
            {
                changedHealthValue -= healthStep;
            }			
            healthSlider.sliderValue = changedHealthValue / fullHealthValue;
        }
        else
        {
            changedHealthValue -= healthStep;
            healthSlider.sliderValue = changedHealthValue / fullHealthValue;
        }
    }
	
    private void RighttButtonClicked()
    {
        //click one more page if  guiding 
        GuideManager.getInstance().AddStep(m_cameralist);
        // Raises the target by one step, clamping to full. This is the only way to reach an
        // off-grid full value with the buttons.
        if (changedHealthValue + healthStep >= fullHealthValue)
        {
            changedHealthValue = fullHealthValue;
            healthSlider.sliderValue = 1;
        }
        else
        {
            changedHealthValue += healthStep;		
            healthSlider.sliderValue = changedHealthValue / fullHealthValue;
        }
    }
	
    /// <summary>
    /// Maps the slider to a target and snaps it down to whole steps above current, adding 0.1 to
    /// absorb float error. For example, with current 37, full 120 and step 10, a slider of 0.6
    /// gives 72, then (72-37)/10 + 0.1 = 3.6, which is 3 steps, so the target is 67. The slider is
    /// written back as 67/120. Every branch refreshes the label and the cost.
    /// </summary>
    private void OnSliderChange()
    {	
        //slider in [0-1)
        if (healthSlider.sliderValue < 1 && healthSlider.sliderValue > currentHealthValue / fullHealthValue)
        {
            changedHealthValue = (float)healthSlider.sliderValue * fullHealthValue;
            //step
            changedHealthValue = (int)currentHealthValue + (int)((changedHealthValue - currentHealthValue) / healthStep + 0.1f) * (int)healthStep;
            healthSlider.sliderValue = changedHealthValue / fullHealthValue;
            healthValue.text = changedHealthValue.ToString() + "[FFFFFF]/" + fullHealthValue + "[-]";
            DiamondUpdate();
        }
        //slider == 1
        else if (healthSlider.sliderValue >= 1)
        {
            changedHealthValue = fullHealthValue;
            healthSlider.sliderValue = 1;
            healthValue.text = changedHealthValue.ToString() + "[FFFFFF]/" + fullHealthValue + "[-]";
            DiamondUpdate();
        }
        //slider < currentHealthValue/fullHealthValue, that is min,reset slider value to currentHealthValue/fullHealthValue
        else if (healthSlider.sliderValue <= currentHealthValue / fullHealthValue)
        {
            changedHealthValue = currentHealthValue;
            healthSlider.sliderValue = currentHealthValue / fullHealthValue;
            healthValue.text = changedHealthValue.ToString() + "[FFFFFF]/" + fullHealthValue + "[-]";
            DiamondUpdate();
        }
    }

	
    /// <summary>
    /// The three checks run only outside guide mode: stamina already full, no change selected, and
    /// not enough diamonds. The balance check parses the cost back from the label text that
    /// DiamondUpdate writes.
    /// </summary>
    private void OKButtonClicked()
    {
        if (!GuideManager.getInstance().IsGuidingState())
        {
            if (currentHealthValue == fullHealthValue)
            {
                SoundPlayer.getInstance().playSoundEffectById(19);
                //Health can't be complement,because currentHealthValue == fullHealthValue.
                Toast.showToast(StringInfo.getString(StringInfo.STR_HEALTHCOMPLEMENT_HEALTHFULL_TOAST), ToastConfig.ToastShowLength.longLen);    
                return;
            }
            if (changedHealthValue == currentHealthValue)
            {
                SoundPlayer.getInstance().playSoundEffectById(19);
                //Health can't be complement, because chengedHealthValue == currentHealthValue.   
                Toast.showToast(StringInfo.getString(StringInfo.STR_HEALTHCOMPLEMENT_WRONG_VALUE), ToastConfig.ToastShowLength.longLen);    
                return;
            }
            if (!CommonFunc.CheckDiamondBalance(int.Parse(diamondAmount.text)))
            {
                CommonFunc.RechargeDialog(gameObject);
                return;
            }
        }
        Waiting.ShowWaiting();
        
        QuickPurchaseReq request = new QuickPurchaseReq();

        request.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        request.token = UserData.GetInstance().GetPlayerInfoToken();
        request.buyType = (int)ConstDefineManager.EBuyEvent.BUY_PHYSICAL;
        // The amount bought is the truncated difference between the target and the snapshot. For
        // example, 117 - 37 gives 80.
        request.buyNum = (int)(changedHealthValue - currentHealthValue);
        request.costType = (int)ConstDefineManager.EPayType.PAY_DIAMOND;

        NetWorkManager.getInstance().sendRequest(20, request, new JR_NetworkManager.ResponseDelegate(onNetworkResponse));
    }

    private void Recharge()
    {
        CommonFunc.Recharge(transform);
    }

    private void RefreshUserBanlanceInfo()
    {
    }

	//Dispatch Network info
	private void onNetworkResponse ( JR_NetContants.MessageError errorType , JR_Message msg )
	{
		// A successful transport hides the waiting indicator, and the reply's error code then
		// decides the outcome. A transport failure only hides the indicator and keeps the panel
		// and its selection.
		if ( errorType == JR_NetContants.MessageError.NONE ) 
		{
			Waiting.HideWaiting();
            QuickPurchaseResp resp = (QuickPurchaseResp)msg.message;

			if ( resp.errorCode == (int)MessageProtocol.EMessageCode.MSG_S_C_SUCC_CODE ) 
			{
                // The gain shown is the server's current stamina minus the snapshot taken in
                // Start.
                Toast.showToast(StringInfo.getString(StringInfo.STR_HEALTHCOMPLEMENT_COMPLEMENT_SUCCESS_1) + (int)(resp.currentPhysical - currentHealthValue) + StringInfo.getString(StringInfo.STR_HEALTHCOMPLEMENT_COMPLEMENT_SUCCESS_2) + resp.physicalNum + StringInfo.getString(StringInfo.STR_HEALTHCOMPLEMENT_COMPLEMENT_SUCCESS_3), ToastConfig.ToastShowLength.longLen);    //Health complement successful.
				CloseButtonClicked();
				// Destroy takes effect at the end of the frame, so the rest of this handler still
				// runs after CloseButtonClicked. It stores the new stamina and diamond balance and
				// advances the guide.
				PlayerInfo playerinfo = UserData.GetInstance().GetPlayerInfo();
				playerinfo.physical = (short)resp.currentPhysical;
                playerinfo.diamond = resp.balanceInfo.balance;
				UserData.GetInstance().SetPlayerInfo(playerinfo);

                //guiding flow
                GuideManager.getInstance().AddStep();
            }
			else
			{
                SoundPlayer.getInstance().playSoundEffectById(19);
                // A rejected purchase resets the target and slider to the current value and ends
                // any running guide.
                changedHealthValue = currentHealthValue;
                healthSlider.sliderValue = currentHealthValue / fullHealthValue;
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.longLen);        //Health complement faild.
                                    //end guiding
                GuideManager.getInstance().EndGuid();
            }
		}
		//Failed
		else
		{
			Waiting.HideWaiting();
		}
	}

    public override void DealBackKey()
    {
        CloseButtonClicked();
    }

    private void CloseButtonClicked()
	{
		Destroy (gameObject);
	}
	
	/// <summary>
	/// Below full, the cost is proportional to the steps chosen. For example, 30 stamina at step 10
	/// and 5 per step costs 15. Negative results are clamped to 0.
	/// </summary>
	private void DiamondUpdate()
	{
		if (changedHealthValue != fullHealthValue)
		{
			diamond = (changedHealthValue - currentHealthValue) * payForPerHealth / healthStep ;
            if (diamond < 0)
            {
                diamond = 0;
            }
			diamondAmount.text  = diamond.ToString();
		}
		else if (changedHealthValue == fullHealthValue)
		{
			if (currentHealthValue == fullHealthValue)
			{//currentHealthValue == fullHealthValue  
				diamond = 0;
				diamondAmount.text  = "0";
			}
			else
			{
				// At full, a partial last step is charged as a whole step. With current 37, full
				// 120, step 10 and cost 5, (117-37)/10*5 = 40, plus 5, gives 45. If the gap
				// divides evenly, there is no extra step.
				if ((changedHealthValue-currentHealthValue)%healthStep == 0)
				{
					diamond = ((fullHealthValue-(fullHealthValue-currentHealthValue)%healthStep) - currentHealthValue) / healthStep * payForPerHealth;
				}
				else
				{
					diamond = ((fullHealthValue-(fullHealthValue-currentHealthValue)%healthStep) - currentHealthValue) / healthStep * payForPerHealth + payForPerHealth;
				}
                if (diamond < 0)
                {
                    diamond = 0;
                }
				diamondAmount.text  = diamond.ToString();
			}
		}

	}

    private void ReturnButtonClick()
    {
        Destroy(gameObject);
    }

}
