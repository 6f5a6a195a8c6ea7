/*
 * Connects game code to the Android native layer. JNIHelper forwards most calls to
 * JR_NativeHelper, and analytics and some SDK calls to a Java object fetched by class name. It
 * copies native results into GlobalConfig, PlatformData and UserAccountData. Resource copy,
 * upgrade check, login and recharge are started by one call and then polled through a status
 * method that returns JNIConfig codes. Those status getters log only when the code differs from
 * the waiting code, so a polling loop stays quiet until a result arrives.
 */
using UnityEngine;
using System.Collections.Generic;

using TaltaNex.Resource;
using TaltaNex.Beans;
using TaltaNex.NativeCode;

    /// <summary>
    /// Status codes come in groups of 16. Waiting is the group base, fail is base+1 and success is
    /// base+2, so login uses 32, 33 and 34. Upgrade puts no-upgrade at base+2 and install at
    /// base+3. The 1/2/3 numbering in the comments below matches these offsets counted from 1.
    /// </summary>
    class JNIConfig
    {
        // TaltaNexLib.java类路径
        public const string JRGAMELIB_INTERFACE_NAME = "com.android.gamelib.JniGameLib";

        /* 
         * 升级状态 :1:升级中,2:失败,3:检查更新完成，没有升级包 4:检查更新完成，并安装升级包 
         */
        public const int UPGRADE_WAITING = 16;
        public const int UPGRADE_FAIL = 17;
        public const int UPGRADE_NOUPGRADE = 18;
        public const int UPGRADE_INSTALL = 19;

        // 登录状态 :1:登录中,2:失败,3：登录成功 
        public const int LOGIN_WAITING = 32;
        public const int LOGIN_SUCCESS = 34;
        public const int LOGIN_FAIL = 33;

        // 小额支付状态 :1:支付中,2:失败,3:支付成功 
        public const int MIRCOPAY_WAITING = 48;
        public const int MIRCOPAY_SUCCESS = 50;
        public const int MIRCOPAY_FAIL = 49;

        // 支付状态 :1:充值中,2:失败,3:充值成功 
        public const int RECHANGE_WAITING = 64;
        public const int RECHANGE_SUCCESS = 66;
        public const int RECHANGE_FAIL = 65;

        // 复制资源状态 : 1:复制中,2 : 失败，3:成功
        public const int ASSETS_COPY_WAITING = 80;
        public const int ASSETS_COPY_FAIL = 81;
        public const int ASSETS_COPY_SUCCESS = 82;


    }

public class JNIHelper
{
    private static JNIHelper m_instance;
    //Jni友盟统计的Lib库
    public static AndroidJavaObject m_JniUMengLib = null;

    private JNIHelper() { }
    ~JNIHelper() { }

    /// <summary>
    /// Creates the single instance on first use. On Android, every call also re-fetches
    /// m_JniUMengLib from the Java class's static getInstance. Because the constructor is private,
    /// callers reach the Android-only methods below through here, so the field is assigned before
    /// those methods use it.
    /// </summary>
    public static JNIHelper getInstance()
    {

        if (m_instance == null)
        {
            m_instance = new JNIHelper();
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.obdevia.pocketfairy.JniUmengLib");
            m_JniUMengLib = jc.CallStatic<AndroidJavaObject>("getInstance");
        }

        return m_instance;
    }

    /// <summary>
    /// 获取android本地数据
    /// </summary>
    public void Init()
    {
        // Each native value is read, logged and stored. The resource path goes into GlobalConfig;
        // pay and money types, version and package data, the dev flag and terminal info go into
        // PlatformData.
        Debug.Log("jni Call JniGameLib.getResourcePath = " + JR_NativeHelper.getInstance().getResourcePath());
        GlobalConfig.GetInstance().SetTCardResPath(JR_NativeHelper.getInstance().getResourcePath());
        int payType = JR_NativeHelper.getInstance().getPlatformPayType();
        Debug.Log("jni Call JniGameLib.getRechargePayType = " + payType);
        int moneyType = JR_NativeHelper.getInstance().getPlatformMoneyType();
        Debug.Log("jni Call JniGameLib.getRechargeMoneyType = " + moneyType);
        PlatformData.getInstance().setPayParm(payType, moneyType);
        int versionCode = JR_NativeHelper.getInstance().getVersionCode();
        Debug.Log("jni Call JniGameLib.getVersionCode = " + versionCode);
        string versionName = JR_NativeHelper.getInstance().getVersionName();
        Debug.Log("jni Call JniGameLib.getVersionName = " + versionName);
        string packageName = JR_NativeHelper.getInstance().getPackageName();
        Debug.Log("jni Call JniGameLib.getPackageName = " + packageName);
        PlatformData.getInstance().setPackageParm(versionCode,versionName,packageName);
        bool isDev = JR_NativeHelper.getInstance().isDevBuild();
        Debug.Log("jni Call JniGameLib.isDevBuild = " + isDev);
        PlatformData.getInstance().setDevBuild(isDev);

        JR_TerminalInfo info = JR_NativeHelper.getInstance().getTerminalInfo();
        PlatformData.getInstance().setTerminalInfo(info);
    }

