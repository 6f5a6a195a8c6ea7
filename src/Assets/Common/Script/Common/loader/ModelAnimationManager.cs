/*
 * Plays the legacy Animation clips idle, attack, defense, dead and skill on this object. Around
 * each clip it switches matching groups of effect objects on and off, reading them from a
 * PlantAnimation component on the same object. playAnimation and playAnimationWithDelay return the
 * clip length so callers can time what follows. Attack and skill effects are turned off by timed
 * coroutines; the other groups are turned off by later calls that clear them. Awake must have
 * found PlantAnimation before any play call, and each clip name must exist on the Animation
 * component.
 */
using UnityEngine;
using System.Collections;

public class ModelAnimationManager : MonoBehaviour
{

    /// <summary>
    /// Supplies the effect object arrays and sound ids; it is cached once in Awake.
    /// </summary>
    private PlantAnimation m_PlantAnimation;

    private float m_attackAnimationLen;
    private float m_skillAnimationLen;
    void Awake()
    {
        m_PlantAnimation = GetComponent<PlantAnimation>();
    }

    public PlantAnimation getPlantAnimation()
    {
        return m_PlantAnimation;
    }

    IEnumerator deactiveAttackObjects()
    {
        // Effects stay on one second past the clip, so a 0.8 s attack clip turns them off 1.8 s
        // after it started.
        yield return new WaitForSeconds(1 + m_attackAnimationLen);
        deactiveObjects(m_PlantAnimation.Attack_Effect_Objects);
    }
    IEnumerator deactiveSkillObjects()
    {
        yield return new WaitForSeconds(1 + m_skillAnimationLen);
        deactiveObjects(m_PlantAnimation.Skill_Effect_Objects);
    }

    IEnumerator delayPlayAnimation(BattleConfig.CharacterAnimation playanimation, float delay)
    {
        yield return new WaitForSeconds(delay);
        playAnimation(playanimation);
    }

    public float playAnimation(BattleConfig.CharacterAnimation playanimation)
    {
        float animationLength = 0;
        switch (playanimation)
        {
            // Idle turns off every effect group, including lingering attack and skill effects,
            // before enabling the idle effects.
            case BattleConfig.CharacterAnimation.Idel:
                deactiveAllObjects(BattleConfig.CharacterAnimation.All);
                deactiveAllObjects(BattleConfig.CharacterAnimation.Idel);
                activeObjects(m_PlantAnimation.Idle_Effect_Objects);
                animationLength = animation["idle"].length;
                animation.Play("idle");
                break;
            case BattleConfig.CharacterAnimation.Attack:
                // The string forms of StartCoroutine and StopCoroutine go together, because only a
                // coroutine started by name can be stopped by name. Replaying attack therefore
                // cancels the earlier timer, and the effects stay on for the new clip.
                StopCoroutine("deactiveAttackObjects");
                activeObjects(m_PlantAnimation.Attack_Effect_Objects);
                animationLength = animation["attack"].length;
                animation.Play("attack");
                SoundPlayer.getInstance().playSoundEffectById(this.m_PlantAnimation.Sound_Attack_Id);
                // Stored before the coroutine starts, because deactiveAttackObjects reads it for
                // its wait.
                m_attackAnimationLen = animationLength;
                StartCoroutine("deactiveAttackObjects");
                break;
            case BattleConfig.CharacterAnimation.Defense:
                // Resets only this clip's own effect group; effects of other groups are left as
                // they are.
                deactiveAllObjects(playanimation);
                activeObjects(m_PlantAnimation.Defense_Effect_Objects);
                animationLength = animation["defense"].length;
                animation.Play("defense");
                break;
            case BattleConfig.CharacterAnimation.Dead:
                deactiveAllObjects(playanimation);
                activeObjects(m_PlantAnimation.Dead_Effect_Objects);
                animationLength = animation["dead"].length;
                animation.Play("dead");
                SoundPlayer.getInstance().playSoundEffectById(this.m_PlantAnimation.Sound_Dead_Id);
                break;
            // Skill follows the same timer pattern as attack but plays no sound.
            case BattleConfig.CharacterAnimation.Skill:
                StopCoroutine("deactiveSkillObjects");
                activeObjects(m_PlantAnimation.Skill_Effect_Objects);
                animationLength = animation["skill"].length;
                animation.Play("skill");
                {
                    m_skillAnimationLen = animationLength;
                    StartCoroutine("deactiveSkillObjects");
                }
                break;
        }
        // Any other value, including All, plays nothing and returns 0.
        return animationLength;
    }

