/*
 * Polls the server for the match list and caches it, next to a lazily created singleton that holds
 * fields about the current enrollment. Each fire sends request 21 with the player's id and token.
 * The response callback replaces the cached list only when the reply reports success, so a failed
 * or rejected reply keeps the previous list.
 */
using System.Collections.Generic;

public class CurrentEnrollMatchInfo {
  public string m_currentMatchId;

  public int m_plantArrayType;

  public int extractPkCostDiamond;

  public static CurrentEnrollMatchInfo instance = null;

  public static CurrentEnrollMatchInfo getInstance() {
    if (instance == null) {
      instance = new CurrentEnrollMatchInfo();
    }

    return instance;
  }
}

public class EnrollMatchListTask : BaseTimeTask {
  private List<MatchInfo> m_matchInfoList;

  protected override void processEvent(int eventFireCount) {
    GetMatchListReq req = new GetMatchListReq();

    req.id = UserData.GetInstance().GetPlayerInfoId();

    req.token = UserData.GetInstance().GetPlayerInfoToken();

    NetWorkManager.getInstance().sendRequest(21,

    req, onNetworkResponse);
  }

  private void onNetworkResponse(TaltaNex.Network.JR_NetContants.MessageError

  errorType, TaltaNex.Network.JR_Message msg) {
    if (errorType == TaltaNex.Network.JR_NetContants.MessageError.RESPONSE) {
      GetMatchListResp getMatchListResp = (GetMatchListResp)msg.message;

      if (getMatchListResp.errorCode == (int)ErrorCode.ERROR_CODE_SUCCESS) {
        m_matchInfoList = getMatchListResp.matchList;
      }
    } else {
    }
  }

  /// <summary>
  /// Null until the first successful response, and again after ClearMatchListResp until the next
  /// one.
  /// </summary>
  public List<MatchInfo> GetMatchListResp() {
    return m_matchInfoList;
  }

  public void ClearMatchListResp() {
    m_matchInfoList = null;
  }
}
