/*
 * Front end of the battle screen: a round counter, a skip button and a one-line battle log, plus
 * factories for HUD elements that follow 3D units. Each add method instantiates a prefab under a
 * root object and attaches a UIFollowTarget. That component is given the model camera for the
 * world position and the UI camera for screen placement, and the method returns the prefab's own
 * component for the caller to drive.
 */
using UnityEngine;

public class BattleUI : MonoBehaviour {

    public AtlasNum UI_Round_Number;
    public UIButtonMessage UI_Skip_Btn;
    public UISprite UI_BattleLog_Bg;
    public UILabel UI_BattleLog_Label;

    //HUD
    public GameObject UI_HUDRoot;
    public GameObject UI_HUDTextPrefab;
    public GameObject UI_HUDAltasNumtPrefab;
    public GameObject UI_HPBarRoot;
    public GameObject UI_HPBarPrefab;

    //camera
    public Camera UI_Camera;
    public Camera Model_Camera;

    void Start()
    {
        // The counter starts at "01", and the log backing stays hidden until the first entry
        // arrives.
        UI_Round_Number.SetValue("01");
        UI_BattleLog_Bg.gameObject.SetActive(false);
    }

    #region 界面接口函数
    public void setRoundNumber(int number)
    {
        // "{0:00}" pads to at least two digits: 3 becomes "03" and 123 stays "123". AtlasNum draws
        // one glyph per character.
        string num = string.Format("{0:00}", number);
        UI_Round_Number.SetValue(num);
    }

    public void addBattleLog(string log)
    {
        // Only the latest message is shown, since each call replaces the label text.
        if (!UI_BattleLog_Bg.gameObject.activeSelf)
            UI_BattleLog_Bg.gameObject.SetActive(true);
        UI_BattleLog_Label.text = log;

    }

    public void setSkipBtnVisible(bool show)
    {
        if (show)
        {
            UI_Skip_Btn.gameObject.SetActive(true);
        }
        else
            UI_Skip_Btn.gameObject.SetActive(false);
    }
    #endregion

    #region HUD
    public HUDText addHUDText(GameObject targetObj)
    {
        // The text prefab must carry a HUDText component. The (0, 20) offset places it apart from
        // the target's screen point.
        GameObject go = NGUITools.AddChild(UI_HUDRoot, UI_HUDTextPrefab);
        UIFollowTarget follow = go.AddComponent<UIFollowTarget>();
        follow.setUIOffset(new Vector2(0, 20));
        follow.target = targetObj.transform;
        follow.uiCamera = UI_Camera;
        follow.gameCamera = Model_Camera;
        HUDText ht = go.GetComponent<HUDText>() as HUDText;
        return ht;
    }

    public HUDAltasNum addHUDAltasNum(GameObject targetObj)
    {
        GameObject go = NGUITools.AddChild(UI_HUDRoot, UI_HUDAltasNumtPrefab);
        UIFollowTarget follow = go.AddComponent<UIFollowTarget>();
        follow.setUIOffset(new Vector2(0, 20));
        follow.target = targetObj.transform;
        follow.uiCamera = UI_Camera;
        follow.gameCamera = Model_Camera;
        HUDAltasNum tb = go.GetComponent<HUDAltasNum>() as HUDAltasNum;
        return tb;
    }

    public PlantBar addHUDBar(GameObject targetObj)
    {
        // HP bars go under their own root with a horizontal offset of -27.
        GameObject go = NGUITools.AddChild(UI_HPBarRoot, UI_HPBarPrefab);
        UIFollowTarget follow = go.AddComponent<UIFollowTarget>();
        follow.setUIOffset(new Vector2(-27.0f,0.0f));
        follow.target = targetObj.transform;
        follow.uiCamera = UI_Camera;
        follow.gameCamera = Model_Camera;
        PlantBar ht = go.GetComponent<PlantBar>() as PlantBar;
        return ht;
    }

    #endregion
}
