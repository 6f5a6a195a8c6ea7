/*
 * Fills one row of the announcement list from an Announcement and then resizes the row's
 * background to fit the text. showInfo picks one of two layouts by type, writes the text that
 * layout uses, and blanks the text the other layout uses. It ends with setBgSize, which measures
 * the filled content.
 */
using UnityEngine;

public class AnnouncementItem : MonoBehaviour {
    public Transform    m_content;

    public GameObject   m_activityContent;
    public GameObject   m_updateContent;

    public UILabel      m_activityTimeContent;
    public UILabel      m_activityDetailContent;
    public UILabel      m_updateDetailContent;

    public Transform    m_bg;
    public UILabel      m_idx;

    private Announcement m_announcement;

    public void showInfo(int idx, int type, Announcement announcement){
        m_announcement = announcement;
        // The row number shown is 1-based: index 0 displays "1".
        m_idx.text = (idx+1).ToString();
        // Type 1 uses the activity layout and type 2 the update layout. Any other value leaves
        // both layouts and their labels as they were and only resizes the background.
        switch(type){
            case 1:
                showActivityStyle();
                showActivityContent();
                break;
            case 2:
                showUpdateStyle();
                showUpdateContent();
                break;
        }
        setBgSize();
    }

    private void showActivityStyle(){
        m_activityContent.SetActive(true);
        m_updateContent.SetActive(false);
    }

    private void showActivityContent(){
        m_activityTimeContent.text = m_announcement.timeShow;
        m_activityDetailContent.text = m_announcement.content;
        m_updateDetailContent.text = string.Empty;
    }

    private void showUpdateStyle(){
        m_activityContent.SetActive(false);
        m_updateContent.SetActive(true);
    }

    private void showUpdateContent(){
        m_activityTimeContent.text = string.Empty;
        m_activityDetailContent.text = string.Empty;
        m_updateDetailContent.text = m_announcement.content;
    }

    /// <summary>
    /// Measures the content while the row's grandparent is active, then restores that object's
    /// earlier active state. The background's y scale becomes the measured height plus 18, and x
    /// and z are kept. For example, content bounds of 100 at scale 1 give a background height of
    /// 118.
    /// </summary>
    private void setBgSize(){
        bool oldDisplayStatus = transform.parent.parent.gameObject.activeSelf;

        if (!oldDisplayStatus) {
            transform.parent.parent.gameObject.SetActive(true);
        }
        Bounds bds = NGUIMath.CalculateRelativeWidgetBounds(m_content);
        float height = bds.size.y*m_content.localScale.y;
        height += 18;

        m_bg.localScale = new Vector3(m_bg.localScale.x, height, m_bg.localScale.z);

        if (!oldDisplayStatus) {
            transform.parent.parent.gameObject.SetActive(false);
        }
    }

}
