/*
 * Fills a two-column comparison panel with a pair of plants and then makes the panel visible. Each
 * half gets the same fields from its own plant. initEvolutionResult does all the filling in one
 * pass and ends by calling showSelf. OnExit only hides the panel, so the labels keep the last
 * pair's values until the next call overwrites them. Both icon parents must already hold a loaded
 * cell at child index 0, because that icon is reused rather than created here.
 */
using UnityEngine;

public class ManageEvolutionResult : MonoBehaviour
{
    public Transform L_plantIconParent;
    public UILabel L_damageTypeName;
    public UILabel L_plantName;
    public UILabel L_plantFamily;
    public UILabel L_plantAttackType;
    public UILabel L_Hp;
    public UILabel L_Attack;
    public UILabel L_Defence;
    public UILabel L_Parry;
    public UILabel L_mDefence;
    public UILabel L_mParry;
    public UILabel L_Crit;

    public Transform R_plantIconParent;
    public UILabel R_damageTypeName;
    public UILabel R_plantName;
    public UILabel R_plantFamily;
    public UILabel R_plantAttackType;
    public UILabel R_Hp;
    public UILabel R_Attack;
    public UILabel R_Defence;
    public UILabel R_Parry;
    public UILabel R_mDefence;
    public UILabel R_mParry;
    public UILabel R_Crit;

    public void initEvolutionResult(user_plant leftPlant, user_plant rightPlant)
    {
        SoundPlayer.getInstance().playSoundEffectById(16);
        // left
        GameObject l_Cell = L_plantIconParent.GetChild(0).gameObject;    //获取加载的cell
        //以下部分写cell的具体内容，你可以根据需要自己定义。
        IconNode l_iconNode = l_Cell.GetComponent<IconNode>();
        // The existing icon cell is re-initialised with icon id, level and family, so no new
        // GameObject is created each time a result is shown.
        l_iconNode.initIconNode(
            leftPlant.plantInfo.plantIconId, 
            leftPlant.plantInfo.plantLevel, 
            leftPlant.plantDetail.family);

        L_plantName.text = leftPlant.plantInfo.nickName;
        L_plantFamily.text =
            CommonFunc.GetPlantFamilyTextByFamily(leftPlant.plantDetail.family);
        // The attack-type text gets a fixed suffix appended, unlike the family and damage-type
        // labels, which are used as returned.
        L_plantAttackType.text = 
            CommonFunc.GetPlantAttackTypeTextByAttackType(
                leftPlant.plantDetail.attact_type) + "攻击";
        L_damageTypeName.text = 
            CommonFunc.getPlantDamageTypeName(leftPlant.plantDetail.attack_attibute);

        PlantPropertyInfo LPlantPropertyInfo = leftPlant.plantInfo.plantPropertyInfo;
        L_Hp.text = LPlantPropertyInfo.plantHp.ToString();
        L_Attack.text = LPlantPropertyInfo.plantAttack.ToString();
        L_Defence.text = LPlantPropertyInfo.plantPhysicalDefence.ToString();
        L_mDefence.text = LPlantPropertyInfo.plantMagicDefence.ToString();
        // Probabilities are held as fractions and shown as percentages by multiplying by 100 and
        // concatenating "%", so a fraction of 0.5 becomes "50%"; no rounding or format string is
        // applied.
        L_Crit.text = LPlantPropertyInfo.critProbability * 100 + "%"; ;
        L_Parry.text = LPlantPropertyInfo.physicalParryProbability * 100 + "%";
        L_mParry.text = LPlantPropertyInfo.magicParryProbability * 100 + "%";

        // right
        GameObject r_Cell = R_plantIconParent.GetChild(0).gameObject;    //获取加载的cell
        //以下部分写cell的具体内容，你可以根据需要自己定义。
        IconNode r_iconNode = r_Cell.GetComponent<IconNode>();
        r_iconNode.initIconNode(
            rightPlant.plantInfo.plantIconId, 
            rightPlant.plantInfo.plantLevel, 
            rightPlant.plantDetail.family);
        R_plantName.text = rightPlant.plantInfo.nickName;
        R_plantFamily.text =
            CommonFunc.GetPlantFamilyTextByFamily(rightPlant.plantDetail.family);
        R_plantAttackType.text = 
            CommonFunc.GetPlantAttackTypeTextByAttackType(
                rightPlant.plantDetail.attact_type) + "攻击";
        R_damageTypeName.text = 
            CommonFunc.getPlantDamageTypeName(rightPlant.plantDetail.attack_attibute);

        // The right column repeats the left column's mapping field for field, taking every value
        // from the second plant.
        PlantPropertyInfo RPlantPropertyInfo = rightPlant.plantInfo.plantPropertyInfo;
        R_Hp.text = RPlantPropertyInfo.plantHp.ToString();
        R_Attack.text = RPlantPropertyInfo.plantAttack.ToString();
        R_Defence.text = RPlantPropertyInfo.plantPhysicalDefence.ToString();
        R_mDefence.text = RPlantPropertyInfo.plantMagicDefence.ToString();
        R_Crit.text = RPlantPropertyInfo.critProbability * 100 + "%";
        R_Parry.text = RPlantPropertyInfo.physicalParryProbability * 100 + "%";
        R_mParry.text = RPlantPropertyInfo.magicParryProbability * 100 + "%";

        showSelf();
    }

    public void showSelf() {
        gameObject.SetActive(true);
    }

    public void hideSelf()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides the panel through hideSelf without clearing labels or the icon, so reactivating it
    /// with showSelf alone shows the previous pair.
    /// </summary>
    void OnExit(){
        hideSelf();
    }

}
