/*
 * Manages the input fields and the agreement checkbox inside the registration panel. The quick tab
 * hides the username field and shows a tip; the normal tab shows and clears the username field.
 * Both tabs clear the password and re-tick the agreement. The agreement state is a static flag
 * that UIRegister reads before registering, and the checkbox sprite is switched to match it.
 */
using UnityEngine;

public class UserInputContent : MonoBehaviour {

    public GameObject m_userName;
    public GameObject m_password;
    public GameObject m_quickRegisterTip;
    public GameObject m_protocolCheckBox;

    /// <summary>
    /// Static, so it is shared by every instance and outlives the panel. It starts true, and every
    /// tab switch sets it back to true.
    /// </summary>
    public static bool agreeProtocol = true;

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowQuickRegisterTapPage()
    {
        m_userName.gameObject.SetActive(false);
        m_quickRegisterTip.gameObject.SetActive(true);
        InitPasswordInputLabel();
        AgreeProtocol();
    }

    public void ShowNormalRegisterTapPage()
    {
        m_userName.gameObject.SetActive(true);
        m_quickRegisterTip.gameObject.SetActive(false);
        InitUserNameInputLabel();
        InitPasswordInputLabel();
        AgreeProtocol();
    }

    private void InitUserNameInputLabel()
    {
        m_userName.GetComponentInChildren<UIInput>().text = string.Empty;
    }

    private void InitPasswordInputLabel()
    {
        m_password.GetComponentInChildren<UIInput>().text = string.Empty;
    }
        
    public void Init()
    {
        // 默认进入快速注册页
        ShowQuickRegisterTapPage();
    }

    private void ProtocolCheckBoxClicked()
    {
        // Toggles between the two states. Each setter updates the flag and the checkbox sprite
        // together.
        if (agreeProtocol)
        {
            NotAgreeProtocol();
        }
        else
        {
            AgreeProtocol();
        }
        
    }

    public void AgreeProtocol()
    {
        agreeProtocol = true;
        m_protocolCheckBox.GetComponentInChildren<UISprite>().spriteName = "Login_Checkbox_2";
    }

    public void NotAgreeProtocol()
    {
        agreeProtocol = false;
        m_protocolCheckBox.GetComponentInChildren<UISprite>().spriteName = "Login_Checkbox_1";
    }

}
