/*
 * Shows a short popup after a successful advance. It starts at one tenth of its size and destroys
 * itself after showTipTime seconds. initMixResultTip tints its background yellow, entry 4 of
 * bgColor. OnDestroy cancels a pending dismiss.
 */
using UnityEngine;

public class AdvancedTip : MonoBehaviour 
{
    public Transform tip;
    public UISprite icon;
    public UISprite bg;//用来背景染色   


    private Color[] bgColor = new Color[]
    {
        Color.white,
        Color.red,
        Color.blue,
        Color.green,
        Color.yellow
    };

    private float showTipTime = 1.5f;


    void Start()
    {
        tip.localScale = new Vector3(0.1f, 0.1f, 1);
        Invoke("dismissTip", showTipTime);
    }

    public void initMixResultTip()
    {
        bg.color = bgColor[4];
    }

    private void dismissTip()
    {
        Destroy(gameObject);
    }

    void OnDestroy()
    {
        if (IsInvoking("dismissTip"))
        {
            CancelInvoke("dismissTip");
        }
    }
}
