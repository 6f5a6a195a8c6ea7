// value guessed from the name: the 91 platform's money type (JR_NativeHelper.getPlatformMoneyType)
public class loginResp
{
    public const int PAY_TYPE_91 = 91;
}
