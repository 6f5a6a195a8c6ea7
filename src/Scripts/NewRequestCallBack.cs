/*
 * Shows the treasure activity panel in one of three states, fetching its data from the server only
 * when ActivityData holds no cached copy. Each time the object is enabled, the title is set and
 * checkData either uses the cache or sends a request. The response is stored in ActivityData
 * before the same display path runs. The active field then picks the content: 1 shows the choose
 * panel with the purchase window, 2 shows the get panel with the award expiry time, and any other
 * value shows the choose panel with a closed tip.
 */
using System;
using UnityEngine;


public class TreasureLayer : MonoBehaviour {
    public UILabel m_title;
    public UILabel m_stateTip;
    public GameObject m_chooseTreasure;
    public GameObject m_getTreasure;
    // Use this for initialization
    void OnEnable () {
        m_title.text = StringInfo.getString(StringInfo.STR_TREASURE_TITLE);
        checkData();
    }

    private void checkData() {
        if (ActivityData.getInstance().getTreasure() == null) {
            request_GetCornucopiaInfoBuyReq();
        }
        else {
            initTreasuerInfo();
        }
    }

    private void initTreasuerInfo() {
        showTreasureContentByState();
    }

    /// <summary>
    /// Copies the response fields into a new TreasureData and stores it as the cached one, so later
    /// enables skip the request.
    /// </summary>
    private void recordLocalTreasureData(GetCornucopiaInfoBuyResp data) {
        TreasureData treasureData= new TreasureData();
        treasureData.active = data.active;
        treasureData.purchasedCornucopia = data.purchasedCornucopia;
        treasureData.cornucopiaStartTime = data.cornucopiaStartTime;
        treasureData.cornucopiaEndTime = data.cornucopiaEndTime;
        treasureData.awardExpireTime = data.awardExpireTime;
        treasureData.cornucopiaList = data.cornucopiaList;
        ActivityData.getInstance().setTreasure(treasureData);
    }

    private void showTreasureContentByState() {
        if (ActivityData.getInstance().getTreasure().active == 1) {
            showChooseTreasureContent();
        }
        else if(ActivityData.getInstance().getTreasure().active == 2) {
            showGetTreasureContent();
        }
        else {
            showTreasureCloseContent();
        }
    }

    private void showTreasureCloseContent() {
        m_stateTip.text = StringInfo.getString(StringInfo.STR_TREASURE_CLOSE_TIP);
        m_getTreasure.SetActive(false);
        m_chooseTreasure.SetActive(true);
        ChooseTreasuerLayer controller = m_chooseTreasure.GetComponent<ChooseTreasuerLayer>();
        controller.initAllTreasure();
    }
    private void showChooseTreasureContent() {
        m_stateTip.text = StringInfo.getString(StringInfo.STR_TREASURE_BUY_TIME_TIP_1) + GetDate(ActivityData.getInstance().getTreasure().cornucopiaStartTime) + StringInfo.getString(StringInfo.STR_TREASURE_BUY_TIME_TIP_2)+GetDate(ActivityData.getInstance().getTreasure().cornucopiaEndTime);
        m_getTreasure.SetActive(false);
        m_chooseTreasure.SetActive(true);
        ChooseTreasuerLayer controller = m_chooseTreasure.GetComponent<ChooseTreasuerLayer>();
        controller.initAllTreasure();
    }

    /// <summary>
    /// Reads awardExpireTime from the cached data, so the treasure data must already be stored
    /// before this runs.
    /// </summary>
    public void showGetTreasureContent() {
        m_stateTip.text = StringInfo.getString(StringInfo.STR_TREASURE_GET_TIME_TIP_2) + GetDate(ActivityData.getInstance().getTreasure().awardExpireTime);
        m_chooseTreasure.SetActive(false);
        m_getTreasure.SetActive(true);
        GetTreasureLayer controller = m_getTreasure.GetComponent<GetTreasureLayer>();
        controller.showGetTreasureInfo();
    }

    /// <summary>
    /// The waiting overlay shown here is hidden in every branch of the response handler.
    /// </summary>
    private void request_GetCornucopiaInfoBuyReq(){
        Waiting.ShowWaiting();
        GetCornucopiaInfoBuyReq req = new GetCornucopiaInfoBuyReq();
        req.id = UserData.GetInstance().GetPlayerInfo().playerInfoId;
        req.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20, req, response_GetCornucopiaInfoBuyResp);
    }

    private void response_GetCornucopiaInfoBuyResp(TaltaNex.Network.JR_NetContants.MessageError errorType, TaltaNex.Network.JR_Message msg){
        if (errorType == TaltaNex.Network.JR_NetContants.MessageError.NMEC_Ok)
        {
            Waiting.HideWaiting();
            GetCornucopiaInfoBuyResp resp = (GetCornucopiaInfoBuyResp)msg.message;
            // A nonzero errorCode shows the server's message and leaves the cache empty, so the
            // next enable requests again.
            if (resp.errorCode == 0)
            {
                recordLocalTreasureData(resp);
                initTreasuerInfo();
            }
            else
            {
                Toast.showToast(resp.errorMessage, ToastConfig.ToastShowLength.minddleLen);
            }
            return;
        }
        else
        {
            Toast.showToast("连接失败", ToastConfig.ToastShowLength.minddleLen);
            Waiting.HideWaiting();
            return;
        }
    }

    /// <summary>
    /// Treats time as milliseconds since 1970-01-01; multiplying by 10000 turns it into ticks.
    /// ToLocalTime treats the unspecified-kind value as UTC. The result reads year, month, day and
    /// hour:minute with localized separators, each field after the year padded to two digits.
    /// </summary>
    private string GetDate(Int64 time){
        DateTime dt = new DateTime(1970, 1, 1);
        long lTime = dt.Ticks;
        DateTime getDatetime = new DateTime((lTime + (time * 10000)));
        getDatetime = getDatetime.ToLocalTime();
        string daytime = getDatetime.Year + StringInfo.getString(StringInfo.STR_VIP_DATE_YEAR) + GetXXFormat(getDatetime.Month) + StringInfo.getString(StringInfo.STR_VIP_DATE_MONTH)
            + GetXXFormat(getDatetime.Day) + StringInfo.getString(StringInfo.STR_VIP_DATE_DAY) + GetXXFormat(getDatetime.Hour) + ":" + GetXXFormat(getDatetime.Minute);
        return daytime;
    }
    /// <summary>
    /// Pads to two digits, e.g. 7 gives "07" and 12 gives "12".
    /// </summary>
    private string GetXXFormat(Int64 data){
        if (data >= 10) {
            return string.Empty + data;
        }
        else {
            return "0" + data;
        }
    }
}