    public float playAnimationWithDelay(BattleConfig.CharacterAnimation playanimation, float delay)
    {
        StartCoroutine(delayPlayAnimation(playanimation, delay));
        // Returns at once with the clip length alone. The delay is not added, so the caller must
        // add it to know when the clip ends.
        return getAnimationTime(playanimation);
    }

    /// <summary>
    /// Uses the same clip-name mapping as playAnimation, without playing anything or touching
    /// effects.
    /// </summary>
    private float getAnimationTime(BattleConfig.CharacterAnimation playAnimation)
    {
        float animaLength = 0;
        switch (playAnimation)
        {
            case BattleConfig.CharacterAnimation.Idel:
                animaLength = animation["idle"].length;
                break;
            case BattleConfig.CharacterAnimation.Attack:
                animaLength = animation["attack"].length;
                break;
            case BattleConfig.CharacterAnimation.Defense:
                animaLength = animation["defense"].length;
                break;
            case BattleConfig.CharacterAnimation.Dead:
                animaLength = animation["dead"].length;
                break;
            case BattleConfig.CharacterAnimation.Skill:
                animaLength = animation["skill"].length;
                break;
        }
        return animaLength;
    }

    public void stopAnimation()
    {
        deactiveAllObjects(BattleConfig.CharacterAnimation.All);
        animation.Stop();
    }

    /// <summary>
    /// All clears all five groups; any other value clears only its own group.
    /// </summary>
    public void deactiveAllObjects(BattleConfig.CharacterAnimation playanimation)
    {
        if (playanimation == BattleConfig.CharacterAnimation.All)
        {
            deactiveObjects(m_PlantAnimation.Idle_Effect_Objects);
            deactiveObjects(m_PlantAnimation.Attack_Effect_Objects);
            deactiveObjects(m_PlantAnimation.Defense_Effect_Objects);
            deactiveObjects(m_PlantAnimation.Dead_Effect_Objects);
            deactiveObjects(m_PlantAnimation.Skill_Effect_Objects);
        }
        else if (playanimation == BattleConfig.CharacterAnimation.Idel)
        {
            deactiveObjects(m_PlantAnimation.Idle_Effect_Objects);
        }
        else if (playanimation == BattleConfig.CharacterAnimation.Attack)
        {
            deactiveObjects(m_PlantAnimation.Attack_Effect_Objects);
        }
        else if (playanimation == BattleConfig.CharacterAnimation.Defense)
        {
            deactiveObjects(m_PlantAnimation.Defense_Effect_Objects);
        }
        else if (playanimation == BattleConfig.CharacterAnimation.Dead)
        {
            deactiveObjects(m_PlantAnimation.Dead_Effect_Objects);
        }
        else if (playanimation == BattleConfig.CharacterAnimation.Skill)
        {
            deactiveObjects(m_PlantAnimation.Skill_Effect_Objects);
        }
    }

    private void activeObjects(GameObject[] objList)
    {
        // Null or empty arrays are skipped, so a PlantAnimation may have no effects for a clip.
        if (objList != null && objList.Length > 0)
        {
            foreach (GameObject obj in objList)
            {
                obj.SetActive(true);
            }
        }
    }

    private void deactiveObjects(GameObject[] objList)
    {
        if (objList != null && objList.Length > 0)
        {
            foreach (GameObject obj in objList)
            {
                obj.SetActive(false);
            }
        }
    }
}