    /// <summary>
    ///  复制资源
    /// </summary>
    public void copyResource()
    {
        // Only starts the copy. Progress is read through getResCopyPercent, and getResStatus logs
        // once the status is no longer ASSETS_COPY_WAITING.
        JR_NativeHelper.getInstance().copyResource();

        Debug.Log("jni Call JR_NativeHelper.copyResource");
    }

    /// <summary>
    /// 获取资源复制状态
    /// </summary>
    /// <returns></returns>
    public int getResStatus()
    {
        int status = JR_NativeHelper.getInstance().getResCopyStatus();
        if (status != JNIConfig.ASSETS_COPY_WAITING)
        {
            Debug.Log("jni Call JR_NativeHelper.getResCopyStatus = " + status);
        }
        return status;
    }

    public int getResCopyPercent()
    {
        int cur = JR_NativeHelper.getInstance().getResCopyPercent();

        return cur;
    }

    /// <summary>
    /// 检查客户端是否有升级版本
    /// </summary>
    public void CheckPackageUpgrade()
    {
        // Only starts the check; its result is polled through getPackageUpgradeStatus.
        JR_NativeHelper.getInstance().checkUpdate();
        Debug.Log("jni Call JniGameLib.checkUpdate");
    }
   
    /// <summary>
    /// 获取升级状态
    /// </summary>
    /// <returns></returns>
    public int getPackageUpgradeStatus()
    {
        int status = (int)JNIConfig.UPGRADE_NOUPGRADE;
        status = JR_NativeHelper.getInstance().getCheckUpdateStatus();
        if (status != JNIConfig.UPGRADE_WAITING)
        {
            Debug.Log("jni Call JniGameLib.getCheckUpdateStatus = " + status);
        }

        return status;
    }

    /// <summary>
    /// 是否有SD卡
    /// </summary>
    public bool isExistSDCard()
    {
        return JR_NativeHelper.getInstance().isExistSDCard();
    }

    /// <summary>
    /// 是否存在第三方登陆标志
    /// </summary>
    public bool isThirdPartLogin()
    {
        bool isLogin = JR_NativeHelper.getInstance().hasThirdLogin(); 
        Debug.Log("jni Call JniGameLib.hasThirdLogin = " + isLogin);
            
        return isLogin;
    }

    /// <summary>
    /// 进行游戏平台指定方式的登陆
    /// </summary>
    public void platformLogin()
    {
      JR_NativeHelper.getInstance().login();
      Debug.Log("jni Call JniGameLib.login");
    }

    /// <summary>
    /// 获取游戏平台登陆状态
    /// </summary>
    /// <returns>登陆状态</returns>
    public int getLoginStatus()
    {
        int status = JR_NativeHelper.getInstance().getLoginStatus();
        if (status != JNIConfig.LOGIN_WAITING)
        {
            Debug.Log("jni Call JniGameLib.getLoginStatus = " + status);
        }
        // A success poll also copies the third-party id, token, security key and login platform
        // type into UserAccountData, and every poll that returns success repeats this.
        if (status == JNIConfig.LOGIN_SUCCESS)
        {
            SetLoginInfo();
        }
        return status;
    }

    private void SetLoginInfo()
    {
        // Reached only after a success status, when native login info is expected; its fields are
        // read directly.
        JR_NativeLoginResult Result = JR_NativeHelper.getInstance().getLoginInfo();

        int loginPlatformType = JR_NativeHelper.getInstance().getLoginPlatformType();
        Debug.Log("jni Call JniGameLib.getLoginPlatformType = " + loginPlatformType);

        UserAccountData.GetInstance().SetThirdPartUserAccountData(Result.thirdUserId, Result.thirdUserToken, Result.thirdUserSecurityKey, loginPlatformType); 
    }

    /// <summary>
    /// 获取本次登录第三方平台类型
    /// </summary>
    /// <returns></returns>
    public int GetThirdPartType()
    {
        // Returns the native login platform type, which BackQuitApp and SDKExit compare with
        // JR_ThirdPartType values.
        int loginPlatformType = JR_NativeHelper.getInstance().getLoginPlatformType();
        return loginPlatformType;
    }

