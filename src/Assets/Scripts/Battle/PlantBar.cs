/*
 * Bar above a unit. initPlantBar sets the maximum and current values of the HP and rage progress
 * bars and picks the family icon from the family and advance level. The set methods change only
 * the current value.
 */
using UnityEngine;

public class PlantBar : MonoBehaviour {

    public TweenerProgress HP_Bar;
    public TweenerProgress Rage_Bar;
    public UISprite Family_Icon;
    public void initPlantBar(int hp, int maxHp, int rage, int maxRage, int family,int advanceNum)
    {
        HP_Bar.initProgress(maxHp, hp);
        Rage_Bar.initProgress(maxRage, rage);      
        Family_Icon.spriteName = CommonFunc.GetPlantFamilyIcon(family,advanceNum);
    }

    public void setPlantHp(int hp)
    {
        HP_Bar.setValue(hp);
    }

    public void setPlantRage(int rage)
    {
        Rage_Bar.setValue(rage);
    }


}
