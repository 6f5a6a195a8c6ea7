/*
 * Holds the speed-up button and lets callers disable it through DisableSpeed; Start does nothing.
 */
using UnityEngine;

public class GoldUpgradOrSpeedCD : MonoBehaviour {

    public UIButton m_speedBtn;
    void Start()
    {
    }
    public void DisableSpeed()
    {
        m_speedBtn.isEnabled = false;

    }
}
