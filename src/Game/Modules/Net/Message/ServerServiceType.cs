// server tags of JR_NetworkManager.addServer: user center (pay) and game modules
public enum ServerServiceType
{
    PlatformPay = 1,
    MProfile = 20,
}
