/*
 * Shows a tip texture at unit scale and destroys its own object after 2 seconds; OnDestroy cancels
 * the pending timer if the object is destroyed earlier.
 */
using UnityEngine;

public class ManageTip : MonoBehaviour
{
    public UITexture tip;
    private float showTipTime = 2.0F;

    void Start()
    {           
        tip.gameObject.transform.localScale = new Vector3(1, 1, 1);
        Invoke("dismissTip", showTipTime);
    }

    void dismissTip()
    {
        Destroy(this.gameObject);
    }

    void OnDestroy()
    {
        if (IsInvoking("dismissTip"))
        {
            CancelInvoke("dismissTip");
        }
    }
}
