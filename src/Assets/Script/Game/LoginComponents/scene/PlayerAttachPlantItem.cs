/*
 * Controls one card of the attached-plant picker: it fills labels from a PlayerAttachPlant, loads
 * the plant model when its layer asks, and shows a selected or dimmed look. Update polls until the
 * model object appears under ManagePlantModel, then sets loadedModel, which PlayerAttachPlantLayer
 * watches before loading the next card. While the card is selected, a coroutine loop plays idle
 * for three idle lengths and then attack, with doNotPlay gating each restart.
 */
using UnityEngine;
using System.Collections;

public class PlayerAttachPlantItem : MonoBehaviour 
{
    public PlayerAttachPlantLayer m_playerAttachPlantLayer;
    public GameObject m_notSelectMask;

    [HideInInspector]
    public bool loadedModel = false;
    private bool inited = false;
    public ManagePlantModel m_managePlantModel;
    private GameObject m_modelObj;
    private ModelAnimationManager m_modelAnimationManager;
    /// <summary>
    /// Read by Update to decide whether the animation loop may restart.
    /// </summary>
    private bool selected = false;

    private float randomTime = 0;

    /// <summary>
    /// Set by showInfo and used both to load the model and to find its clone by name, so showInfo
    /// must run before loadModel.
    /// </summary>
    private int plantid;

    public int idx;
    
    // ui
    public UILabel m_level;
    public UILabel m_name;
    public UISprite m_nameBg;
    public UILabel m_familyName;
    public UISprite m_familyIcon;
    public UILabel m_typeName;
    public UISprite m_typeIcon;

    private Color nameSelectColor = new Color(1,1,1,1);
    private Color nameNotSelectColor = new Color(0.5f,0.5f,0.5f,1);

    private Color nameBgSelectColor = new Color(1,0,0,1);
    private Color nameBgNotSelectColor = new Color(0.5f,0,0,1);

    public void showInfo(PlayerAttachPlant plant)
    {
        notBeSelected();
        plantid = plant.plantId;
        m_level.text = "LV."+plant.plantLevel;
        m_name.text = plant.plantName;
        m_familyName.text = CommonFunc.GetPlantFamilyTextByFamily(plant.family);
        m_familyName.color = CommonFunc.GetPlantFamilyColor(plant.family);
        m_familyIcon.spriteName = CommonFunc.GetPlantFamilyIcon(plant.family, plant.advanceNum);
        // The attack type comes from the static plant data for plantId, not from the response.
        int attackType = PersistenceGameData.GetInstance().GetPlantById(plant.plantId).attact_type;
        m_typeName.text = CommonFunc.GetPlantAttackTypeTextByAttackType(attackType);
        m_typeIcon.spriteName = CommonFunc.GetAttackTypeIcon(attackType);
    }

    public void loadModel()
    {
        // The second argument grows by 4000 per card index, so idx 0 gives 12000 and idx 2 gives
        // 20000.
        m_managePlantModel.initPlantModel(plantid, 12000+idx*4000);   
    }

    /// <summary>
    /// Starts true so no loop runs before selection. playAttackAnimation clears it when an attack
    /// ends, and Update sets it again when it starts the next round.
    /// </summary>
    bool doNotPlay = true;
    void Update()
    {
        if (m_playerAttachPlantLayer.startLoadModel)
        {
            if (!loadedModel)
                if (m_managePlantModel.transform.FindChild(plantid+"(Clone)") != null || m_managePlantModel.transform.FindChild("default(Clone)") != null)
                {
                    if (m_managePlantModel.transform.FindChild(plantid+"(Clone)") != null)
                        m_modelObj = m_managePlantModel.transform.FindChild(plantid+"(Clone)").gameObject;
                    if (m_managePlantModel.transform.FindChild("default(Clone)") != null)
                        m_modelObj = m_managePlantModel.transform.FindChild("default(Clone)").gameObject;
                    m_modelAnimationManager = m_modelObj.GetComponent<ModelAnimationManager>();
                    loadedModel = true;
                }

            if (loadedModel && !inited)
            {
                // The first update after the model appears reapplies the unselected state, because
                // the notBeSelected call in showInfo ran before any model existed and could not
                // set the idle animation.
                notBeSelected();
                inited = true;
            }

		    if (loadedModel && inited && selected && !doNotPlay)
		    {
                doNotPlay = true;
                StartCoroutine(playAllAnimation());
		    }
        }
    }

    IEnumerator playAllAnimation()
    {
        float time = m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Idel);
        // Waits three idle lengths plus randomTime, which stays 0 here; a 1.5 s idle gives 4.5 s
        // before the attack.
        yield return new WaitForSeconds(time*3+randomTime);
        StartCoroutine(playAttackAnimation());
    }

    IEnumerator playAttackAnimation()
    {
        float time = m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Attack);
        yield return new WaitForSeconds(time);
        doNotPlay = false;
    }

    public void beSelected()
    {
        selected = true;
        // Disabling the collider keeps the selected card from taking clicks until it is
        // deselected.
        gameObject.GetComponent<BoxCollider>().enabled = false;
        // Without a loaded model no animation plays, but the mask and colors still change.
        if (m_modelObj != null)
            StartCoroutine(playAttackAnimation());
        if (m_notSelectMask.activeSelf)
            m_notSelectMask.SetActive(false);

        m_name.color = nameSelectColor;
        m_nameBg.color = nameBgSelectColor;
    }

    public void notBeSelected()
    {
        selected = false;
        gameObject.GetComponent<BoxCollider>().enabled = true;
        if (m_modelObj != null)
        {
            // Stopping all coroutines ends any running idle or attack round before the idle
            // animation is set.
            StopAllCoroutines();
            m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Idel);
        }
        if (!m_notSelectMask.activeSelf)
            m_notSelectMask.SetActive(true);

        m_name.color = nameNotSelectColor;
        m_nameBg.color = nameBgNotSelectColor;
    }

    void pressed()
    {
        // Both pressed and release tween the mask's parent over 0.2 s, up to a scale of 1.05 and
        // back to 1.
        Vector3 target = new Vector3(1.05F, 1.05F, 1.05F);
        TweenScale.Begin(m_notSelectMask.transform.parent.gameObject, 0.2f, target).method = UITweener.Method.EaseInOut;
    }
 
    void release()
    {
        Vector3 target = new Vector3(1, 1, 1);
        TweenScale.Begin(m_notSelectMask.transform.parent.gameObject, 0.2f, target).method = UITweener.Method.EaseInOut;
    }

    public void hideSelf()
    {
        // Both the mask's parent and this object are hidden, so the whole card disappears.
        m_notSelectMask.transform.parent.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }
}
