// 定时任务的间隔（秒）
public enum TIME_TASK {
  /// <summary>
  /// The only member; its numeric value, 10, is itself the interval.
  /// </summary>
  GET_PLAYERINFO_AFTER_FIRST_CHARG = 10,
}
