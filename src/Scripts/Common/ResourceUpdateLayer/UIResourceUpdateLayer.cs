/*
 * Runs the startup resource screen as three phases polled from Update: copying bundled resources
 * through the native helper, waiting on a package upgrade check, then a resource update with
 * progress. CheckRes starts the chain; each phase clears its own flag before starting the next,
 * and Update tests the flags in that order. Success ends in Close, which fires m_DoResSuc once and
 * destroys the layer; failures show a retry button, plus exit except on Apple platforms, handled
 * by UpdateRetry and ApplicationExit.
 */
using UnityEngine;
using TaltaNex.Network;
using TaltaNex.Resource;

public class UIResourceUpdateLayer : MonoBehaviour {

	public UILabel UI_Message;

	public UILabel UI_ResProgressLabel;
	public UISlider UI_ResProgress;

	// 正在拷贝资源
	private bool m_waitingCopyRes = false;

	public UIButton m_retry;
	public UIButton m_exit;

	/// <summary>
	/// Set when CheckRes finds no card, so UpdateRetry reruns CheckRes instead of the resource
	/// update.
	/// </summary>
	private bool m_isSdNotExist = false;

	// 等待电信apk升级
	private bool m_waitingapk = false;

	private float m_updateResDeltaTime = 0f;
	private bool m_updatingRes = false;

	public delegate void DoResSuc();
	public event DoResSuc m_DoResSuc;
	// Use this for initialization
	void Start () {
		LayerManager.getInstance().addSpecialLayer (this.gameObject);
	}
	
	void OnDestroy()
	{
		LayerManager.removeSpecialLayer(this.gameObject);
	}
	
	void startApkUpdate()
	{
		// If this call throws, the message is logged and m_waitingapk stays false, so Update does
		// not poll the upgrade status.
		try{
			JNIHelper.getInstance().CheckPackageUpgrade();
			this.m_waitingapk = true;
			this.UI_ResProgress.gameObject.SetActive(false);
			this.UI_ResProgressLabel.text = string.Empty;
		}
		catch(System.Exception e)
		{
			Debug.Log(e.Message);
		}
	}
	
	
	
	/// <summary>
	/// 热更新
	/// </summary>
	public void  UpdateRes()
	{
		JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_RES_UPDATE_END, "before");

		this.UI_ResProgress.gameObject.SetActive(false);
		this.UI_ResProgressLabel.text = string.Empty;
		UI_Message.text = StringInfo.getString(StringInfo.STR_RESOURCE_BEGIN_UPDATE);
		
