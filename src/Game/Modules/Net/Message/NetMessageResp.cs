/// <summary>
/// Enum naming the login and the email password reset response codes.
/// </summary>
public enum NetMessageResp
{
    LOGIN = MessageCodeConfig.LoginResp_Code,
    RESET_EMAIL_PWD = MessageCodeConfig.ResetEmailPwdResp_Code,
}
