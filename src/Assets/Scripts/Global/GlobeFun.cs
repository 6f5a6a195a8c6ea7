/*
 * Static helpers for a Unity/NGUI game: they build and destroy UI objects, turn ids into icon,
 * colour and text names, format countdowns and money, check login and email input, switch scenes,
 * and run the startup handshake that fetches the player's data. The startup handshake sends two
 * requests and stores each reply in a static field. Whichever reply handler runs second loads the
 * main menu, so the two setters depend on each other through those fields. Lazily filled string
 * lists and a flag that stops a second relogin dialog are also shared across calls. An instance of
 * the component, while alive, posts a world-chat line whenever a friend comes online.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections.Generic;
using TaltaNex.Network;
using System.Text.RegularExpressions;

public class CommonFunc : MonoBehaviour {

	public static CommonFunc  m_instance = null;

    /// <summary>
    /// Cached startup replies; SendGameInitReq clears both, and each setter checks the other's
    /// field to decide whether both have arrived.
    /// </summary>
    private static GetPlayerGameInitialInfoResp m_GetPlayerGameInitialInfoResp = null;
    private static GetPlayerGameInitialAddInfoResp m_GetPlayerGameInitialAddInfoResp = null;

	
	/// <summary>
	/// Filled once by InitAttackType; index 0 holds the near text and index 1 the far text.
	/// </summary>
	private static List<string> attackTypeStrings = new List<string>();
	private static bool isAttackTypeInit = false;
	
	/// <summary>
	/// Filled once by InitFamily with six texts, indexed directly by family id 0 to 5.
	/// </summary>
	private static bool isInitFamily = false;
	private static List<string> familyStrings = new List<string>();

    void Start()
    {
        // Registers while this component exists; OnDestroy removes a new delegate over the same
        // target and method, which compares equal, so the same registration is taken off.
        FriendData.getInstance().addNotify(new FriendData.FriendIsOnlineNotify(FriendOnLine));
    }

    void OnDestroy()
    {
        FriendData.getInstance().removeNotify(new FriendData.FriendIsOnlineNotify(FriendOnLine));
    }

    private void FriendOnLine(string friendName)
    {
        Debug.Log("FriendOnLine" + friendName);
        // Announces the friend by name on the world channel through the chat-room singleton.
        ChatroomData.getInstance().Talk(friendName + "上线了。", -1, (byte)ChatroomData.CHANNEL_TYPE_WORLD, "", "");
    }

	//---------------------------------------------------------------------------------
	public static ProductInfo ProductActivityToProductInfo (ProductActivity productActivity)
	{
		// Builds a shop entry from an activity: the discount is fixed at 1 and the discounted
		// price equals the full price, so the item shows no reduction. The product id comes from
		// the activity id.
		ProductInfo info = new ProductInfo ();
		info.discountProductPrice = productActivity.productPrice;
		info.playerMinLevel = productActivity.playerMinLevel;
		info.playerMinVip = productActivity.playerMinVip;
		info.productDetailDescrption = productActivity.descrption;
		info.productDiscount = 1;
		info.productIconId = productActivity.productIconId;
		info.productId = productActivity.activityId;
		info.productName = productActivity.productName;
		info.productPayType = productActivity.payType;
		info.productPrice = productActivity.productPrice;
		info.productSimpleDesc = productActivity.simpleDesc;
		info.productType = productActivity.productType;
		return info;

	}
    //--------------------------------------------------------------------------------
    public static Texture GetTexureByName(string name)
    {
        // Loads from a Resources path; a non-null asset that is not a Texture makes the cast throw
        // InvalidCastException, and a missing asset returns null.
        UnityEngine.Object loadObject = Resources.Load(name);
        if (loadObject != null)
        {
            return (Texture)loadObject;
        }
        return null;
    }
    public static void DestroyAllChild(Transform parent)
    {
        int count = parent.childCount;
        // Walks from the last child back to the first because DestroyImmediate detaches the child
        // at once; counting upward would shift later children onto indices already passed.
        for (int i = count - 1; i >= 0; --i)
        {
            if (parent.GetChild(i).gameObject)
            {
                GameObject.DestroyImmediate(parent.GetChild(i).gameObject);
            }
        }
    }

    public static void DestroyByIdx(Transform parent, int idx)
    {
        int count = parent.childCount;
        // Only the child at idx is destroyed, and Destroy is deferred, so it still counts as a
        // child until the end of the frame. An idx outside 0..childCount-1 destroys nothing.
        for (int i = 0; i < count; i++)
        {
            if (i == idx)
            {
                GameObject.Destroy(parent.GetChild(i).gameObject);
            }
        }
    }

    public static string GetShowValue(int value)
    {
        // Caps badge counts: 1000 and above show "999+", smaller values show as plain digits.
        if (value > 999)
        {
            return "999+";
        }
        return string.Empty + value;
    }

    public static GameObject CopyGameObject(GameObject parent, GameObject copy)
    {
        // Makes an empty object with no components copied. When parent is given, it takes copy's
        // world position, rotation and local scale plus the parent's layer; with no parent it
        // stays at the scene root untouched and copy is not read.
        GameObject curObject = new GameObject();
        if (parent != null)
        {
            Transform curTransform = curObject.transform;
            Transform copyTransform = copy.transform;
            curTransform.parent = parent.transform;
            curTransform.position = copyTransform.position;
			curTransform.rotation = copyTransform.rotation;
			curTransform.localScale = copyTransform.localScale;
            curObject.layer = parent.layer;
        }
        return curObject;
    }
    //创建游戏对象
    public static GameObject CreateGameObject(GameObject parent, GameObject prefab)
    {

        // Clones the prefab; with a parent it resets the local transform to the parent's origin at
        // unit scale and takes the parent's layer so the parent's camera renders it.
        GameObject go = Instantiate(prefab) as GameObject;
        if (go != null && parent != null)
        {
            Transform tran = go.transform;
            tran.parent = parent.transform;
            tran.localPosition = Vector3.zero;
            tran.localRotation = Quaternion.identity;
            tran.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    // 创建游戏对象
    public static GameObject CreateGameObjectByPath(string path, Transform parent, Vector3 localPosition)
    {
        // Loads and clones the prefab at path. Scale is reset to 1 only when it is re-parented,
        // but localPosition is always set, so with no parent it becomes a world position.
        GameObject go = (GameObject)Instantiate(Resources.Load(path));
        if (parent != null)
        {
            go.transform.parent = parent;
            go.transform.localScale = new Vector3(1, 1, 1);
        }

        go.transform.localPosition = localPosition;
        return go;
    }

    public static Vector3 GetListItemPosition(Vector3 originalPosition, int column, int idx, float itemWidth, float itemHeight)
    {
        // Grid layout filling row by row: with column 3 and idx 4, the item sits in column 1 (x
        // plus one itemWidth) and row 1 (y minus one itemHeight).
        float x = originalPosition.x + (idx % column) * itemWidth;
        float y = originalPosition.y - itemHeight * (idx / column);
        return new Vector3(x, y, originalPosition.z);
    }


	public static Vector3 getTouchPosition(Transform trans, Camera camera)
	{
		// 屏幕坐标转世界坐标
		Plane plane = new Plane(trans.rotation * Vector3.back, trans.position);
		// Casts a ray from the camera through NGUI's last touch point onto the plane that faces
		// along trans's back direction and passes through trans. The hit point is returned in
		// trans's local space.
		Ray ray = camera.ScreenPointToRay(UICamera.lastTouchPosition);
		float dist = 0;
		plane.Raycast(ray, out dist);
		return trans.InverseTransformPoint(ray.GetPoint(dist));
	}
    public static Color GetPlantBgColorByQuantity(int quantity)
    {
        // Ten colours for quantity 1 to 10; quantity is 1-based, so 0 or anything above 10 makes
        // the list index throw ArgumentOutOfRangeException.
        List<Color> colorList = new List<Color> {
            new Color (0.7490196f, 0.7490196f, 0.7490196f),
            Color.white,
            new Color (0.2f, 0.8f, 0.2f),
            new Color (0, 0.6f, 1),
            new Color (0.2f, 0.4f, 0.8f),
            new Color (0.6f, 0.4f, 0.8f),
            new Color (1, 0, 1),
            new Color (1, 0, 0),
            new Color (1, 0.6f, 0),
            new Color (1, 1, 0)
        };
        return colorList[quantity - 1];
    }

    public static string GetPlantFamilyBg(int familyId)
    {
        // Families 1 to 5 map to frame backgrounds; 1 and 3 swap the numbering, and any other id
        // gives "default".
        if (familyId == 1)
        {
            return "Icon_Frame_BG_2";
        }
        else if (familyId == 2)
        {
            return "Icon_Frame_BG_3";
        }
        else if (familyId == 3)
        {
            return "Icon_Frame_BG_1";
        }
        else if (familyId == 4)
        {
            return "Icon_Frame_BG_4";
        }
        else if (familyId == 5)
        {
            return "Icon_Frame_BG_5";
        }
        return "default";
    }

    public static Color GetPlantFamilyColor(int familyId)
    {
        // Only families 1, 2 and 3 have their own colour; everything else, including 4 and 5, is
        // white.
        if (familyId == 1)
        {
            return Color.green;
        }
        else if (familyId == 2)
        {
            return Color.red;
        }
        else if (familyId == 3)
        {
            return Color.blue;
        }
        else if (familyId == 4)
        {
            return Color.white;
        }
        else if (familyId == 5)
        {
            return Color.white;
        }

        return Color.white;
    }

    public static string GetPlantBgQuantity(int quantity)
    {
        // Groups ten quantities into five backgrounds: 1, then 2-4, 5-7, 8-9 and 10. Values
        // outside 1-10 fall back to the first background.
        switch (quantity)
        {
            case 1:
                return "Quality_BG_1";
            case 2:
                return "Quality_BG_2";
            case 3:
                return "Quality_BG_2";
            case 4:
                return "Quality_BG_2";
            case 5:
                return "Quality_BG_3";
            case 6:
                return "Quality_BG_3";
            case 7:
                return "Quality_BG_3";
            case 8:
                return "Quality_BG_4";
            case 9:
                return "Quality_BG_4";
            case 10:
                return "Quality_BG_5";
            default:
                break;
        }
        return "Quality_BG_1";
    }

    /// <summary>
    /// 获取精灵攻击类型的icon名称
    /// </summary>
    /// <param name="attackType"> 1.物理，2.法术 </param>
    /// <returns></returns>
    public static string GetAttackTypeIcon(int attackType)
    {
        // Only type 2 gets Icon_Sort_1; type 1 and every unknown type share Icon_Sort_2.
        if (attackType == 1)
        {
            return "Icon_Sort_2";
        }
        else if (attackType == 2)
        {
            return "Icon_Sort_1";
        }
        return "Icon_Sort_2";
    }

	static void InitAttackType()
	{
		// The flag is set before the list is filled, so the texts are fetched once and reused by
		// every later call.
		if(!isAttackTypeInit)
		{
			isAttackTypeInit =true;
			attackTypeStrings.Add(StringInfo.getString(StringInfo.STR_ATTACK_TYPE_NEAR));
			attackTypeStrings.Add(StringInfo.getString(StringInfo.STR_ATTACK_TYPE_FAR));
		}
	}
	
	public static string GetPlantAttackTypeTextByAttackType(int attackTypeid)
	{
		InitAttackType();
		// attackTypeid is 1-based here: 1 gives the near text, 2 the far text, and anything else
		// an empty string.
		if(attackTypeid>=1 && attackTypeid<=attackTypeStrings.Count)
		{
			return attackTypeStrings[attackTypeid-1];
		}
		return string.Empty;
	}
    //获取水晶归属
    public static string GetPlantFamilyIcon(int family, int advanceNum)
    {
		string advanceString = string.Empty;
		// Advance level 0 adds no suffix; otherwise the suffix is one higher than advanceNum, so
		// advanceNum 2 gives "_3" and family 1 gives "Icon_Nature_03_3".
		if(advanceNum!=0)
		{
			advanceString = "_"+(advanceNum+1);
		}
        if (family == 1)
        {
            return "Icon_Nature_03"+advanceString;
        }
        else if (family == 2)
        {
            return "Icon_Nature_02"+advanceString;
        }
        else if (family == 4)
        {
            return "Icon_Nature_07"+advanceString;
        }
        else if (family == 3)
        {
            return "Icon_Nature_06"+advanceString;
        }
        else if (family == 5)
        {
            return "Icon_Nature_08"+advanceString;
        }
        // Unknown families reuse family 1's icon.
        return "Icon_Nature_03"+advanceString;
    }
	
	static void InitFamily()
	{
		if(!isInitFamily)
		{
			isInitFamily = true;
			familyStrings.Add(StringInfo.getString(StringInfo.STR_FAMILY_0));
			familyStrings.Add(StringInfo.getString(StringInfo.STR_FAMILY_1));
			familyStrings.Add(StringInfo.getString(StringInfo.STR_FAMILY_2));
			familyStrings.Add(StringInfo.getString(StringInfo.STR_FAMILY_3));
			familyStrings.Add(StringInfo.getString(StringInfo.STR_FAMILY_4));
			familyStrings.Add(StringInfo.getString(StringInfo.STR_FAMILY_5));
		}
	}
	
	public static string GetPlantFamilyTextByFamily(int familyId)
	{
		InitFamily();
		// Unlike the attack-type lookup, family ids are 0-based and cover 0 to 5; other ids return
		// an empty string.
		if(familyId >=0 && familyId<familyStrings.Count)
		{
			return familyStrings[familyId];
		}
		return string.Empty;
	}

    public static string GetSkillDamageTypeName(int typeId)
    {
        // Maps damage type ids 1 to 5 to display names; other ids give an empty string.
        if (typeId == 1)
        {
            return "物理";
        }
        else if (typeId == 2)
        {
            return "魔法";
        }
        else if (typeId == 3)
        {
            return "固伤";
        }
        else if (typeId == 4)
        {
            return "辅助";
        }
        else if (typeId == 5)
        {
            return "攻击";
        }
        return string.Empty;
    }

    public static string GetXXFormat(long data)
    {
        // Pads one-digit values to two characters for clock-style output: 7 becomes "07", 12 stays
        // "12".
        if (data >= 10)
        {
            return string.Empty + data;
        }
        return "0" + data;
    }

    public static void SetTime(UILabel label, long time)
    {
        // Assigns the label only when the formatted text differs from what it already shows.
        if(label.text != GetHHMMSS(time))
        {
            label.text = GetHHMMSS(time);
        }
    }

    public static LeftTime GetLeftTimeInfo(long time)
    {
        LeftTime leftTimeInfo = new LeftTime();
        // time is in milliseconds. Each field is filled only while the higher unit is non-zero, so
        // parts that stay zero keep whatever LeftTime sets by default. For 3725000 ms: 3725 s
        // gives second "05", 62 min gives minute "02", 1 h gives hour "01", and day is left unset.
        long temp = time / 1000;
        if (temp > 0)
        {
            long second = temp % 60;
            if (second < 10)
            {
                leftTimeInfo.second = "0" + second ;
            }
            else
            {
                leftTimeInfo.second = string.Empty + second ;
            }
            long temp2 = temp / 60;
            if (temp2 > 0)
            {
                second = temp2 % 60;
                if (second < 10)
                {
                    leftTimeInfo.minute = "0" + second;
                }
                else
                {
                    leftTimeInfo.minute = string.Empty + second ;
                }
                long temp3 = temp2 / 60;
                if (temp3 > 0)
                {
                    // Hours wrap at 24 and the rest goes to day, which is not zero-padded.
                    second = temp3 % 24;
                    if (second < 10)
                    {
                        leftTimeInfo.hour =  "0" + second ;
                    }
                    else
                    {
                        leftTimeInfo.hour = string.Empty + second ;
                    }
                    long temp4 = temp3 / 24;
                    if (temp4 > 0)
                    {
                        leftTimeInfo.day = string.Empty + temp4 ;
                    }
                }
            }
        }
        return leftTimeInfo;
    }
    public static string GetHHMMSS(long time)
    {
        // time is in milliseconds and larger units appear only when non-zero. 3725000 ms gives
        // 3725 s, 62 min and 1 h, which reads "01时02分05秒". Hours wrap at 24 and whole days are
        // dropped, so 25 hours shows as 01.
        long temp = time / 1000;
        if (temp > 0)
        {
            long temp2 = temp / 60;
            if (temp2 > 0)
            {
                long temp3 = temp2 / 60;
                if (temp3 > 0)
                {
                    temp3 %= 24;
                    return GetXXFormat(temp3) + "时" + (GetXXFormat(temp2 % 60)) + "分" + GetXXFormat(temp % 60) + "秒";
                }
                return GetXXFormat(temp2) + "分" + GetXXFormat(temp % 60) + "秒";
            }

            return GetXXFormat(temp % 60) + "秒";
        }
        // Anything under one second, including zero and negative values, shows as "0秒".
        return "0秒";
    }

    public static string GetLeftTime(long time)
    {
        // Same millisecond breakdown as GetHHMMSS without zero-padding, and whole days are kept.
        // 90061000 ms gives 90061 s, 1501 min, 25 h and 1 day, which reads "1天1小时1分1秒".
        long temp = time/1000;
        if (temp > 0)
        {
            long temp2 = temp / 60;
            if (temp2 > 0)
            {
                long temp3 = temp2 / 60;
                if (temp3 > 0)
                {
					long temp4 = temp3/24;
					if(temp4>0)
					{
						return temp4.ToString()+"天" + (temp3 % 24).ToString() + "小时" + (temp2 % 60).ToString() + "分" + (temp % 60) + "秒";
					}
                    return temp3.ToString() + "小时" + (temp2 % 60).ToString() + "分" + (temp % 60) + "秒";
                }
                return temp2.ToString() + "分" + (temp % 60) + "秒";
            }

            return string.Empty + (temp % 60) + "秒";
        }
        return "0秒";
    }
    //修改按钮的颜色，并设置为不可用状态
    public static void DisableImageButton(GameObject item)
    {
        // Expects a child named "Background" holding a UISprite and a BoxCollider on item itself.
        // It greys the sprite and turns off the collider so clicks no longer reach the button.
        GameObject backgound = item.transform.FindChild("Background").gameObject;
        UISprite sprite = backgound.GetComponent<UISprite>();
        sprite.color = new Color(0.7f, 0.7f, 0.7f);
        BoxCollider collider = item.GetComponent<BoxCollider>();
        collider.enabled = false;
    }

    public static void LoadNewLevel(string levelName)
    {
        // The scrolling message layer is hidden before the switch and shown again afterwards
        // unless the target is BattleScene, so it never stays up during battles.
        if (ScrollMsgLayerGlobeConfig.m_ScrollMsgLayer != null)
        {
            ScrollMsgLayerGlobeConfig.m_ScrollMsgLayer.SetActive(false);
        }
        LayerManager.getInstance().SetLayerPosToOrig();
        
        // Only the main menu and instance scenes go through the async loading screen; every other
        // scene loads directly.
        if (levelName == "MainMenuScene" || levelName == "InstanceScene")
        {
            AsynLoadingSceneManager.GetInstance().ShowLoading(levelName);
        }
        else
        {
            Application.LoadLevel(levelName);
        }
        // Once the load is started, cached models are cleared, unused assets unloaded and a
        // garbage collection forced to free memory from the scene being left.
        ModelLoader.Clear();
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        if (levelName != "BattleScene" && ScrollMsgLayerGlobeConfig.m_ScrollMsgLayer != null)
        {
            ScrollMsgLayerGlobeConfig.m_ScrollMsgLayer.SetActive(true);
        }
    }

    public static int getTeamMaxNum(int type)
    {
        // Team types 1 and 2 always allow a single member; other types grow with player level:
        // below 5 gives 2, below 10 gives 3, below 15 gives 4, and 15 or more gives 5.
        if (type == 1 || type == 2)
        {
            return 1;
        }

        int userlevel = UserData.GetInstance().GetPlayerInfo().level;
        if (userlevel < 5)
        {
            return 2;
        }
        else if (userlevel < 10)
        {
            return 3;
        }
        else if (userlevel < 15)
        {
            return 4;
        }

        return 5;
    }

    public static int[] GetNextTeamMaxNum()
    {
        // Returns {next level, size at that level} using the same thresholds as getTeamMaxNum. A
        // level 7 player gets {10, 4}, and from level 15 on the result is {0, 0}, meaning no
        // further growth.
        int[] temp = new int[2];

        int level;
        int num;

        int userlevel = UserData.GetInstance().GetPlayerInfo().level;
        if (userlevel < 5)
        {
            level = 5;
            num = 3;
        }
        else if (userlevel < 10)
        {
            level = 10;
            num = 4;
        }
        else if (userlevel < 15)
        {
            level = 15;
            num = 5;
        }
        else
        {
            level = 0;
            num = 0;
        }
        temp[0] = level;
        temp[1] = num;
        return temp;
    
    }

    public static string getMoneyShowText(uint money)
    {
        // The default threshold of 100000 keeps five-digit amounts as plain numbers.
        return getMoneyShowText(money, 100000);
    }

    public static string getMoneyShowText(uint money , uint max)
    {
        if (money >= max)
        {
            // At or above max, shows the amount in units of ten thousand with one truncated
            // decimal. 123456 gives b 12 and a 3456, and 3456 / 1000 = 3, so the text is "12.3"
            // plus the ten-thousand suffix. An exact 120000 shows "12" with no decimal.
            int b = (int)(money / 10000);
            int a = (int)(money % 10000);
            if (a != 0)
            {
                return b + "." + a / 1000 + StringInfo.getString(StringInfo.STR_TEN_THOUSAND);
            }
            return b + StringInfo.getString(StringInfo.STR_TEN_THOUSAND);
        }
        return money.ToString();
    }

    public static float GetLabelXLength(UILabel label)
    {
        // Width of the label's widget bounds in its own space, scaled by its local X scale.
        Bounds bounds = NGUIMath.CalculateRelativeWidgetBounds(label.transform);
        return bounds.size.x * label.transform.localScale.x;
    }

    /// <summary>
    /// 获取文本长度，汉字计2个，数字字母符号计1个。
    /// </summary>
    /// <param name="text"></param>
    /// <returns></returns>
    public static int GetTextLength(string text,bool ifcolor)
    {
        // Starts from the character count and adds one for each char whose UTF-8 form is longer
        // than one byte. Non-ASCII characters therefore count as 2: "a汉" gives 3.
        int length = text.Length ;
        int sourceLength = length;
        for (int i = 0; i < text.Length; i++)
        {
            int tempint = System.Text.Encoding.UTF8.GetBytes(text[i].ToString()).Length;
            if (tempint != 1)
            {
                length++;
            }
        }

        return length;
    }




#region UI

    public static GameObject CreateUIChatRoomJustShowLayer(bool isFrom3D)
    {
        // Reuses an existing layer found by name and creates it only when absent; init runs only
        // on creation, so isFrom3D is ignored when the layer already exists.
        GameObject go = GameObject.Find("UIChatRoomJustShowLayer");
        if (go == null)
        {
            Debug.Log("UIChatRoomJustShowLayer not found,create one");
            go = (GameObject)Instantiate(Resources.Load("Prefab/ChatRoom/UIChatRoomJustShowLayer"));
            go.name = "UIChatRoomJustShowLayer";
            go.transform.localScale = new Vector3(1, 1, 1);

            UIChatRoomJustShowLayer uiChatroom = go.GetComponent<UIChatRoomJustShowLayer>();
            if (uiChatroom != null)
            {
                uiChatroom.init(isFrom3D);
            }
        }
        return go;
    }

    public static GameObject CreateUITrumpetLayer()
    {
        // Find-or-create by object name, so repeated calls share one trumpet layer.
        GameObject go = GameObject.Find("UITrumpetLayer");
        if (go == null)
        {
            Debug.Log("UITrumpetLayer not found,create one");
            go = (GameObject)Instantiate(Resources.Load("Prefab/ChatRoom/UITrumpetLayer"));
            go.name = "UITrumpetLayer";
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        return go;
    }
    // 加载游戏逻辑对象
    public static GameObject CreateGameLogic()
    {
        // Find-or-create by name; ShowReLoginDialog uses the result as its button listener.
        GameObject go = GameObject.Find("GameLogic");
        if (go == null)
        {
            Debug.Log("GameLogic not found,create one");
            go = (GameObject)Instantiate(Resources.Load("Prefab/Common/GameLogic/GameLogic"));
            go.name = "GameLogic";
            go.transform.localScale = new Vector3(1, 1, 1);
        }
        return go;
    }

    //弹出钻石不够提示框
    public static void RechargeDialog(GameObject gameObject)
    {
        SoundPlayer.getInstance().playSoundEffectById(19);
        // The dialog offers recharge and cancel on the same listener object. Only the confirm
        // button names a handler ("Recharge"), and both close the dialog.
        // showTwoBtnTextCommonDialog takes confirm before cancel.
        String message = StringInfo.getString(StringInfo.STR_DIAMOND_NOT_ENOUGH);
        DialogBtnDefine cancel = new DialogBtnDefine();
        cancel.BtnText = StringInfo.getString(StringInfo.STR_CANCEL);
        cancel.ClickBtnListener = gameObject;
        cancel.ClickFuncName = null;
        cancel.closeDialog = true;
        DialogBtnDefine comfirm = new DialogBtnDefine();
        comfirm.BtnText = StringInfo.getString(StringInfo.STR_COMMON_CHARGE);
        comfirm.ClickBtnListener = gameObject;
        comfirm.ClickFuncName = "Recharge";
        comfirm.closeDialog = true;
        DialogManager.showTwoBtnTextCommonDialog(message, comfirm, cancel);
    }
    #endregion
    public static void Recharge(Transform transform)
    {
        // Opens the charge scene under the given transform's parent, or at the scene root when
        // transform is null or destroyed.
        Transform trans = null;
        if (transform)
        {
            trans = transform.parent;
        }
        CreateGameObjectByPath("Prefab/ChargeScene/ChargeScene", trans, Vector3.zero);
    }

    //检查是否有足够的钻石。
    public static bool CheckDiamondBalance(int diamonds)
    {
        // True when the player holds at least the requested number of diamonds; an equal balance
        // passes.
        if (UserData.GetInstance().GetPlayerInfo().diamond < diamonds)
        {
            return false;
        }
        return true;
    }

    public static void ShowEvent(GetPvPListResp resp, int rank, bool autoDepth)
    {
        // A null response means there is no event data, so a toast is shown instead of the event
        // layer. With data, the layer is created at the root at z -10 and filled before ShowEvent
        // runs.
        if (resp != null)
        {
            GameObject uiEventLayer = CreateGameObjectByPath("Prefab/MatchLayer/UIEventLayer", null, new Vector3(0,0,-10));
            UIEventLayer eventLayer = uiEventLayer.GetComponent<UIEventLayer>();
            eventLayer.m_matchEvent = new MatchEvent(resp);
            eventLayer.ShowEvent(rank, autoDepth);
        }
        else
        {
            Toast.showToast(StringInfo.getString(StringInfo.STR_PVP_NO_EVENT), ToastConfig.ToastShowLength.minddleLen);
        }
        
    }

    public static void ShowEvent(GetMatchRankListResp resp, int rank, bool autoDepth)
    {
        // Same flow as the PvP overload, with the match-event object built from a match rank list
        // instead.
        if (resp != null)
        {
            GameObject uiEventLayer = CreateGameObjectByPath("Prefab/MatchLayer/UIEventLayer", null, new Vector3(0,0,-10));
            UIEventLayer eventLayer = uiEventLayer.GetComponent<UIEventLayer>();
            eventLayer.m_matchEvent = new MatchEvent(resp);
            eventLayer.ShowEvent(rank, autoDepth);
        }
        else
        {
            Toast.showToast(StringInfo.getString(StringInfo.STR_PVP_NO_EVENT), ToastConfig.ToastShowLength.minddleLen);
        }
    }

    public static GameObject AddMagicToPlant(Transform parent, int plantId, float scale)
    {
        cap_plant plant = PersistenceGameData.GetInstance().GetPlantById(plantId);
        string path = string.Empty;
        // Picks the effect prefab by the plant's family: 2 gives Magic_01, 3 gives Magic_02, 1
        // gives Magic_03, and any other family also gives Magic_01.
        if (plant.family == 2)
        {
            path = "Prefab/Magic/Magic_01";//魔攻
        }
        else if (plant.family == 3)
        {
            path = "Prefab/Magic/Magic_02";//物攻
        }
        else if (plant.family == 1)
        {
            path = "Prefab/Magic/Magic_03";//物魔
        }
        else
        {
            path = "Prefab/Magic/Magic_01";//魔攻
        }

        GameObject uiMagic = (GameObject)Instantiate(Resources.Load(path));
        // The uniform scale is applied only when a parent is given; local position is always
        // zeroed, so with no parent the effect sits at the world origin.
        if (parent != null)
        {
            uiMagic.transform.parent = parent;
            float s = scale;
            uiMagic.transform.localScale = new Vector3(s, s, s);
        }
        uiMagic.transform.localPosition = new Vector3(0, 0, 0);
        return uiMagic;
    }


    public static bool CheckRegisterAndLoginInputText(string username, string password)
    {
		
        // Usernames are 3 to 12 ASCII letters or digits and passwords 6 to 12; anchors stop longer
        // strings from matching on a substring.
        Regex username_regex = new Regex(@"^[A-Za-z0-9]{3,12}$");
        Regex password_regex = new Regex(@"^[A-Za-z0-9]{6,12}$");
		
		
		
		
		// Empty fields are checked first, so the toast names exactly which fields are missing
		// before any format check runs.
		if (username == string.Empty || password == string.Empty)
		{
			if (username == string.Empty && password == string.Empty)
			{
				Toast.showToast("账号，密码不能为空", ToastConfig.ToastShowLength.minddleLen);
			}else if (username == string.Empty)
			{
				Toast.showToast("账号不能为空", ToastConfig.ToastShowLength.minddleLen);
			}
			else
			{
				Toast.showToast("密码不能为空", ToastConfig.ToastShowLength.minddleLen);
			}
			return false;
		}
		
		// The format check likewise picks a toast naming both fields or only the one that fails.
		if (!username_regex.IsMatch(username) || !password_regex.IsMatch(password))
		{
			
			if (!username_regex.IsMatch(username) && !password_regex.IsMatch(password))
			{
				Toast.showToast("账号为3-12位字母或数字，密码为6-12位字母或数字", ToastConfig.ToastShowLength.minddleLen);
			}
			else if (!username_regex.IsMatch(username))
			{
				Toast.showToast("账号为3-12位字母或数字", ToastConfig.ToastShowLength.minddleLen);
			}
			else
			{
				Toast.showToast("密码为6-12位字母或数字", ToastConfig.ToastShowLength.minddleLen);
			}
			return false;
		}

        return true;
    }
	
	public static bool CheckRegisterAndLoginInputText(string password)
	{
		
        // Password-only variant: same 6 to 12 alphanumeric rule, and an empty value gets its own
        // message.
        Regex password_regex = new Regex(@"^[A-Za-z0-9]{6,12}$");
		
		if (password == string.Empty)
		{
			Toast.showToast("密码不能为空", ToastConfig.ToastShowLength.minddleLen);
			return false;
		}
		
		if ( !password_regex.IsMatch(password))
		{
				Toast.showToast("密码为6-12位字母或数字", ToastConfig.ToastShowLength.minddleLen);
			return false;
		}
		
        return true;
	}

    public static bool CheckOldPasswordAndNewPasswordInputText(string oldPassword, string newPassword)
    {
		
        // Both passwords follow the login rule; the old and new values are not compared to each
        // other.
        Regex password_regex = new Regex(@"^[A-Za-z0-9]{6,12}$");
		
		
		
		if (oldPassword == string.Empty || newPassword == string.Empty)
		{
			if (oldPassword == string.Empty && newPassword == string.Empty)
			{
				Toast.showToast("旧密码，新密码不能为空", ToastConfig.ToastShowLength.minddleLen);
			}else if (oldPassword == string.Empty)
			{
				Toast.showToast("旧密码不能为空", ToastConfig.ToastShowLength.minddleLen);
			}
			else
			{
				Toast.showToast("新密码不能为空", ToastConfig.ToastShowLength.minddleLen);
			}
			return false;
		}
		
		if (!password_regex.IsMatch(oldPassword) || !password_regex.IsMatch(newPassword))
		{
			
			if (!password_regex.IsMatch(oldPassword) && !password_regex.IsMatch(newPassword))
			{
				Toast.showToast("旧密码，新密码为6-12位字母或数字", ToastConfig.ToastShowLength.minddleLen);
			}
			else if (!password_regex.IsMatch(oldPassword))
			{
				Toast.showToast("旧密码为6-12位字母或数字", ToastConfig.ToastShowLength.minddleLen);
			}
			else
			{
				Toast.showToast("新密码为6-12位字母或数字", ToastConfig.ToastShowLength.minddleLen);
			}
			return false;
		}
		
		
		
		
        return true;
    }

    public static bool CheckEmailInputText(string email)
    {
		
        // The local part starts with a letter or digit and needs at least two characters, with an
        // optional single _, -, | or . between them. Each domain label may hold one hyphenated
        // part and must end with a dot, and the last label is at least two letters.
        Regex email_regex = new Regex(@"^[a-z0-9A-Z]([_\-|\.]?[a-z0-9A-Z])+@([a-z0-9A-Z]+(-[a-z0-9A-Z]+)?\.)+[a-zA-Z]{2,}$");
		
		if (email == string.Empty)
		{
			Toast.showToast("邮箱地址不能为空", ToastConfig.ToastShowLength.minddleLen);
			return false;
		}
		
		if ( !email_regex.IsMatch(email))
		{
			Toast.showToast("请输入正确的邮箱地址", ToastConfig.ToastShowLength.minddleLen);
			return false;
		}
		
        return true;
	}

    public static void SetPayType(UISprite sprite, int payType)
    {
        // Pay type 1 is coin, 2 diamond, 3 honor and 4 card; any other value leaves the sprite
        // unchanged.
        if (payType == 2)
        {
            sprite.spriteName = Globe.DIAMOND_PIC_NAME;
        }
        else if (payType == 1)
        {
            sprite.spriteName = Globe.COIN_PIC_NAME;
        }
		else if(payType == 3)
		{
			sprite.spriteName = Globe.HONOR_PIC_NAME;
		}
        else if (payType == 4)
        {         
            sprite.spriteName = Globe.CARD_PIC_NAME;
        }

    }


	
	/// <summary>
	/// deprecated 每2次调后台调一次showlevelup
	/// </summary>
	/// <param name="info">升级信息</param>
	public static void showLevelUpTip(PlayerUpgradeInfo info)
	{
		// Nothing is shown for a null info or when isUpgrade is 0; otherwise a LevelUpTip is
		// created at the scene root and filled from info.
		if(info == null || info.isUpgrade == 0)
			return; 
			{ 
				GameObject tip = (GameObject)Instantiate(Resources.Load("Prefab/Common/LevelUpTip/LevelUpTip")); 
				tip.GetComponent<LevelUpTip>().initLevelUpTip(info);
			}
	}
	
	//标题背景图的大小
	public static  Vector3 GetTitleBgLength(UILabel text, int fontSize, int titleBgHeight)
	{
		
		// Background width is the label's scaled text width plus 69 units of padding; height comes
		// from titleBgHeight and depth is fixed at 1.
		return new Vector3(GetLabelXLength(text) + 69 , titleBgHeight, 1);
		
	}

    /// <summary>
    /// 使用一个字符串设置一个区域(字符串使用逗号分隔)
    /// </summary>
    /// <param name="rect"></param>
	public static Rect ParseStringRect(string rect)
	{
		Rect Rect = new Rect(0, 0, 0, 0);
		// "1,2,3,4" gives x 1, y 2, width 3, height 4. Three parts leave height 0, and two parts
		// leave width and height 0.
		string[] tempArray = rect.Split(',');
		try
		{
            Rect.x = float.Parse(tempArray[0]);
            Rect.y = float.Parse(tempArray[1]);
            if (tempArray.Length == 3)
            {
                Rect.width = float.Parse(tempArray[2]);
                Rect.height = 0;
            }
            else if (tempArray.Length == 4)
            {
                Rect.width = float.Parse(tempArray[2]);
                Rect.height = float.Parse(tempArray[3]);
            }
		}
		catch(Exception e)
		{
			// On a missing part or a bad number the error is only logged, and the Rect keeps the
			// fields parsed before the failure with zeros for the rest.
			Debug.Log("2@#@#@#@#@#@#you string format is error"+ rect+e.Message);
		}
		return Rect;
	}

    public static GameObject ShowTransparentLayer()
    {
        GameObject transparentLayer = CreateGameObjectByPath("Prefab/Common/TransparentMask/UITransparentMask", null, new Vector3(0, 0, 0));

        return transparentLayer;
    }

    /// <summary>
    /// 删除字符串内的颜色说明
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string RemoveColorInfo(string str)
    {
        string sourceStr = str;
        while (true)
        {
            // Each pass removes one NGUI colour pair and starts again until no "[-]" is left; text
            // without "[-]" is returned unchanged.
            int colorInfoIndex = str.IndexOf("[-]");
            if (colorInfoIndex != -1)
            {
                sourceStr = string.Empty;
                int colorInfoBegin = str.IndexOf('[');
                int colorInfoEnd = str.IndexOf(']');
                // The opening tag must be a bracket pair seven characters apart, like "[ff0000]",
                // and must end before the first "[-]". Then it is cut out and the text on both
                // sides joined.
                if (colorInfoBegin + 7 == colorInfoEnd && colorInfoEnd < colorInfoIndex)
                {
                    if (colorInfoBegin != 0)
                    {
                        sourceStr += str.Substring(0, colorInfoBegin);
                    }
                    else
                    {
                        sourceStr = string.Empty;
                    }
                    sourceStr += str.Substring(colorInfoEnd + 1);
                    str = sourceStr;
                }
                else
                {
                    return sourceStr;
                }
                colorInfoIndex = str.IndexOf("[-]");
                // Cuts out the closing "[-]". For "[ff0000]Hi[-] x", the first step leaves "Hi[-]
                // x" and this step leaves "Hi x". When "[-]" is at the very end nothing follows
                // it, so "[ff0000]Hi[-]" becomes "Hi".
                sourceStr = sourceStr.Substring(0, colorInfoIndex);
                if (colorInfoIndex >= str.Length - 3)
                {
                    sourceStr += string.Empty;
                }
                else
                {
                    sourceStr += str.Substring(colorInfoIndex + 3);
                }
                str = sourceStr;
            }
            else
            {
                return sourceStr;
            }
        }
    }

    //获取物攻文字
    public static string getPlantDamageTypeName(int damageType)
    {
        // Type 2 is magic and 1 physical; any other value is labelled dual attack.
        if (damageType == 2)
        {
            return "魔法攻击： ";
        }else if (damageType == 1)
        {
            return "物理攻击： ";
        }
        return "双攻攻击：";
    }
    //获取物攻的短文字
    public static string getPlantDamageTypeShortName(int damageType)
    {
        if (damageType == 2)
        {
            return "魔攻：";
        }
        if (damageType == 1)
        {
            return "物攻：";
        }
        return "双攻：";
    }
    public static int getPlantModelBg(int damageType)
    {
        // Only damage type 2 uses model background 2; every other type uses 1.
        if (damageType == 2)
        {
            return 2;
        }
        return 1;
    }

    /// <summary>
    /// 数据过期之后令用户重新登录
    /// </summary>
	static bool bReloginShow = false;
    public static void ShowReLoginDialog()
    {
		// Ends the running guide on every call, even when the dialog is already up.
		GuideManager.getInstance().EndGuid();
		// The flag allows only one relogin dialog at a time; onLoginClicked is the only place that
		// clears it.
		if(! bReloginShow)
		{
			bReloginShow = true;
			DialogBtnDefine sureDefine = new DialogBtnDefine();
			sureDefine.BtnText = StringInfo.getString(StringInfo.STR_RELOGIN);
			// The single button targets the GameLogic object by method name and is passed in both
			// button slots of showOneBtnTextDialog.
			sureDefine.ClickBtnListener = CreateGameLogic();
			sureDefine.ClickFuncName = "onLoginClicked";
			DialogManager.showOneBtnTextDialog(StringInfo.getString(StringInfo.STR_LOGIN_TIMEOUT), sureDefine, sureDefine);
		}
    }

	private void onLoginClicked() 
	{
		// Clears the guard, drops account data and scheduled tasks, then returns to the login
		// scene, which runs LoadNewLevel's asset and GC cleanup.
		bReloginShow = false;
		UserAccountData.Destroy();
		TimeTaskManager.getInstance().clearAllTask();
		
        LoadNewLevel("LoginScene");
	}


    public static void OnNetworkErr(JR_NetContants.ConnectionError errorType, int serverTag)
    {
        if (errorType == JR_NetContants.ConnectionError.LoseConnection)
        {
            // Only a lost connection on server tag 11 is handled. It reconnects that server,
            // clears the sent flag so EnterChatRoom sends again, and hides the waiting indicator.
            // Lost connections on other tags are ignored.
            if (serverTag == 11)
            {
                JR_NetworkManager.getInstance().connectServer(11);
                ChatroomData.getInstance().m_isSendEnterChatRoom = false;
                Debug.LogError("LoseConnection EnterChatRoom");
                ChatroomData.getInstance().EnterChatRoom();

                Waiting.HideWaiting();
            }
        }
        else if (errorType == JR_NetContants.ConnectionError.TokenExpired)
        {
            Debug.Log("ShowReLoginDialog" + serverTag);
            CommonFunc.ShowReLoginDialog();
        }
        
    }

    public static string GetGenderSignByCode(byte genderCode)
    {
        // Code 2 maps to the female sign; every other code, including unknown ones, shows the male
        // sign.
        if (genderCode == 2)
        {
            return "♀";
        }
        return "♂";
    }

    public static string GetUtf8LengthContent(string msg, int maxWords, int begin)
    {
        string returnString = string.Empty;
        // Copies up to maxWords UTF-16 chars starting at begin, stopping at the string's end.
        // "abcdef" with maxWords 3 and begin 2 gives "cde", and a begin past the end gives an
        // empty string.
        for (int i = begin; i < Mathf.Min(maxWords + begin, msg.Length); ++i)
        {
            returnString += msg[i];
        }
        return returnString;
    }

    public static UIPlantCellUnavailableMaskManager AddPlantCellUnavailableMaskManagerScript(GameObject item)
    {
        // Get-or-add, so repeated calls reuse one manager instead of stacking components.
        UIPlantCellUnavailableMaskManager manager = item.GetComponent<UIPlantCellUnavailableMaskManager>();
        if (manager == null)
        {
            manager = item.AddComponent<UIPlantCellUnavailableMaskManager>();
        }
        return manager;
    }

     public static int GetPlantFightValue(user_plant plantInfo)
     {
        // Total attributes come from the plant's current skills, the player's formation and
        // property income.
        PartnersAddTotalAttribute partnersAddTotalAttribute =PlantTotalAttribute.GetInstance().GetPlantTotalAttribute(plantInfo, plantInfo.plantInfo.currentSkillInfoList, UserInstanceData.GetInstance().GetPlayerArray(), UserInstanceData.GetInstance().getPropertyIncomeValue(), null);

        float hp = partnersAddTotalAttribute.hp_promote;
        float atk = partnersAddTotalAttribute.plant_attack;
        float pDef = partnersAddTotalAttribute.physical_defense_promote;
        float mDef = partnersAddTotalAttribute.magic_defense_promote;

        // Weighted sum, truncated toward zero: hp 1000, attack 200, physical defense 100 and magic
        // defense 50 give 300 + 200 + 60 + 30 = 590.
        return (int)(hp * 0.3 + atk + pDef * 0.6 + mDef * 0.6);
    }

    public static void SendGameInitReq(JR_NetworkManager.ResponseDelegate onNetworkResponse)
    {
        
        // Both cached replies are cleared before sending, so a reply kept from an earlier round
        // cannot count as one of this round's two and load the main menu early.
        m_GetPlayerGameInitialInfoResp = null;
        m_GetPlayerGameInitialAddInfoResp = null;
        
        GetPlayerGameInitialInfoReq initInfoReqData = new GetPlayerGameInitialInfoReq();
        initInfoReqData.id = UserData.GetInstance().GetPlayerInfoId();
        initInfoReqData.token = UserData.GetInstance().GetPlayerInfoToken();
        // Both requests carry the player's id and token, go out with the same value 20 and share
        // one response callback; neither waits for the other.
        NetWorkManager.getInstance().sendRequest(20, initInfoReqData, onNetworkResponse);
        
        GetPlayerGameInitialAddInfoReq initAddInfoReqData = new GetPlayerGameInitialAddInfoReq();
        initAddInfoReqData.id = UserData.GetInstance().GetPlayerInfoId();
        initAddInfoReqData.token = UserData.GetInstance().GetPlayerInfoToken();
        NetWorkManager.getInstance().sendRequest(20, initAddInfoReqData, onNetworkResponse);
    }

    public static void SetGetPlayerGameInitialInfoResp(GetPlayerGameInitialInfoResp resp)
    {
        // Stored first, so the additional-info handler, if it runs later, sees this reply and
        // performs the scene load itself.
        m_GetPlayerGameInitialInfoResp = resp;

        UserTaskData.GetInstance().SetRiskTaskList(resp.taskInfo);
        UserTaskData.GetInstance().SetDailyTaskList(resp.dailyTaskInfoList);

        UserInstanceData.GetInstance().SetPlayerInstanceStageData(resp.instancesFinishMaxDepthInfoList);
        UserInstanceData.GetInstance().SetInstancesStageGradeList(resp.instancesStageGradeList);
        UserInstanceData.GetInstance().SetPlayerArrayAndProperty( resp.playerArrayInfoList , resp.playerPropertyArrayList , false);
        // Each data store is filled from the reply and then marked CLEAN.
        UserInstanceData.GetInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);

        SpriteHouseData.GetInstance().SetPlayerPlantList( resp.plantInfoList , resp.playerPlantGemGridInfoList);
        SpriteHouseData.GetInstance().setVipPlantList(resp.playerPlantVipInfoList);
        SpriteHouseData.GetInstance().setPlayerPlantAdvanceInfoList(resp.playerPlantAdvanceInfoList);
        SpriteHouseData.GetInstance().SetPlantBonusRatio(resp.samePlantBonusRatio, resp.diffPlantBonusRatio);

		SpriteHouseData.GetInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);
        
        PlayerPlantLockedData.getInstance().PlayerLockedPlantList = resp.playerPlantLockedInfoList;

        WarehouseMagicData.GetInstance().SetUnlockGridsNum(resp.unlockMagicGridsNum);
        WarehouseMagicData.GetInstance().SetPlayerPackageAndMagicList(resp.magicInfoList, resp.playerPackageInfoList);
        WarehouseMagicData.GetInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);


        WarehouseMaterialData.GetInstance().SetUnlockGridsNum(resp.unlockMaterialGridsNum);
        WarehouseMaterialData.GetInstance().SetPlayerMaterialList(resp.materialInfoList);
        WarehouseMaterialData.GetInstance().SetDataState(DataConfig.DATA_STATE.CLEAN);

        
        StudySkillData.getInstance().SetStudyedSkillList(resp.skillInfoList);
        ActivityData.getInstance().SetExcitingActivitiesList(resp.excitingActivitiesList);

        // Friend-request, request-handling and goods-trade notifications are registered with the
        // notify manager here, as part of handling the main reply.
        FriendRequestTipNotifyManager.getInstance().addFriendRequestTipNotify();
        FriendRequestTipNotifyManager.getInstance().addFriendRequestHandleNotify();
        FriendRequestTipNotifyManager.getInstance().addGoodsTradeNotify();
       
        // The main menu loads only when the additional reply is already stored; otherwise
        // SetGetPlayerGameInitialAddInfoResp loads it.
        if (m_GetPlayerGameInitialAddInfoResp != null)
        {
            LoadNewLevel("MainMenuScene");
        }


    }

    public static void SetGetPlayerGameInitialAddInfoResp(GetPlayerGameInitialAddInfoResp resp)
    {

        // The reply is stored whatever its errorCode, but gemstones and novice awards are applied
        // only when errorCode is 0, and only then can this handler trigger the scene load.
        m_GetPlayerGameInitialAddInfoResp = resp;
        if (resp.errorCode == 0)
        {
            UICutGemDataManager.GetInstance().SetPlayerGemstoneList(resp.playerGemstoneDetailInfoList);
            //用于新手引导发放奖励
            NoviceAwardData.getInstance().AwardList = resp.awardList;
            NoviceAwardData.getInstance().AwardDesc = resp.awardDesc;
            if (m_GetPlayerGameInitialInfoResp != null)
            {
                LoadNewLevel("MainMenuScene");
            }
        }
    }

    public static void ExitGame()
    {
        // The network manager is torn down before the application quits.
        JR_NetworkManager.destroy();
        Application.Quit();
		
    }

    public static bool checkVipPlantCanBeUsed(List<string> plantIdList, List<PlayerPlantVipInfo> vipPlantList)
    {
        bool ret = true;
        // Each requested id is checked against the VIP list in SpriteHouseData. A plant is blocked
        // when VIP is off or the player's VIP level is below the plant's requirement. Blocked
        // entries are appended to the caller's vipPlantList, which is not cleared first. A
        // duplicate id adds its entry again.
        foreach (string id in plantIdList)
        {
            foreach (PlayerPlantVipInfo info in SpriteHouseData.GetInstance().getVipPlantList())
            {
                if (id == info.playerPlantId)
                {
                    if (UserData.GetInstance().GetPlayerInfo().vipEnable == 0 || UserData.GetInstance().GetPlayerInfo().vipLevel < info.vipPlant)
                    {
                        vipPlantList.Add(info);
                        ret = false;
                    }
                }
            }
        }
            
        // True only when no requested plant is blocked.
        return ret;
    }

    public static bool VipPlantCanUsed(string plantId)
    {
        // Single-plant form of the check above; ids not on the VIP list are always usable.
        bool ret = true;
        foreach (PlayerPlantVipInfo info in SpriteHouseData.GetInstance().getVipPlantList())
        {
            if (plantId == info.playerPlantId)
            {
                if (UserData.GetInstance().GetPlayerInfo().vipEnable == 0 || UserData.GetInstance().GetPlayerInfo().vipLevel < info.vipPlant)
                {
                    ret = false;
                }
            }
        }

        return ret;
    }


    public static void showVipPlantDialog(List<PlayerPlantVipInfo> plantList, List<VIPDialogType> typeList)
    {
        // Creates the dialog at the scene root and hands it the plants and dialog types to show.
        GameObject dialog = CreateGameObjectByPath("Prefab/Common/VipPlantDialog/VipPlantDialog", null, Vector3.zero);
        dialog.GetComponent<VipPlantDialog>().showContent(plantList, typeList);
    }

    public static void showVipPlantDialog(string plantId, List<VIPDialogType> typeList)
    {
        List<PlayerPlantVipInfo> plantList = new List<PlayerPlantVipInfo>();
        // Takes the first VIP entry matching plantId; if none matches, the dialog still opens with
        // an empty plant list.
        foreach (PlayerPlantVipInfo info in SpriteHouseData.GetInstance().getVipPlantList())
        {
            if (plantId == info.playerPlantId)
            {
                plantList.Add(info);
                break;
            }
        }

        showVipPlantDialog(plantList, typeList);
    }

}
