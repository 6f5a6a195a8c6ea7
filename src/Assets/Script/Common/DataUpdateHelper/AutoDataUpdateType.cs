// addAutoUpdateEvent的第一个参数，1表示不更新
public enum AutoDataUpdateType
{
  /// <summary>
  /// The only member declared; its underlying value, 0, is also the enum's default.
  /// </summary>
  INFO = 0,
}
