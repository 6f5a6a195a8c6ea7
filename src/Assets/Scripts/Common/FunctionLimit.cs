/*
 * Blocks a feature until the player has reached the guide that unlocks it. On start it reads the
 * limit record for functionId. If that record's guide id is newer than the newest guide reached,
 * it rewires the object's click handling, chosen by clickType, so a press shows the record's
 * unavailable tip as a toast instead of the normal action.
 */
using UnityEngine;

public class FunctionLimit : MonoBehaviour
{
    public enum CLICK_TYPE
    {
        UIButton,
        MainMenu3D,
        MenuGroupItem
    }

    public CLICK_TYPE clickType;
    public int functionId;

    const_function_limit limitInfo;

    /// <summary>
    /// Limited when the required guide is beyond the newest one reached: required 7 with newest 5
    /// gives true, while required 5 with newest 5 gives false.
    /// </summary>
    bool IsGuideBeingLimited(int guideId)
    {
        if (guideId > GuideManager.getInstance().GetGuideNewestId())
        {
            return true;
        }
        return false;
    }

	// Use this for initialization
	void Start () {
        // With no record for the function id the object is never limited.
        limitInfo = PersistenceGameData.GetInstance().getLimitInfoByFunctionId(functionId);
        if (limitInfo != null && IsGuideBeingLimited(limitInfo.limit_guide_id))
        {
            switch (clickType)
            {
                case CLICK_TYPE.UIButton:
                    limitUIButton();
                    break;
                case CLICK_TYPE.MainMenu3D:
                    limitMainMenu3D();
                    break;
                case CLICK_TYPE.MenuGroupItem:
                    limitMenuGroupItem();
                    break;
            }
        }
	}

    private void limitUIButton()
    {
        UIButtonMessage UIbtnMsg = GetComponent<UIButtonMessage>();
        if (UIbtnMsg != null)
        {
            UIbtnMsg.target = gameObject;
            // The button now sends functionLimitTip to this object instead of its former target.
            UIbtnMsg.functionName = "functionLimitTip";
        }
    }

    private void limitMainMenu3D()
    {
        MainMenuItemInfo MMItemInfo = GetComponent<MainMenuItemInfo>();
        if (MMItemInfo != null)
        {
            MMItemInfo.m_itemInfo = "functionLimitTip";
        }
    }

    private void limitMenuGroupItem()
    {
        MenuGroupItem menuItem = GetComponent<MenuGroupItem>();
        if (menuItem != null)
        {
            // The item's own press handling is suppressed and a message component is added, so
            // clicks reach functionLimitTip instead.
            menuItem.mNoPress = true;
        }
        UIButtonMessage UIbtnMsg = gameObject.AddComponent<UIButtonMessage>();
        UIbtnMsg.target = gameObject;
        UIbtnMsg.functionName = "functionLimitTip";
    }

    /// <summary>
    /// Receives the redirected clicks by name and shows the tip only when Start loaded a limit
    /// record.
    /// </summary>
    private void functionLimitTip()
    {
        if (limitInfo != null)
        {
            Toast.showToast(limitInfo.unavailable_tip, ToastConfig.ToastShowLength.minddleLen);
        }
    }
}
