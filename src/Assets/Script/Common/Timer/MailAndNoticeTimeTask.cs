/*
 * Each fire queues two info update events, with codes 105 and 106.
 */
using UnityEngine;
using TaltaNex.Network;

public class MailAndNoticeTimeTask : BaseTimeTask {
  protected override void processEvent(int eventFireCount) {
    AutoDataUpdateHelper.getInstance().addAutoUpdateEvent((int)AutoDataUpdateType.
    INFO, 105);
    AutoDataUpdateHelper.getInstance().addAutoUpdateEvent((int)AutoDataUpdateType.
    INFO, 106);
  }
}
