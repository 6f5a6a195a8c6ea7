/// <summary>
/// Enum that names the GetZoneServerResp code from MessageCodeConfig.
/// </summary>
public enum ControlServerMessageResp
{
    GetZoneServerResp = MessageCodeConfig.GetZoneServerResp_Code,
}
