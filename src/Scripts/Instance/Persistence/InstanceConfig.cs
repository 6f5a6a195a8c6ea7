/// <summary>
/// 副本界面的配置。
/// </summary>
public class InstanceConfig
{
    /// <summary>
    /// Normal is 0; Boss and Sprite follow as 1 and 2.
    /// </summary>
    public enum StageType
    {
        /// <summary>
        /// 普通地图地图
        /// </summary>
        Normal = 0,
        /// <summary>
        /// Boss 地图
        /// </summary>
        Boss,
        /// <summary>
        /// 幻灵地图
        /// </summary>
        Sprite
    }
}
