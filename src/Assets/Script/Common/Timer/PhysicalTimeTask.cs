/*
 * Periodically sends a silent timing request 20 with the player's id and token. On a successful
 * response it copies each entry with OperType 1 into the player's physical field and passes the
 * double diamond info to DoubleDiamondData.
 */
using UnityEngine;
using TaltaNex.Network;

public class PhysicalTimeTask : BaseTimeTask {
  protected override void processEvent(int eventFireCount) {
    TimingOperateReq req = new TimingOperateReq();

    req.id = UserData.GetInstance().GetPlayerInfoId();

    req.token = UserData.GetInstance().GetPlayerInfoToken();

    req.slient = true;

    NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
  }

  private void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError

  errorType, TaltaNex.Network.JR_Message msg) {
    if (errorType == TaltaNex.Network.JR_NetContants.MessageError.RESPONSE) {
      TimingOperateResp timingOperateResp = (TimingOperateResp)msg.message;

      if (timingOperateResp.errorCode == (int)ErrorCode.ERROR_CODE_SUCCESS) {
        foreach (TimingOperInfo timingOperInfo in timingOperateResp.timingOperInfoList)

        {
          // If several entries have OperType 1, the last one wins; num is narrowed to short.
          if (timingOperInfo.OperType == 1) {
            UserData.GetInstance().GetPlayerInfo().physical = (short)timingOperInfo.
            num;
          }
        }

        DoubleDiamondData.getInstance().setDoubleDiamondDesc(timingOperateResp.doubleDiamondInfo);
      }
    } else {
    }
  }

  private void onNetworkFail(TaltaNex.Network.JR_Message sendData) {
  }
}
