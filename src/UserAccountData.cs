/*
 * Holds the current account's login data as one shared object: the third-party user id, token,
 * security key and type, an app token, a Joy id and token, the chosen zone id and name, and a
 * username. Each setter only stores its values and each getter returns them, with nothing checked
 * or derived. Strings stay null and ints stay 0 until set. GetInstance creates the object on first
 * use, and Destroy drops it so the next GetInstance starts empty.
 */
using UnityEngine;

public class UserAccountData
{
    private static UserAccountData m_instance = null;
    private string m_ThirdPartUserId;
    private string m_ThirdPartUserToken;
    private string m_AppToken;
    private string m_ThirdPartUserSecurityKey;
    private int m_ThirdPartType;
    private int m_JoyId;
    private string m_JoyToken;
    private int m_ZoneId;
    private string m_ZoneName;
    private string m_Username;
    
    /// <summary>
    /// The constructor is public, so an object built with new is separate from the one GetInstance
    /// returns.
    /// </summary>
    public UserAccountData()
    {
    }

    public static UserAccountData GetInstance()
    {
        if (m_instance == null)
        {
            m_instance = new UserAccountData();
        }

        return m_instance;
    }

    public static void Destroy()
    {
        if (m_instance == null)
        {
            return;
        }

        Debug.Log("UserAccountData destroy");
        m_instance = null;
    }

    /// <summary>
    /// All four third-party fields are set together; none has a setter of its own.
    /// </summary>
    public void SetThirdPartUserAccountData(string userId, string userToken, string userSecurityKey, int thirdPartType)
    {
        m_ThirdPartUserId = userId;
        m_ThirdPartUserToken = userToken;
        m_ThirdPartType = thirdPartType;
        m_ThirdPartUserSecurityKey = userSecurityKey;
    }

    public void SetAppToken(string appToken)
    {
        m_AppToken = appToken;
    }

    public string GetThirdPartUserId()
    {
        return m_ThirdPartUserId;
    }

    public string GetThirdPartUserToken()
    {
        return m_ThirdPartUserToken;
    }

    public string GetAppToken()
    {
        return m_AppToken;
    }

    public string GetThirdPartUserSecurityKey()
    {
        return m_ThirdPartUserSecurityKey;
    }

    public int GetThirdPartType()
    {
        return m_ThirdPartType;
    }

    public void SetJoyUserAccountData(int joyId, string joyToken)
    {
        m_JoyId = joyId;
        m_JoyToken = joyToken;
    }

    public int GetJoyId()
    {
        return m_JoyId;
    }

    public string GetJoyToken()
    {
        return m_JoyToken;
    }

    public void SetCurrectZoneId(int zoneId, string zoneName)
    {
        m_ZoneId = zoneId;
        m_ZoneName = zoneName;
    }

    public string GetCurrentZoneName()
    {
        return m_ZoneName;
    }

    public int GetCurrectZoneId()
    {
        return m_ZoneId;
    }

    public void SetUsername(string username)
    {
        m_Username = username;
    }

    public string GetUsername()
    {
        return m_Username;
    }
 }
