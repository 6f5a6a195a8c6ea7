/*
 * Fills a small pet icon from an icon id, a level and a family. A level or family of -1 hides the
 * level badge or the family background.
 */
using UnityEngine;

public class IconNode : MonoBehaviour 
{
    public UISprite bg_frame;
    public UISprite bg_plantFamily;
    public UIIconManager iconScript;
    public UILabel lv;
    public UISprite lvBg;

    public void initIconNode(int iconId, int level , int familyId)
    {
        iconScript.ShowIconByIconId(Globe.ICON_TYPE.ICON_TYPE_ITEM, iconId);

        // With -1 the level badge is hidden and the label text is left unchanged.
        if (level == -1)
        {
            lvBg.gameObject.SetActive(false);
        }
        else
        {
            lv.text = level.ToString();
        }

        if (familyId == -1)
        {
            bg_plantFamily.gameObject.SetActive(false);
        }
        else
        {
            // The family background is re-enabled here because an earlier -1 call may have hidden
            // it.
            bg_plantFamily.spriteName = CommonFunc.GetPlantFamilyBg(familyId);
            bg_plantFamily.gameObject.SetActive(true);
        }
    }
}
