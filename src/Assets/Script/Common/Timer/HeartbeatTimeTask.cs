/*
 * Sends a chatroom heartbeat request every time the task fires.
 */
using UnityEngine;

public class HeartbeatTimeTask : BaseTimeTask {
  protected override void processEvent(int eventFireCount) {
    ChatroomData.getInstance().SendHeartbeatReq();
  }
}
