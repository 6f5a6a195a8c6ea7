/*
 * Periodically pulls scroll messages for a logged-in player and shows them in one shared scroll
 * layer object held across fires in ScrllMsgConfig.m_ScrollObj. The callback stores new messages
 * in ScrollMsgData, then hands them to that layer, creating it first if needed, and publishes it
 * in ScrollMsgLayerGlobeConfig.
 */
using UnityEngine;
using TaltaNex.Network;

public class ScrllMsgConfig {
  public static GameObject m_ScrollObj;
}

public class ScrollMsgTimeTask : BaseTimeTask {
  protected override void processEvent(int eventFireCount) {
    PullScrollMsgReq req = new PullScrollMsgReq();

    PlayerInfo player = UserData.GetInstance().GetPlayerInfo();

    // No request is sent until player info exists with a nonzero id.
    if (player != null && player.playerInfoId != 0) {
      req.id = player.playerInfoId;

      req.token = UserData.GetInstance().GetPlayerInfoToken();

      req.slient = true;

      NetWorkManager.getInstance().sendRequest(20, req, onNetworkResponse);
    }
  }

  private void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError

  errorType, TaltaNex.Network.JR_Message msg) {
    if (errorType == TaltaNex.Network.JR_NetContants.MessageError.RESPONSE) {
      PullScrollMsgResp pullScrollMsgResp = (PullScrollMsgResp)msg.message;

      if (pullScrollMsgResp.errorCode == (int)ErrorCode.ERROR_CODE_SUCCESS &&

      pullScrollMsgResp.scrollMsgList.Count > 0) {
        ScrollMsgData.getInstance().Add(pullScrollMsgResp.scrollMsgList);

        // Unity's null check is also true for a destroyed object, so a destroyed layer is
        // recreated in the else branch.
        if (ScrllMsgConfig.m_ScrollObj != null) {
          ScrollMsgLayerGlobeConfig.m_ScrollMsgLayer = ScrllMsgConfig.m_ScrollObj;

          ScrllMsgConfig.m_ScrollObj.GetComponent<ScrollMsgLayer>().showAnnouncement(

          pullScrollMsgResp.scrollMsgList, true);
        } else {
          // A new layer has no parent and sits at y 100000; showAnnouncement gets false for a new
          // layer and true for a reused one.
          ScrllMsgConfig.m_ScrollObj = CommonFunc.CreateGameObjectByPath("Prefab/Common/ScrollMsg/ScrollMsgLayer",

          null, new Vector3(0, 100000, 0));

          ScrollMsgLayerGlobeConfig.m_ScrollMsgLayer = ScrllMsgConfig.m_ScrollObj;

          ScrllMsgConfig.m_ScrollObj.GetComponent<ScrollMsgLayer>().showAnnouncement(

          pullScrollMsgResp.scrollMsgList, false);
        }
      }
    } else {
    }
  }
}
