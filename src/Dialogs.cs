/*
 * Modal dialogs for plain text, three buttons, icon lists and text input. Each is a MonoBehaviour
 * that gets filled in through one of its show methods, and most are prefabs that DialogManager
 * loads from Resources and instantiates. A caller describes each button with a DialogBtnDefine.
 * When a button handler runs, it sends the define's ClickFuncName, with obj as the argument, to
 * the define's listener GameObject, then destroys the dialog unless that define's closeDialog is
 * false. The static isCommon flag must be set before a dialog's Start runs, because Start uses it
 * to register the dialog with LayerManager's top layer or its special layer. DialogText,
 * DialogIcon and DialogMoreIcon copy the flag so that OnDestroy removes them from the same layer.
 * DialogText and InputDialogText also register with BackDealManager, which makes the back key act
 * as their close button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Dialog with up to three buttons plus a cancel action; it has no isCommon flag and joins
/// LayerManager's top layer in Start.
/// </summary>
public class Dialog3Text : MonoBehaviour
{
    public UILabel UILabel_title;
    public GameObject UI_ThreeBtn_Group;
   
    public DialogBtnWidget UI_ThirdBtn_Left;
    public DialogBtnWidget UI_ThirdBtn_Mid;
    public DialogBtnWidget UI_ThirdBtn_Right;


    public UILabel UI_Context;
    /// <summary>
    /// Cancel define read by onCloseClicked; when it is null, closing notifies no one.
    /// </summary>
    private DialogBtnDefine m_CancelBtnDefine = null;
    /// <summary>
    /// Defines bound by the show methods and read by onOneClicked, onTwoeClicked and onThreeClicked
    /// in that order.
    /// </summary>
    private DialogBtnDefine m_OneBtnDefine = null;
    private DialogBtnDefine m_TwoBtnDefine = null;

    private DialogBtnDefine m_ThreeBtnDefine = null;

    public List<Camera> m_cameraList;

    /// <summary>
    /// Puts the title and the left and right labels back to the stock strings, so a show method
    /// starts from known text before it overwrites the labels it uses.
    /// </summary>
    private void setDefaultString()
    {
       UILabel_title.text = StringInfo.getString(StringInfo.STR_ALERT_TITLE);

        UI_ThirdBtn_Left.showBtn(StringInfo.getString(StringInfo.STR_OK));
        UI_ThirdBtn_Mid.showBtn(StringInfo.getString(""));
       UI_ThirdBtn_Right.showBtn(StringInfo.getString(StringInfo.STR_CANCEL));

        
    }

    /// <summary>
    /// Start adds the object to the top layer and OnDestroy removes it, so the dialog sits on the
    /// layer only while it exists.
    /// </summary>
    private void Start()
    {
            LayerManager.getInstance().addTopLayer(gameObject);
        
    }

    private void OnDestroy()
    {
        
            LayerManager.removeTopLayer(gameObject);
        
     }

    /// <summary>
    /// Shows two buttons on the three-button group: leftBtn on the left widget, rightBtn on the
    /// middle one, and the right widget hidden. rightBtn is stored as m_TwoBtnDefine, so its click
    /// goes through onTwoeClicked. leftBtn and rightBtn are read for their text and must not be
    /// null; cancelBtn may be null.
    /// </summary>
    public void showTwoBtnDialog(string context, DialogBtnDefine leftBtn, DialogBtnDefine rightBtn, DialogBtnDefine cancelBtn)
    {
        setDefaultString();
        UI_Context.text = context;
        m_CancelBtnDefine = cancelBtn;
        m_OneBtnDefine = leftBtn;
        m_TwoBtnDefine = rightBtn;
        UI_ThirdBtn_Left.showBtn(leftBtn.BtnText);
        UI_ThirdBtn_Mid.showBtn(rightBtn.BtnText);
        UI_ThirdBtn_Right.gameObject.SetActive(false);
        UI_ThreeBtn_Group.gameObject.SetActive(true);
        UI_Context.gameObject.SetActive(true);
    }

    /// <summary>
    /// Fills all three widgets, and this is the only place that sets m_ThreeBtnDefine. Each of the
    /// three button defines is read for its text, so none of them may be null.
    /// </summary>
    public void showThreeBtnDialog(string context, DialogBtnDefine leftBtn, DialogBtnDefine midBtn, DialogBtnDefine rightBtn, DialogBtnDefine cancelBtn)
    {
        setDefaultString();
        UI_Context.text = context;
        UI_Context.gameObject.SetActive(true);
        m_CancelBtnDefine = cancelBtn;
        m_OneBtnDefine = leftBtn;
        m_TwoBtnDefine = midBtn;
        m_ThreeBtnDefine = rightBtn;

        UI_ThirdBtn_Left.showBtn(leftBtn.BtnText);
        UI_ThirdBtn_Mid.showBtn(midBtn.BtnText);
        UI_ThirdBtn_Right.showBtn(rightBtn.BtnText);


        UI_ThreeBtn_Group.gameObject.SetActive(true);
    }

    /// <summary>
    /// Notifies the cancel listener if there is one, then destroys the dialog. Any exception thrown
    /// by the receiver is caught and dropped, so the destroy still runs.
    /// </summary>
    private void onCloseClicked()
    {
        try
        {
            if (m_CancelBtnDefine != null && m_CancelBtnDefine.ClickBtnListener != null)
            {
                // SendMessage calls ClickFuncName with obj on every component of the listener
                // object; DontRequireReceiver turns a missing method into a no-op instead of an
                // error.
                m_CancelBtnDefine.ClickBtnListener.SendMessage(m_CancelBtnDefine.ClickFuncName, m_CancelBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Sends the left define's message, then closes only when its closeDialog is true, which is the
    /// default; a define with closeDialog false keeps the dialog open after the call.
    /// </summary>
    private void onOneClicked()
    {
        try
        {
            if (m_OneBtnDefine != null && m_OneBtnDefine.ClickBtnListener != null)
            {
                m_OneBtnDefine.ClickBtnListener.SendMessage(m_OneBtnDefine.ClickFuncName, m_OneBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        if (m_OneBtnDefine.closeDialog)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Same pattern for the middle widget's define, which the two-button layout fills with its
    /// rightBtn.
    /// </summary>
    private void onTwoeClicked()
    {
        try
        {
            if (m_TwoBtnDefine != null && m_TwoBtnDefine.ClickBtnListener != null)
            {
                m_TwoBtnDefine.ClickBtnListener.SendMessage(m_TwoBtnDefine.ClickFuncName, m_TwoBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        if (m_TwoBtnDefine.closeDialog)
        {
            Destroy(gameObject);
        }
    }


    /// <summary>
    /// Same pattern for the right widget, whose define exists only after showThreeBtnDialog.
    /// </summary>
    private void onThreeClicked()
    {
        try
        {
            if (m_ThreeBtnDefine != null && m_ThreeBtnDefine.ClickBtnListener != null)
            {
                m_ThreeBtnDefine.ClickBtnListener.SendMessage(m_ThreeBtnDefine.ClickFuncName, m_ThreeBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        if (m_ThreeBtnDefine.closeDialog)
        {
            Destroy(gameObject);
        }
    } 
    
    /// <summary>
    /// Closes without notifying any listener, unlike onCloseClicked.
    /// </summary>
    public void hideDialog()
    {
        Destroy(gameObject);
    }
}
/// <summary>
/// Describes one button: its label, the GameObject and method name its click is sent to, the
/// argument passed along, and whether the click closes the dialog.
/// </summary>
public class DialogBtnDefine
{
    public string BtnText;
    public GameObject ClickBtnListener;
    public string ClickFuncName;
    /// <summary>
    /// True by default, so a define has to opt out to keep its dialog open after the click.
    /// </summary>
    public bool closeDialog = true;
    public object obj;
    public int receiveObjId;
}
/// <summary>
/// Label holder for a dialog button; the attribute makes Unity add a UIButtonMessage to the same
/// object when this component is added.
/// </summary>
[RequireComponent(typeof(UIButtonMessage))]
public class DialogBtnWidget : MonoBehaviour
{
    public UILabel btnText;

    public void showBtn(string benText)
    {
        btnText.text = benText;
    }
}
/// <summary>
/// Dialog with one OK button and a row of item icons laid out around x = 0 at the first icon's
/// original height.
/// </summary>
public class DialogIcon : MonoBehaviour
{
    public UILabel UILabel_title;
    public DialogBtnWidget UI_OK_Btn;
    public DialogIconWidget UI_Icon;
    public UILabel UI_Context;
    public Camera m_camera;

    private DialogBtnDefine m_CancelBtnDefine = null;
    private DialogBtnDefine m_BtnDefine    = null;
    /// <summary>
    /// Read once, in Start, to pick the layer. Every factory in DialogManager sets it before
    /// creating a dialog, and Start runs only after the factory has returned.
    /// </summary>
    public static bool      isCommon      = false; 
    private void setDefaultString()
    {
        // The title label may be unassigned; this check skips it in that case.
        if (UILabel_title != null)
        {
            UILabel_title.text = StringInfo.getString(StringInfo.STR_ALERT_TITLE);
        }

        // The stock OK label, kept when showDialog gets no okBtn.
        UI_OK_Btn.showBtn(StringInfo.getString(StringInfo.STR_OK));
    }

    public Camera getCamera()
    {
        return m_camera;
    }
    /// <summary>
    /// Copy of isCommon taken in Start, so OnDestroy removes the dialog from the layer it joined
    /// even if a later dialog has changed the static in the meantime.
    /// </summary>
    private bool m_isCommon = false;

    private void Start()
    {
        m_isCommon = isCommon;
        if (!isCommon)
        {
            LayerManager.getInstance().addTopLayer(gameObject);
        }
        else
        {
            LayerManager.getInstance().addSpecialLayer(gameObject);
        }
    }

    private void OnDestroy()
    {
        if (!m_isCommon)
        {
            LayerManager.removeTopLayer(gameObject);
        }
        else
        {
            LayerManager.removeSpecialLayer(gameObject);
        }
    }

    /// <summary>
    /// okBtn may be null: the button then keeps the stock OK text and its click only closes the
    /// dialog. iconIdList must not be null because its Count is read; an empty list leaves the icon
    /// row as the prefab has it.
    /// </summary>
    public void showDialog(string context, DialogBtnDefine okBtn, DialogBtnDefine cancelBtn, List<DialogIconDefine> iconIdList)
    {
        setDefaultString();
        UI_Context.text = context;

        if (okBtn != null)
        {
            UI_OK_Btn.showBtn(okBtn.BtnText);
        }
        m_BtnDefine = okBtn;
        m_CancelBtnDefine = cancelBtn;

        UI_Context.gameObject.SetActive(true);
        UI_OK_Btn.gameObject.SetActive(true);

        // Centres the row on x = 0. The row spans count*76 plus (count-1)*7, the first centre sits
        // 38 in from the left edge, and each following centre is 83 further on. For three icons
        // the span is 242, startX = -121 + 38 = -83, then 0 and 83. For two icons, -159/2
        // truncates to -79, which gives -41 and 42.
        if (iconIdList.Count > 0)
        {
            int mW = iconIdList.Count*76 + (iconIdList.Count - 1)*7;
            int startX = -mW/2 + 38;
            float startY = UI_Icon.gameObject.transform.localPosition.y;
            UI_Icon.gameObject.SetActive(true);
            UI_Icon.gameObject.transform.localPosition = new Vector3(startX, startY, 0);
            // The prefab's own icon widget shows the first entry; only the entries after it are
            // created.
            UI_Icon.showIcon(iconIdList[0].IconId, iconIdList[0].Number, iconIdList[0].name);

            for (int i = 1; i < iconIdList.Count; i++)
            {
                startX += 83;
                Vector3 tmepPos = new Vector3(startX, startY, 0);
                // Each extra icon is created from a prefab under the context label's parent, at
                // the computed x and the first icon's y.
                GameObject temp = CommonFunc.CreateGameObjectByPath("Prefab/Common/Dialog/ItenIcon", UI_Context.gameObject.transform.parent, tmepPos);
                temp.GetComponent<DialogIconWidget>().showIcon(iconIdList[i].IconId, iconIdList[i].Number, iconIdList[i].name);
            }
        }
    }

    /// <summary>
    /// Notifies the cancel define's listener if there is one, then closes in every case.
    /// </summary>
    private void onCloseClicked()
    {
        try
        {
            if (m_CancelBtnDefine != null && m_CancelBtnDefine.ClickBtnListener != null)
            {
                m_CancelBtnDefine.ClickBtnListener.SendMessage(m_CancelBtnDefine.ClickFuncName, m_CancelBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Closes when there is no OK define or when its closeDialog is true, so a dialog shown without
    /// okBtn still closes on the button.
    /// </summary>
    private void onBtnClicked()
    {
        try
        {
            if (m_BtnDefine != null && m_BtnDefine.ClickBtnListener != null)
            {
                m_BtnDefine.ClickBtnListener.SendMessage(m_BtnDefine.ClickFuncName, m_BtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        if (m_BtnDefine == null || m_BtnDefine.closeDialog)
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Closes without sending any message.
    /// </summary>
    public void hideDialog()
    {
        Destroy(gameObject);
    }
}


/// <summary>
/// One icon entry: IconId is passed to ResourceLoader for the texture, Number is shown as a count,
/// and name becomes the label.
/// </summary>
public class DialogIconDefine
{
    public int IconId;
    public int Number;
    public string name;
}
public class DialogIconWidget : MonoBehaviour
{
    public UITexture UI_Icon_Texture;
    public UILabel   UI_Number;
    public UILabel   UI_Name;

    /// <summary>
    /// Loads the texture for iconId into UI_Icon_Texture through ResourceLoader, then sets the
    /// count and the name. A number of 0 deactivates the count label; any other number is shown as
    /// "x" followed by its value, so 5 gives "x5".
    /// </summary>
    public void showIcon(int iconId, int number, string name)
    {
        ResourceLoader.GetInstance().GetIconById(iconId, UI_Icon_Texture);
        if (number == 0)
        {
            UI_Number.gameObject.SetActive(false);
        }
        else
        {
            UI_Number.text = "x" + number;
        }
        UI_Name.text = name;
        
    }
}


/// <summary>
/// Static factories. Each one sets the target class's isCommon flag, instantiates a dialog prefab
/// from Resources, calls its show method and returns the component, so the caller can hide the
/// dialog later or read from it.
/// </summary>
public class DialogManager
{
    public static DialogText showAlertDialog(string message)
    {
        DialogText.isCommon = false;
        // The error title, a blank line, then the message inside an NGUI colour tag that [-]
        // closes.
        string context = StringInfo.getString(StringInfo.STR_ERROR) + " \n\n[00fa64]" + message + "[-]";

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Dialog_Text"));
        DialogText textDialog = dialogObj.GetComponent<DialogText>();
        // Null centre and cancel defines: the button keeps the stock OK label, and both clicking
        // it and closing only destroy the dialog.
        textDialog.showOneBtnDialog(context, null, null);
        return textDialog;
    }

    public static DialogText showOneBtnTextDialog(string context, DialogBtnDefine centerBtn)
    {
        DialogText.isCommon = false;

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Dialog_Text"));
        DialogText textDialog = dialogObj.GetComponent<DialogText>();
        textDialog.showOneBtnDialog(context, centerBtn, null);
        
        return textDialog;
    }

    public static DialogText showOneBtnTextDialog(string context, DialogBtnDefine centerBtn, DialogBtnDefine cancelBtn)
    {
        DialogText.isCommon = false;

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Dialog_Text"));
        DialogText textDialog = dialogObj.GetComponent<DialogText>();
        textDialog.showOneBtnDialog(context, centerBtn, cancelBtn);
        
        return textDialog;
    }
    //---增加可输入框---
    public static InputDialogText showInputTwoBtnTextDialog(string context, DialogBtnDefine leftBtn, DialogBtnDefine rightBtn, int cnt)
    {
        DialogText.isCommon = false;

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Input_Dialog_Text"));
        InputDialogText textDialog = dialogObj.GetComponent<InputDialogText>();
        // cnt becomes the input's limit on submit; -1 applies none.
        textDialog.showTwoBtnDialog(context, leftBtn, rightBtn, null, cnt);

        return textDialog;
    }


    public static DialogText showTwoBtnTextDialog(string context, DialogBtnDefine leftBtn, DialogBtnDefine rightBtn)
    {
        DialogText.isCommon = false;

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Dialog_Text"));
        DialogText textDialog = dialogObj.GetComponent<DialogText>();
        textDialog.showTwoBtnDialog(context, leftBtn, rightBtn, null);
        
        return textDialog;
    }

    public static DialogText showTwoBtnTextCommonDialog(string context, DialogBtnDefine leftBtn, DialogBtnDefine rightBtn)
    {
        // Setting isCommon to true puts this dialog on LayerManager's special layer instead of the
        // top layer.
        DialogText.isCommon = true;

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Dialog_Text"));
        DialogText textDialog = dialogObj.GetComponent<DialogText>();
        textDialog.showTwoBtnDialog(context, leftBtn, rightBtn, null);
      
        return textDialog;
    }

    public static DialogText showTwoBtnTextCommonDialog(string context, DialogBtnDefine leftBtn, DialogBtnDefine rightBtn, DialogBtnDefine cancelBtn)
    {
        DialogText.isCommon = true;

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Dialog_Text"));
        DialogText textDialog = dialogObj.GetComponent<DialogText>();
        textDialog.showTwoBtnDialog(context, leftBtn, rightBtn, cancelBtn);

        return textDialog;
    }

    public static DialogText showTwoBtnTextDialog(string context, DialogBtnDefine leftBtn, DialogBtnDefine rightBtn, DialogBtnDefine cancelBtn)
    {
        DialogText.isCommon = false;

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Dialog_Text"));
        DialogText textDialog = dialogObj.GetComponent<DialogText>();
        textDialog.showTwoBtnDialog(context, leftBtn, rightBtn, cancelBtn);
        
        return textDialog;
    }

    public static DialogIcon showIconListDialog(string context, DialogBtnDefine okBtn, List<DialogIconDefine> iconIdList)
    {
        // Top layer, and no cancel define, so closing only destroys the dialog.
        DialogIcon.isCommon = false;

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Dialog_Icon"));
        DialogIcon iconDialog = dialogObj.GetComponent<DialogIcon>();
        iconDialog.showDialog(context, okBtn, null, iconIdList);
        return iconDialog;
    }
    public static DialogMoreIcon showMoreIconListDialog(string context, DialogBtnDefine okBtn, List<DialogIconDefine> iconIdList)
    {
        DialogMoreIcon.isCommon = false;

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Dialog_MoreIcon"));
        DialogMoreIcon iconDialog = dialogObj.GetComponent<DialogMoreIcon>();
        iconDialog.showDialog(context, okBtn, null, iconIdList);
        return iconDialog;
    }
    public static DialogMoreIcon showMoreIconListDialog(string context, DialogBtnDefine okBtn, DialogBtnDefine cancelBtn,
        List<DialogIconDefine> iconIdList)
    {
        DialogMoreIcon.isCommon = false;

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Dialog_MoreIcon"));
        DialogMoreIcon iconDialog = dialogObj.GetComponent<DialogMoreIcon>();
        iconDialog.showDialog(context, okBtn, cancelBtn, iconIdList);
        return iconDialog;
    }
    public static DialogMoreIcon showCommonMoreIconListDialog(string context, DialogBtnDefine okBtn, DialogBtnDefine cancelBtn,
        List<DialogIconDefine> iconIdList)
    {
        // The inner call sets isCommon to false and creates the dialog. Setting the flag to true
        // afterwards still takes effect, because Start, which reads it, runs after this method has
        // returned. The next factory call sets the flag again.
        DialogMoreIcon iconDialog = showMoreIconListDialog(context, okBtn, cancelBtn, iconIdList);
        DialogMoreIcon.isCommon = true;
        return iconDialog;
    }
    public static DialogIcon showCommonIconListDialog(string context, DialogBtnDefine okBtn, DialogBtnDefine cancelBtn, List<DialogIconDefine> iconIdList)
    {
        DialogIcon.isCommon = true;
        return I_showCommonIconListDialog(context, okBtn, cancelBtn, iconIdList);
    }
    /// <summary>
    /// Shared body for the four-argument icon-list factories; it leaves isCommon as the caller set
    /// it.
    /// </summary>
    static DialogIcon I_showCommonIconListDialog(string context, DialogBtnDefine okBtn, DialogBtnDefine cancelBtn, List<DialogIconDefine> iconIdList)
    {
        

        GameObject dialogObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/Common/Dialog/Dialog_Icon"));
        DialogIcon iconDialog = dialogObj.GetComponent<DialogIcon>();
        iconDialog.showDialog(context, okBtn, cancelBtn, iconIdList);
        
        return iconDialog;
    }

    public static DialogIcon showIconListDialog(string context, DialogBtnDefine okBtn, DialogBtnDefine cancelBtn, List<DialogIconDefine> iconIdList)
    {
        DialogIcon.isCommon = false;
        return I_showCommonIconListDialog(context, okBtn, cancelBtn, iconIdList);
    }
}





/// <summary>
/// Like DialogIcon, except that the icons go into a UIGrid, which positions them, instead of a
/// computed row.
/// </summary>
public class DialogMoreIcon : MonoBehaviour
{
    public UILabel UILabel_title;
    public DialogBtnWidget UI_OK_Btn;
    public UILabel UI_Context;
    public Camera m_camera;

    private DialogBtnDefine m_CancelBtnDefine = null;
    private DialogBtnDefine m_BtnDefine = null;
    public UIGrid m_parent;
    /// <summary>
    /// Read in Start and copied into m_isCommon, as in DialogIcon.
    /// </summary>
    public static bool isCommon = false; 
    private void setDefaultString()
    {
        if (UILabel_title != null)
        {
            UILabel_title.text = StringInfo.getString(StringInfo.STR_ALERT_TITLE);
        }

        UI_OK_Btn.showBtn(StringInfo.getString(StringInfo.STR_OK));
    }

    public Camera getCamera()
    {
        return m_camera;
    }
    private bool m_isCommon = false;

    private void Start()
    {
        m_isCommon = isCommon;
        if (!isCommon)
        {
            LayerManager.getInstance().addTopLayer(gameObject);
        }
        else
        {
            LayerManager.getInstance().addSpecialLayer(gameObject);
        }
    }

    private void OnDestroy()
    {
        if (!m_isCommon)
        {
            LayerManager.removeTopLayer(gameObject);
        }
        else
        {
            LayerManager.removeSpecialLayer(gameObject);
        }
    }

    public void showDialog(string context, DialogBtnDefine okBtn, DialogBtnDefine cancelBtn, List<DialogIconDefine> iconIdList)
    {
        setDefaultString();
        UI_Context.text = context;

        if (okBtn != null)
        {
            UI_OK_Btn.showBtn(okBtn.BtnText);
        }
        m_BtnDefine = okBtn;
        m_CancelBtnDefine = cancelBtn;

        UI_Context.gameObject.SetActive(true);
        UI_OK_Btn.gameObject.SetActive(true);

        // Every entry, the first one included, gets a new icon object under the grid at z -2; the
        // grid decides the positions.
        for (int i = 0; i < iconIdList.Count; i++)
        {
            GameObject temp = CommonFunc.CreateGameObjectByPath("Prefab/Common/Dialog/ItenIcon",m_parent.transform,new Vector3(0f,0f,-2f));
            temp.GetComponent<DialogIconWidget>().showIcon(iconIdList[i].IconId, iconIdList[i].Number, iconIdList[i].name);
        }

        // Asks the NGUI grid to lay out its children on its next update, after all the icons have
        // been added.
        m_parent.repositionNow = true;
    }

    private void onCloseClicked()
    {
        try
        {
            if ( m_CancelBtnDefine!= null && m_CancelBtnDefine.ClickBtnListener != null)
            {
                m_CancelBtnDefine.ClickBtnListener.SendMessage(m_CancelBtnDefine.ClickFuncName, m_CancelBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        Destroy(gameObject);
    }

    private void onBtnClicked()
    {
        try
        {
            if (m_BtnDefine != null && m_BtnDefine.ClickBtnListener != null)
            {
                m_BtnDefine.ClickBtnListener.SendMessage(m_BtnDefine.ClickFuncName, m_BtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        if (m_BtnDefine == null || m_BtnDefine.closeDialog)
        {
            Destroy(gameObject);
        }
    }
    
    public void hideDialog()
    {
        Destroy(gameObject);
    }
}
/// <summary>
/// One- or two-button text dialog. As a BackDeal it is registered with BackDealManager while it
/// exists, and the back key reaches DealBackKey, which takes the cancel path.
/// </summary>
public class DialogText : BackDeal
{
    public UILabel UILabel_title;
    public GameObject UI_OneBtn_Group;
    public GameObject UI_TwoBtn_Group;
   
    public DialogBtnWidget UI_OneBtn_Center;
    public DialogBtnWidget UI_TwoBtn_Left;
    public DialogBtnWidget UI_TwoBtn_Right;


    public UILabel UI_Context;
    private DialogBtnDefine m_CancelBtnDefine = null;
    private DialogBtnDefine m_OneBtnDefine = null;
    private DialogBtnDefine m_TwoBtnDefine = null;

    public static bool isCommon = false;

    public List<Camera> m_cameraList;

    /// <summary>
    /// Sets the one-button label and both two-button labels; the show methods then make only one of
    /// the two groups visible.
    /// </summary>
    private void setDefaultString()
    {
        if (UILabel_title != null)
        {
            UILabel_title.text = StringInfo.getString(StringInfo.STR_ALERT_TITLE);
        }
        UI_OneBtn_Center.showBtn(StringInfo.getString(StringInfo.STR_OK));

        UI_TwoBtn_Left.showBtn(StringInfo.getString(StringInfo.STR_OK));
        UI_TwoBtn_Right.showBtn(StringInfo.getString(StringInfo.STR_CANCEL));
    }

    /// <summary>
    /// Copy of isCommon taken in Start, so OnDestroy uses the layer this dialog joined.
    /// </summary>
    private bool m_isCommon = false;

    private void Start()
    {
        // Added in Start and removed in OnDestroy, so the manager holds this dialog only while it
        // exists.
        BackDealManager.getInstance().Add(this);
        m_isCommon = isCommon;
        if (!isCommon)
        {
            LayerManager.getInstance().addTopLayer(gameObject);
        }
        else
        {
            LayerManager.getInstance().addSpecialLayer(gameObject);
        }
        
    }

    private void OnDestroy()
    {
        if (!m_isCommon)
        {
            LayerManager.removeTopLayer(gameObject);
        }
        else
        {
            LayerManager.removeSpecialLayer(gameObject);
        }
        BackDealManager.getInstance().Del(this);
    }

    /// <summary>
    /// Back key: notifies the cancel define if there is one, and closes.
    /// </summary>
    public override void DealBackKey()
    {
        onCloseClicked();
    }

    /// <summary>
    /// centerBtn may be null, in which case the button keeps the stock OK text and its click only
    /// closes; the two-button group is hidden.
    /// </summary>
    public void showOneBtnDialog(string context, DialogBtnDefine centerBtn, DialogBtnDefine cancelBtn)
    {
        setDefaultString();
        UI_Context.text = context;
        m_CancelBtnDefine = cancelBtn;
        m_OneBtnDefine = centerBtn;
        if (centerBtn != null)
        {
            UI_OneBtn_Center.showBtn(centerBtn.BtnText);
        }
        UI_OneBtn_Group.gameObject.SetActive(true);
        UI_TwoBtn_Group.gameObject.SetActive(false);
        UI_Context.gameObject.SetActive(true);
    }

    /// <summary>
    /// leftBtn and rightBtn are read for their text and must not be null; cancelBtn may be null.
    /// </summary>
    public void showTwoBtnDialog(string context, DialogBtnDefine leftBtn, DialogBtnDefine rightBtn, DialogBtnDefine cancelBtn)
    {
        setDefaultString();
        UI_Context.text = context;
        m_CancelBtnDefine = cancelBtn;
        m_OneBtnDefine = leftBtn;
        m_TwoBtnDefine = rightBtn;
        UI_TwoBtn_Left.showBtn(leftBtn.BtnText);
        UI_TwoBtn_Right.showBtn(rightBtn.BtnText);
        UI_OneBtn_Group.gameObject.SetActive(false);
        UI_TwoBtn_Group.gameObject.SetActive(true);
        UI_Context.gameObject.SetActive(true);
    }

    private void onCloseClicked()
    {
        try
        {
            if (m_CancelBtnDefine != null && m_CancelBtnDefine.ClickBtnListener != null)
            {
                m_CancelBtnDefine.ClickBtnListener.SendMessage(m_CancelBtnDefine.ClickFuncName, m_CancelBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        Destroy(gameObject);
    }

    private void onOneClicked()
    {
        try
        {
            if (m_OneBtnDefine != null && m_OneBtnDefine.ClickBtnListener != null)
            {
                m_OneBtnDefine.ClickBtnListener.SendMessage(m_OneBtnDefine.ClickFuncName, m_OneBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        // A null define closes the dialog; this is the case showAlertDialog creates.
        if (m_OneBtnDefine == null || m_OneBtnDefine.closeDialog)
        {
            Destroy(gameObject);
        }
    }

    private void onTwoeClicked()
    {
        try
        {
            if (m_TwoBtnDefine != null && m_TwoBtnDefine.ClickBtnListener != null)
            {
                m_TwoBtnDefine.ClickBtnListener.SendMessage(m_TwoBtnDefine.ClickFuncName, m_TwoBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        if (m_TwoBtnDefine.closeDialog)
        {
            Destroy(gameObject);
        }
    }
    
    public void hideDialog()
    {
        Destroy(gameObject);
    }
}
/// <summary>
/// Two-button dialog with a text field; the caller reads the typed text through GetInputContent,
/// for example from a button's message receiver.
/// </summary>
public class InputDialogText : BackDeal
{
    public UILabel UILabel_title;
    public GameObject UI_TwoBtn_Group;

    public DialogBtnWidget UI_TwoBtn_Left;
    public DialogBtnWidget UI_TwoBtn_Right;


    public UILabel UI_Context;
    private DialogBtnDefine m_CancelBtnDefine = null;
    private DialogBtnDefine m_OneBtnDefine = null;
    private DialogBtnDefine m_TwoBtnDefine = null;

    public static bool isCommon = false;

    public List<Camera> m_cameraList;


    public UIInput m_input;

    /// <summary>
    /// Submit limit set by showTwoBtnDialog; -1, the initial value, leaves the text as it was
    /// typed.
    /// </summary>
    int m_inputMaxCnt = -1;
    public string GetInputContent()
    {
        return m_input.text;
    }
    private void setDefaultString()
    {
        if (UILabel_title != null)
        {
            UILabel_title.text = StringInfo.getString(StringInfo.STR_ALERT_TITLE);
        }

        UI_TwoBtn_Left.showBtn(StringInfo.getString(StringInfo.STR_OK));
        UI_TwoBtn_Right.showBtn(StringInfo.getString(StringInfo.STR_CANCEL));
    }

    private void Start()
    {
        BackDealManager.getInstance().Add(this);
        if (!isCommon)
        {
            LayerManager.getInstance().addTopLayer(gameObject);
        }
        else
        {
            LayerManager.getInstance().addSpecialLayer(gameObject);
        }
        // InputEnd runs on each submit of the field; OnDestroy removes the handler again.
        m_input.onSubmit += InputEnd;
    }

    /// <summary>
    /// When a limit is set, replaces the field's text with what CommonFunc.GetUtf8LengthContent
    /// returns for that limit.
    /// </summary>
    void InputEnd(string content)
    {
        if (m_inputMaxCnt != -1)
        {
            m_input.text = CommonFunc.GetUtf8LengthContent(m_input.text, m_inputMaxCnt, 0);
        }
    }

    private void OnDestroy()
    {
        if (!isCommon)
        {
            LayerManager.removeTopLayer(gameObject);
        }
        else
        {
            LayerManager.removeSpecialLayer(gameObject);
        }
        BackDealManager.getInstance().Del(this);
        m_input.onSubmit -= InputEnd;
    }

    /// <summary>
    /// Back key: the same path as the cancel action.
    /// </summary>
    public override void DealBackKey()
    {
        onCloseClicked();
    }
    /// <summary>
    /// cnt is the submit limit; pass -1 for none.
    /// </summary>
    public void showTwoBtnDialog(string context, DialogBtnDefine leftBtn, DialogBtnDefine rightBtn, DialogBtnDefine cancelBtn,int cnt)
    {
        setDefaultString();
        UI_Context.text = context;
        m_CancelBtnDefine = cancelBtn;
        m_OneBtnDefine = leftBtn;
        m_TwoBtnDefine = rightBtn;
        UI_TwoBtn_Left.showBtn(leftBtn.BtnText);
        UI_TwoBtn_Right.showBtn(rightBtn.BtnText);
        UI_TwoBtn_Group.gameObject.SetActive(true);
        UI_Context.gameObject.SetActive(true);
        m_inputMaxCnt = cnt;
    }

    private void onCloseClicked()
    {
        try
        {
            if (m_CancelBtnDefine != null && m_CancelBtnDefine.ClickBtnListener != null)
            {
                m_CancelBtnDefine.ClickBtnListener.SendMessage(m_CancelBtnDefine.ClickFuncName, m_CancelBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        Destroy(gameObject);
    }

    private void onOneClicked()
    {
        try
        {
            if (m_OneBtnDefine != null && m_OneBtnDefine.ClickBtnListener != null)
            {
                m_OneBtnDefine.ClickBtnListener.SendMessage(m_OneBtnDefine.ClickFuncName, m_OneBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        if (m_OneBtnDefine.closeDialog)
        {
            Destroy(gameObject);
        }
    }

    private void onTwoeClicked()
    {
        try
        {
            if (m_TwoBtnDefine != null && m_TwoBtnDefine.ClickBtnListener != null)
            {
                m_TwoBtnDefine.ClickBtnListener.SendMessage(m_TwoBtnDefine.ClickFuncName, m_TwoBtnDefine.obj, SendMessageOptions.DontRequireReceiver);
            }
        }
        catch (Exception ex)
        {
        }

        if (m_TwoBtnDefine.closeDialog)
        {
            Destroy(gameObject);
        }
    }

    public void hideDialog()
    {
        Destroy(gameObject);
    }
}
