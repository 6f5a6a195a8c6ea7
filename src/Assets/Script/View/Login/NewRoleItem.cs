/*
 * Drives one selectable character slot on the role-creation screen. showInfo takes the slot's
 * zero-based index, resets the slot to its unselected look, sets the icon id to index plus one,
 * and derives gender, name and description from that id. beSelect and notBeSelect turn the
 * highlight effect on or off and move the content between two anchor positions. A parent screen
 * reads the derived values through the properties after showInfo has run.
 */
using UnityEngine;

public class NewRoleItem : MonoBehaviour {
    private byte m_gender;
    private short m_icon;
    private string m_name;
    private string m_desc;
    public GameObject m_selectEffect;

    public Transform m_notSelectPos;
    public Transform m_selectPos;
    public Transform m_content;
    private string[] m_roleNameArray;
    private string[] m_roleDescArray;

    public byte Gender
    {
        get { return this.m_gender; }
        set { this.m_gender = value; }
    }

    public short Icon
    {
        get { return this.m_icon; }
        set { this.m_icon = value; }
    }
    public string Name
    {
        get { return this.m_name; }
        set { this.m_name = value; }
    }
    public string Desc
    {
        get { return this.m_desc; }
        set { this.m_desc = value; }
    }

    public void showInfo(int idx)
    {
        notBeSelect();        
        // Icon ids are one-based. Slot 0 gets icon 1 and slot 7 gets icon 8, and any higher slot
        // falls through to the placeholder text.
        m_icon = (short)(idx + 1);
        setRoleInfo();
    }

    private void setRoleInfo()
    {
        // Both helpers read m_icon, so this must run after m_icon is assigned.
        // getNameAndDescByIcon is evaluated twice, building a fresh array for each field.
        m_gender = getGenderByIcon();
        m_name = getNameAndDescByIcon()[0];
        m_desc = getNameAndDescByIcon()[1];
    }

    public void beSelect()
    {
        // Checking activeSelf first skips a redundant SetActive call when the effect is already
        // visible.
        if (!m_selectEffect.activeSelf)
        {
            m_selectEffect.SetActive(true);
        }
        // The anchor's local position is copied rather than reparenting, so the content snaps
        // between the two preset spots.
        m_content.localPosition = m_selectPos.localPosition;
    }

    public void notBeSelect()
    {
        if (m_selectEffect.activeSelf)
        {
            m_selectEffect.SetActive(false);
        }
        m_content.localPosition = m_notSelectPos.localPosition;
    }

    private byte getGenderByIcon()
    {
        // Icons 1 to 4 map to gender 1. Every other value, including 0 or ids above 8, maps to
        // gender 2. RenameLayer.getNewRoleGender repeats the same split.
        if (m_icon == 1 || m_icon == 2
            || m_icon == 3 || m_icon == 4)
        {
            return 1;
        }
        else
        {
            return 2;
        }
    }

    private string[] getNameAndDescByIcon()
    {
        // Index 0 holds the display name and index 1 the description. Known ids are localized
        // through StringInfo.getString.
        string[] strArray = new string[2];
        if (m_icon == 1)
        {
            strArray[0] = StringInfo.getString("游侠 - 阿拉贡");
            strArray[1] = StringInfo.getString("身背重剑，游走在原野间，惩善扬恶，妖妖们追随的偶像。");
        }
        else if (m_icon == 2)
        {
            strArray[0] = StringInfo.getString("角斗士 - 托尔");
            strArray[1] = StringInfo.getString("身怀绝技，力大如牛，妖妖之间流传着许多他的故事。");
        }
        else if (m_icon == 3)
        {
            strArray[0] = StringInfo.getString("神枪手 - 范海辛");
            strArray[1] = StringInfo.getString("腰间藏枪，百步传扬，战功无数，被妖妖们誉为神枪手。");
        }
        else if (m_icon == 4)
        {
            strArray[0] = StringInfo.getString("魔导师 - 兰斯");
            strArray[1] = StringInfo.getString("修习强大的自然魔法， 冷静又有亲和力，与妖妖们相处十分融洽。");
        }
        else if (m_icon == 5)
        {
            strArray[0] = StringInfo.getString("王女 - 安妮");
            strArray[1] = StringInfo.getString("稀有的白魔法继承者，常为妖妖们疗伤，外表可爱，内心坚毅。");
        }
        else if (m_icon == 6)
        {
            strArray[0] = StringInfo.getString("格斗师 - 蕾欧娜");
            strArray[1] = StringInfo.getString("拳速如流星，坚强乐观，妖妖们传言，她的拳头快的看不见。");
        }
        else if (m_icon == 7)
        {
            strArray[0] = StringInfo.getString("巡猎者 - 凯特琳");
            strArray[1] = StringInfo.getString("双枪女侠，美丽而迅捷，擅长拘捕坏蛋，一直受到妖妖们的爱戴。");
        }
        else if (m_icon == 8)
        {
            strArray[0] = StringInfo.getString("召唤师 - 娜美");
            strArray[1] = StringInfo.getString("动作敏捷，身手矫健，适应各种环境，常与妖妖们为伍。");
        }
        else
        {
            // Unknown ids get literal placeholders that are not passed through StringInfo.
            strArray[0] = "？？？";
            strArray[1] = "？？？";
        }
        return strArray;
    }
}
