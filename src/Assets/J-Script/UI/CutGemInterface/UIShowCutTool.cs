/*
 * Shows the five cut-type sprites and their labels, and keeps the sprite of the current cut type
 * pulsing in an endless scale loop. Start saves every sprite's original scale, reads the current
 * type from UICutGemDataManager and subscribes ReflashCutTool so the pulse moves whenever that
 * type changes. ShowCut and ShowDiamondCut run a short one-shot cut effect over a chosen sprite.
 * Cut types are 1-based, so type n uses list index n - 1. Both coroutines are started by name,
 * which is what lets StopCoroutine with the same string cancel them.
 */
using TaltaNex.Network;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UIShowCutTool : MonoBehaviour
{
    //五种切割类型的标签
    public List<UILabel> m_cutToolLabelList;

    public List<UISprite> m_cutOriginalTypeSpriteList;
    public int m_currentType;

    public int m_cutAnimPos;

    public GameObject m_CutAnimPrefab;

    /// <summary>
    /// Parallel to m_cutOriginalTypeSpriteList. Every scale target is a multiple of these saved
    /// values, so repeated pulses never compound.
    /// </summary>
    private List<Vector3> m_OriginalScale = new List<Vector3>();

    void Start()
    {
        for (int i = 0; i < m_cutOriginalTypeSpriteList.Count;i++ )
        {
            m_OriginalScale.Add(m_cutOriginalTypeSpriteList[i].transform.localScale);
        }

        m_currentType = UICutGemDataManager.GetInstance().GetCurrentCutType();
        SetOriginalGemType();

        UICutGemDataManager.GetInstance().AddNotify(new DataChangeNotify(ReflashCutTool));

        List<cap_original_gem> cutGemInfoList = PersistenceGameData.GetInstance().GetCutGemInfoList();
        // Labels are filled only when the table has exactly five rows. With any other count, all
        // five labels keep their prefab text.
        if (cutGemInfoList.Count == 5)
        {
            for (int i = 0; i< cutGemInfoList.Count; i++)
            {
                m_cutToolLabelList[i].text = cutGemInfoList[i].original_gem_name;
            }
        }
        else
        {
            Debug.LogError("cutGemInfoList is not 5");
        }
    }

    private void ReflashCutTool()
    {
        m_currentType = UICutGemDataManager.GetInstance().GetCurrentCutType();
        SetOriginalGemType();
    }

    void OnDestroy()
    {
        UICutGemDataManager.GetInstance().RemoveNotify(new DataChangeNotify(ReflashCutTool));
    }

    IEnumerator PlayOriginalGemAnim()
    {      
        while (true)
        {
            // Type 3 uses index 2. One cycle grows to 1.3x in 0.3s, swings 1.15x↔1.4x three times
            // at 0.1s per step, then returns to 1x in 0.4s: 0.3 + 0.6 + 0.4 = 1.3s per loop.
            Vector3 oldScale = m_OriginalScale[m_currentType - 1];

            iTween.ScaleTo(m_cutOriginalTypeSpriteList[m_currentType - 1].gameObject, new Vector3(1.3f * oldScale.x, 1.3f * oldScale.y, 1), 0.3f);
            yield return new WaitForSeconds(0.3f);
            for (int j = 0; j < 3; j++)
            {
                iTween.ScaleTo(m_cutOriginalTypeSpriteList[m_currentType - 1].gameObject, new Vector3(1.15f * oldScale.x, 1.15f * oldScale.y, 1), 0.1f);
                yield return new WaitForSeconds(0.1f);
                iTween.ScaleTo(m_cutOriginalTypeSpriteList[m_currentType - 1].gameObject, new Vector3(1.4f * oldScale.x, 1.4f * oldScale.y, 1), 0.1f);
                yield return new WaitForSeconds(0.1f);
            }
            iTween.ScaleTo(m_cutOriginalTypeSpriteList[m_currentType - 1].gameObject, new Vector3(1 * oldScale.x, 1 * oldScale.y, 1), 0.4f);
            yield return new WaitForSeconds(0.4f);
        }

    }

    private void SetOriginalGemType()
    {
        // Stopping first ensures only one pulse loop runs, so a type change does not leave two
        // sprites animating.
        StopCoroutine("PlayOriginalGemAnim");

        StartCoroutine("PlayOriginalGemAnim");
    }

    IEnumerator ShowCutAnim()
    {
        // This stops the pulse, and nothing in this coroutine starts it again. It resumes only the
        // next time SetOriginalGemType runs.
        StopCoroutine("PlayOriginalGemAnim");

        yield return new WaitForSeconds(0.1f);
        Transform cutAnimPosOriginalTypeSprite = m_cutOriginalTypeSpriteList[m_cutAnimPos - 1].transform;
        // The sprite at the cut position jumps straight to 1.4x its saved scale. If the pulse was
        // on another sprite, that one is put back to its saved scale below, so only one sprite
        // stays enlarged.
        cutAnimPosOriginalTypeSprite.localScale = m_OriginalScale[m_cutAnimPos - 1] * 1.4f;

        if (m_cutAnimPos != m_currentType)
        {
            m_cutOriginalTypeSpriteList[m_currentType - 1].transform.localScale = m_OriginalScale[m_currentType- 1];
        }

        // The effect is parented next to the target sprite, pushed to z -100 and scaled 30x. The
        // sprite is restored 0.4s later and the effect is destroyed 0.2s after that, about 0.7s
        // after the call in all.
        GameObject cutAnim = CommonFunc.CreateGameObject(cutAnimPosOriginalTypeSprite.parent.gameObject, m_CutAnimPrefab);
        cutAnim.transform.localPosition = new Vector3(0, 0, -100);
        cutAnim.transform.localScale = new Vector3(30, 30, 1);

        yield return new WaitForSeconds(0.4f);
        cutAnimPosOriginalTypeSprite.localScale = m_OriginalScale[m_cutAnimPos - 1];

        yield return new WaitForSeconds(0.2f);
        Destroy(cutAnim);
    }

    public void ShowDiamondCut()
    {
        // Uses the sprite position given by UICutGemDataManager.CUT_TYPE_MAGIC, whatever the
        // current type is.
        m_cutAnimPos = UICutGemDataManager.CUT_TYPE_MAGIC;
        StartCoroutine("ShowCutAnim");
    }

    public void ShowCut()
    {
        m_cutAnimPos = m_currentType;
        StartCoroutine("ShowCutAnim");
    }
 
}