    /// <summary>
    /// 退出游戏平台
    /// </summary>
    public void platformLogout()
    {
        JR_NativeHelper.getInstance().logout();
        Debug.Log("jni Call JniGameLib.logout");
    }

    /// <summary>
    /// 在游戏大厅页面点击 "游戏设置" 按钮时打开该接口。一般第三方平台都会提供该功能，包括：修改密码、管理充值记录等等
    /// 如果第三方平台未提供，则不需要提供。
    /// 游戏内页面不允许弹出第三方管理页面。
    /// </summary>
    public void platformAccountManager()
    {
        JR_NativeHelper.getInstance().userCenter();
    }

    /// <summary>
    /// 发起充值操作
    /// </summary>
    /// <param name="parm">
    /// 充值参数
    ///     zoneId 扩展参数,暂不使用
    ///     appUserId 扩展参数,暂不使用
    ///     appOrderId 扩展参数,暂不使用
    ///     thirdUserId 扩展参数,暂不使用
    ///     thirdUserToken 扩展参数,暂不使用
    ///     productId 充值Id
    ///     productName 充值名称
    ///     rechargeAmount 充值金额,单位为元
    ///     Sign 扩展参数,暂不使用
    ///     payDesc 扩展参数,暂不使用
    /// </param>
    /// 
    public void platformRecharge(JR_NativeRechargeParm parm)
    {
        // Hands the request to the native layer; the outcome is read later by polling
        // getRechargeStatus.
        JR_NativeHelper.getInstance().recharge(parm);
    }

    /// <summary>
    /// 获取充值状态
    /// </summary>
    /// <returns></returns>
    public int getRechargeStatus()
    {
        int status = JR_NativeHelper.getInstance().getRechargeStatus();
        if (status != JNIConfig.RECHANGE_WAITING)
            Debug.Log("jni Call JniGameLib.getRechargeStatus = " + status);
        return status;
    }

    public void LogEvent(string eventId, string eventLabel)
    {
        // Android only; elsewhere the event is dropped. The Java method is looked up by its string
        // name, so it must match the Java side exactly.
        if (Application.platform == RuntimePlatform.Android)
        {
            m_JniUMengLib.Call("event", new System.Object[] { eventId, eventLabel });
        }
    }

    public void DoAntiAddictionQuery(string qihooUserId, string accessToken)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Android only, passing the user id and token to the Java doAntiAddictionQuery method;
            // elsewhere it does nothing.
            m_JniUMengLib.Call("doAntiAddictionQuery", new System.Object[] { qihooUserId, accessToken });
        }
    }

    public void RealNameRegister(string qihooUserId)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            m_JniUMengLib.Call("realNameRegister", new System.Object[] { qihooUserId });
        }
    }

    /// <summary>
    /// 退出游戏是否有联运SDK接口
    /// </summary>
    public void SDKExit()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Only the UC and Qihoo login types trigger the Java sdkExit. Any other type, or a
            // non-Android platform, makes this a no-op. The platform type is queried natively up
            // to twice.
            if (GetThirdPartType() == (int)TaltaNex.JRConfig.JR_ThirdPartType.THIRD_UCGAME || GetThirdPartType() == (int)TaltaNex.JRConfig.JR_ThirdPartType.THIRD_QIHOO)
            {
                m_JniUMengLib.Call("sdkExit");
            }
        }
    }


    /// <summary>
    ///  游戏内隐藏悬浮按钮                                                          
    /// </summary>
    public void hideFloatIcon(Dictionary<string, string> customParm)
    {
        JR_NativeHelper.getInstance().hideFloatIcon( customParm );
    }

    /// <summary>
    /// 游戏内显示悬浮按钮
    /// </summary>
    public void showFloatIcon(Dictionary<string, string> customParm)
    {
        JR_NativeHelper.getInstance().showFloatIcon(customParm);
    }

    /// <summary>
    /// 退出游戏时调用平台的退出接口
    /// </summary>
    public void ShowExit()
    {
        // Forwards to the native hasQuitDeposit; BackQuitApp uses this as its exit path for the
        // Lenovo platform type.
        JR_NativeHelper.getInstance().hasQuitDeposit();
    }

    public void GetValidatedUser(int idx)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Android only; the index is boxed into the argument array and passed unchanged to the
            // Java GetValidatedUser.
            m_JniUMengLib.Call("GetValidatedUser", new System.Object[] { idx });
        }
    }

    public int IsImportApk()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // The Java method's int result is logged and returned; off Android this method returns
            // 0 without calling out.
            int ret = m_JniUMengLib.Call<int>("IsImportApk" );
            Debug.Log("IsImportApk,result=" + ret);
            return ret;
        }
        return 0;
    }

    
}
