/*
 * OnClick, received as a message by name, invokes every handler added to m_sendFunc; if none were
 * added, nothing happens.
 */
using UnityEngine;

//按钮点击时调用注册的函数
public class ButtonMessage : MonoBehaviour
{
    public delegate void SendFunc();
    public event SendFunc m_sendFunc;

    void OnClick()
    {
        if (m_sendFunc != null)
        {
            m_sendFunc();
        }
    }
}
