/*
 * Queues an info update with code 1 on each fire while m_times stays positive.
 */
using UnityEngine;

public class GetPlayerInfoTimeTask : BaseTimeTask {
  public static int m_times = -1;
  protected override void processEvent(int eventFireCount) {
    if (m_times > 0) {
      AutoDataUpdateHelper.getInstance().addAutoUpdateEvent((int)AutoDataUpdateType.
      INFO, 1);

      m_times--;
    }
  }
}
