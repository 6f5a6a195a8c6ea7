/*
 * Fills a friend detail panel in one of two states. showHaveFriend turns on every friend field and
 * writes the level, VIP level, online or last-login text, gender-marked name and a rose count
 * whose caption depends on both genders. showNoneFriend hides those same fields and shows only the
 * no-friend tip. setExchangeRoseNum later updates just the count, and getLoginTimeTextByTime turns
 * a number of hours into a coarse label.
 */
using UnityEngine;

public class FriendDetail : MonoBehaviour {

    /*********************拥有好友时候的变量*******************************/
    public UITexture m_icon;
    public UILabel m_level;
    public UILabel m_name;
    public UILabel m_vipLevel;
    public UILabel m_loginTimeTip;
    public UILabel m_loginTime;
    public UILabel m_exchangeRoseTip;
    public UILabel m_exchangeRoseNum;
    /***********************************************************************/


    /*********************没有好友时候的变量********************************/
    public UILabel m_noneFriendTip;
    /***********************************************************************/

    /// <summary>
    /// 显示有好友的时候
    /// </summary>
    public void showHaveFriend(int gender, FriendInfo info, int playerGender)
    {
        // Every field is switched on here because showNoneFriend may have hidden it earlier; the
        // two methods toggle the same set of objects in opposite directions.
        m_noneFriendTip.gameObject.SetActive(false);
        m_icon.gameObject.SetActive(true);
        m_level.gameObject.SetActive(true);
        m_name.gameObject.SetActive(true);
        m_vipLevel.gameObject.SetActive(true);
        m_loginTimeTip.gameObject.SetActive(true);
        m_loginTime.gameObject.SetActive(true);
        m_exchangeRoseTip.gameObject.SetActive(true);
        m_exchangeRoseNum.gameObject.SetActive(true);

        ResourceLoader.GetInstance().GetPlayerIconById(info.headIcon, m_icon);
        m_level.text = "LV." + info.playerLevel.ToString();
        // A VIP level of -1 is shown as level 0 rather than as a negative number.
        if (info.vipLevel == -1)
        {
            m_vipLevel.text = "VIP等级0";
        }
        else
        {
            m_vipLevel.text = "VIP等级" + info.vipLevel.ToString();
        }
        // Only the value 1 counts as online; any other value falls through to the hour-based label
        // built from lastLogin.
        if (info.isOnline == 1)
        {
            m_loginTime.text = "在线";
        }
        else
        {
            m_loginTime.text = getLoginTimeTextByTime(info.lastLogin);
        }
        m_name.text = CommonFunc.GetGenderSignByCode((byte)gender) + "  " + info.nickName;
        // The caption comes from the viewer's gender paired with the friend's. A female viewer
        // with a male friend gets the received caption, and a male viewer with a female friend
        // gets the sent caption. Any other pairing, such as two players of the same gender, blanks
        // both labels.
        if (playerGender == (int)Globe.Gender.GENDER_FEMALE && gender == (int)Globe.Gender.GENDER_MALE)
        {
            m_exchangeRoseTip.text = "今日你向他领取玫瑰：";
            m_exchangeRoseNum.text = info.rewardNum.ToString();
        }
        else if (playerGender == (int)Globe.Gender.GENDER_MALE && gender == (int)Globe.Gender.GENDER_FEMALE)
        {
            m_exchangeRoseTip.text = "今日你向她赠送玫瑰：";
            m_exchangeRoseNum.text = info.rewardNum.ToString();
        }
        else
        {
            m_exchangeRoseTip.text = string.Empty;
            m_exchangeRoseNum.text = string.Empty;
        }
    }

    public void showNoneFriend()
    {
        m_noneFriendTip.gameObject.SetActive(true);
        m_icon.gameObject.SetActive(false);
        m_level.gameObject.SetActive(false);
        m_name.gameObject.SetActive(false);
        m_vipLevel.gameObject.SetActive(false);
        m_loginTimeTip.gameObject.SetActive(false);
        m_loginTime.gameObject.SetActive(false);
        m_exchangeRoseTip.gameObject.SetActive(false);
        m_exchangeRoseNum.gameObject.SetActive(false);
    }

    /// <summary>
    /// Overwrites only the count label and leaves the caption and visibility as showHaveFriend set
    /// them.
    /// </summary>
    public void setExchangeRoseNum(int num)
    {
        m_exchangeRoseNum.text = num.ToString();
    }

    /// <summary>
    /// 通过小时及返回文字
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    private string getLoginTimeTextByTime(int time)
    {
        // Under 24 hours gives "N小时内". Otherwise whole days come from integer division, so 47
        // hours reads as 1 day and 191 hours still reads as 7 days. At 192 hours the result is 8,
        // which falls to "一周以上". Negative input lands in the first branch.
        if (time < 24)
        {
            return time.ToString() + "小时内";
        }
        else if (time >= 24 && time / 24 <= 7)
        {
            return (time / 24).ToString() + "天内";
        }
        else
        {
            return "一周以上";
        }
    }
}