		// Lets Update poll the updater's progress once a second until UpdateCallback clears it.
		this.m_updatingRes = true;
		JR_ResourceUpdater.getInstance().startCheckUpdate(UpdateCallback);
	}
	public void UpdateCallback(JR_ResourceUpdater.UpdateEvent eventcode)
	{
		if (eventcode == JR_ResourceUpdater.UpdateEvent.UPDATE_SUCCESS)
		{
			this.m_updatingRes = false;
			
			JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_RES_UPDATE_END, "RES_UPDATE_SUCCESS");

			Close();
			
		}
		else
		{
			this.m_updatingRes = false;
			
			UI_Message.text = StringInfo.getString(StringInfo.STR_NET_ERR);
			
			// On Apple platforms exit stays hidden and retry moves to local x = 0, keeping its
			// height and depth.
			if (Application.platform == RuntimePlatform.IPhonePlayer
			|| Application.platform == RuntimePlatform.OSXPlayer
			|| Application.platform == RuntimePlatform.OSXEditor)
			{
				this.m_exit.gameObject.SetActive(false);
				Vector3 t = this.m_retry.transform.localPosition;
				this.m_retry.transform.localPosition = new Vector3(0f, t.y,  t.z);
			}
			else
			{
				this.m_exit.gameObject.SetActive(true);
			}
			this.m_retry.gameObject.SetActive(true);
			
			JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_RES_UPDATE_END, "RES_UPDATE_RES_FAILED");
		}
	}
	
	private bool IsTCardExist()
	{
		return JNIHelper.getInstance().isExistSDCard();
	}
	public void CheckRes()
	{
		// Without a card the flow stops here; m_isSdNotExist makes retry run this check again.
		if (! IsTCardExist() )
		{
			JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_EXTRACTING_END, "IsTCardExist == false");
			
			Debug.Log("IsTCardExist false");
			
			
			// sd卡不存在
			this.m_isSdNotExist = true;
			UI_Message.text = StringInfo.getString(StringInfo.STR_NO_TCARD);
			
			this.UI_ResProgress.gameObject.SetActive(false);
			this.m_retry.gameObject.SetActive(true);
			
			if (Application.platform == RuntimePlatform.IPhonePlayer
			|| Application.platform == RuntimePlatform.OSXPlayer
			|| Application.platform == RuntimePlatform.OSXEditor
			)
			{
				this.m_exit.gameObject.SetActive(false);
			}
			else
			{
				this.m_exit.gameObject.SetActive(true);
			}
		}
		else
		{
			UI_Message.text = StringInfo.getString(StringInfo.STR_CHECK_SDK_RESOURCE);
			this.m_retry.gameObject.SetActive(false);
			this.m_exit.gameObject.SetActive(false);
			StartCopyRes();
		}
	}
	
	/// <summary>
	/// Progress widgets stay hidden and the slider starts at 0 until Update first reads status 80.
	/// </summary>
	private void StartCopyRes()
	{
		JNIHelper.getInstance().copyResource();
		
		m_waitingCopyRes = true;
		
		this.UI_ResProgress.gameObject.SetActive(false);
		this.UI_ResProgressLabel.gameObject.SetActive(false);
		
		this.UI_ResProgress.sliderValue = 0;
		UI_Message.text = StringInfo.getString(StringInfo.STR_COPY_SDK_RESOURCE);
	}
	
	void MakeExitButtonMiddle()
	{
		this.m_exit.transform.localPosition = new Vector3(0,  m_exit.transform.localPosition.y, m_exit.transform.localPosition.z);
	}
	// Update is called once per frame
	void Update () {
		if (m_waitingCopyRes)
		{
			int status = JNIHelper.getInstance().getResStatus();
			
			// Status 80 shows copy progress: a percent of 45 sets the slider to 0.45 and the label
			// to 45%.
			if (status == 80)
			{
				// 更新资源状态
				UI_ResProgress.gameObject.SetActive(true);
				UI_ResProgressLabel.gameObject.SetActive(true);
				UI_ResProgress.sliderValue = JNIHelper.getInstance().getResCopyPercent()/ 100.0f;
				UI_ResProgressLabel.text = JNIHelper.getInstance().getResCopyPercent() + "%";
			}
			else if (status == 81)
			{
				// Status 81 stops polling and shows the failure text with a centred exit button;
				// retry is not offered.
				JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_EXTRACTING_END, "ASSETS_COPY_FAIL");
				
				this.m_waitingCopyRes = false;
				UI_Message.text = StringInfo.getString(StringInfo.STR_COPY_SDK_RESOURCE_FAILED);
				UI_ResProgressLabel.text = string.Empty;
				this.m_exit.gameObject.SetActive(true);
				MakeExitButtonMiddle();
			}
			else if (status == 82)
			{
				// Status 82 hides the progress widgets and moves to the package upgrade check.
				JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_EXTRACTING_END, "ASSETS_COPY_SUCCESS");
				this.UI_ResProgress.gameObject.SetActive(false);
				this.UI_ResProgressLabel.gameObject.SetActive(false);
				
				this.m_waitingCopyRes = false;
				startApkUpdate();
				
			}
		}
		else if (m_waitingapk)
		{
			// Status 18 continues to the resource update; 17 and 19 quit the game; any other value
			// keeps polling next frame.
			int r = JNIHelper.getInstance().getPackageUpgradeStatus();
			
			if (r == 18)
			{
				JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_UPDATE_END , "UPGRADE_NOUPGRADE");
				
				m_waitingapk = false;
				
				UI_ResProgress.gameObject.SetActive(true);
				UI_ResProgressLabel.gameObject.SetActive(true);
				UpdateRes();
			}
			else if (r == 17)
			{
				m_waitingapk = false;
				JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_UPDATE_END , "UPGRADE_FAIL");
				
				CommonFunc.ExitGame();
			}
			else if (r == 19)
			{
				JNIHelper.getInstance().LogEvent(UMengEventConfig.EVENT_UPDATE_END , "UPGRADE_INSTALL");
				m_waitingapk = false;
				
				CommonFunc.ExitGame();
			}
		}
		else if(m_updatingRes)
		{
			// Refreshes at most once a second; the timer resets to 0, discarding the overshoot.
			this.m_updateResDeltaTime += Time.deltaTime;
			if (this.m_updateResDeltaTime > 1.0f)
			{
				this.m_updateResDeltaTime = 0;
				float p = JR_ResourceUpdater.getInstance().getProgress();
				UI_ResProgress.gameObject.SetActive(true);
				UI_ResProgress.sliderValue = p;
				// Reads sliderValue back, then truncates to two decimals of a percent: 0.123456
				// gives 1234 then 12.34, shown as 12.34%.
				p = (int) (UI_ResProgress.sliderValue * 10000) / 100f;
				this.UI_ResProgressLabel.text = "" + p.ToString("f2") + "%";
			}
		}
	}
	
	public void Close()
	{
		// The handler list is cleared after invoking so it runs only once even if Close is reached
		// again.
		if (this.m_DoResSuc != null)
		{
			this.m_DoResSuc.Invoke();
			this.m_DoResSuc = null;
		}
		Object.Destroy(this.gameObject);
	}
	
	void ApplicationExit(GameObject item)
	{
		Debug.Log("ApplicationExit");
		try
		{
			Object.Destroy(this.gameObject);
			CommonFunc.ExitGame();
		}
		catch(System.Exception ex)
		{
			Debug.LogError("ApplicationExit = " + ex.Message);
		}
	}
	
	void UpdateRetry(GameObject item)
	{
		if (this.m_isSdNotExist)
		{
			this.UI_ResProgress.gameObject.SetActive(true);
			m_isSdNotExist = false;
			// CheckRes sets the flag again if the card is still missing.
			CheckRes();	
		}
		else
		{
			this.m_retry.gameObject.SetActive(false);
			
			this.m_exit.gameObject.SetActive(false);
			
			UI_Message.text = StringInfo.getString(StringInfo.STR_RESOURCE_UPDATING);
			
			try{
				// Restarts the check with the same callback; m_updatingRes is not set here, so
				// Update does not refresh progress during a retry.
				JR_ResourceUpdater.getInstance().startCheckUpdate(UpdateCallback);
				
			}catch(System.Exception ex)
			{
				Debug.LogError("UpdateRetry " + ex.Message);
			}
		}
	}
	
	void ResUpdateOnPress(float now, float total)
	{
		this.UI_ResProgress.gameObject.SetActive(true);
		// A zero total gives a non-finite float, not an exception. Example: 3 of 8 gives 0.375,
		// then 3750, then 37.5%.
		this.UI_ResProgress.sliderValue = now / total;
		float value = (int) (UI_ResProgress.sliderValue * 10000) / 100f;
		this.UI_ResProgressLabel.text = "" + value + "%";
	}
	
}
