/// <summary>
/// Holds the three toast lengths and their lifetimes in seconds: 2, 4 and 6.
/// </summary>
public class ToastConfig {
    
    public enum ToastShowLength {
        shortLen,
        minddleLen,
        longLen
    };
    public const int SHOWTIME_SHORT = 2;
    public const int SHOWTIME_MID = 4;
    public const int SHOWTIME_LONG = 6;
}
