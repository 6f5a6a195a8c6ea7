/*
 * Holds references to the login-streak content panel and its days label.
 */
using UnityEngine;

public class ContinueLoginInfo : MonoBehaviour {

    public GameObject m_goContentPanel;
    public UILabel m_loginDays;

}
