/*
 * Plays out one battle action for the NPC this component sits on, as a coroutine that steps
 * through movement, animations, a spawned effect model, HP and rage changes and a battle-log line.
 * normalAttack and skillAttack both look up their targets from BattleInfo through BattleProcess
 * and wait on animation lengths between steps. Each then applies deltas to the attacker and to
 * every target, and starts showDefence, showDead and ClearDeadNPC as separate coroutines that hide
 * dead NPCs. getHpStr and getBuffStr build the log text from the same deltas and buffs. The effect
 * from skillAttack is kept in m_skillObject, so HideSkillObject, called for a dead NPC, can switch
 * off the effect that NPC cast.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BattleAction : MonoBehaviour
{
    /// <summary>
    /// Effect object from the latest skillAttack on this NPC; each call overwrites it, and other
    /// BattleAction instances read it through HideSkillObject.
    /// </summary>
    GameObject m_skillObject;

    //normal attack
    public IEnumerator normalAttack(BattleInfo actionInfo, BattleUI ui)
    {
        // The acting NPC is the BattleNPC on this same GameObject. affectNpcList is filled in the
        // order of affectTargetNpcList, so index i in both lists refers to the same target, which
        // the HP loop later depends on.
        BattleNPC attackeNpc = this.gameObject.GetComponent<BattleNPC>();
        List<BattleNPC> affectNpcList = new List<BattleNPC>();
        for (int i = 0; i < actionInfo.affectTargetNpcList.Count; i++)
        {
            affectNpcList.Add(BattleProcess.getInstance().getBattleNpc(actionInfo.affectTargetNpcList[i].playerInfoId, actionInfo.affectTargetNpcList[i].npcPos));
        }

        // Only attack type 1 walks up to the target; every other type attacks from where it stands
        // and skips the return move too.
        bool meleeAttack = true;
        if (attackeNpc.getAttackType() != 1)
        {
            meleeAttack = false;
        }

        Vector3 attackOldPos = attackeNpc.gameObject.transform.position;
        if (meleeAttack)
        {
            // The attacker stops 2 units short of the first target, on the side facing it; e.g. a
            // target at x = -4 owned by the left player gives x = -2. The move takes 0.2 s and the
            // 0.3 s wait lets it finish before the attack animation starts.
            Vector3 attackNewPos = affectNpcList[0].gameObject.transform.position;
            if (BattleProcess.getInstance().isLeftPlayer(actionInfo.affectTargetNpcList[0].playerInfoId))
            {
                attackNewPos.x += 2;
            }
            else
            {
                attackNewPos.x -= 2;
            }
            iTween.MoveTo(attackeNpc.gameObject, attackNewPos, 0.2f);
            yield return new WaitForSeconds(0.3f);
           
        }

        // time1 is the full attack animation length. Only the prelude is waited here, and the rest
        // (time1 minus prelude) is waited after the hit; e.g. 1.2 s with a 0.4 s prelude waits 0.4
        // s now and 0.8 s later.
        float time1 = attackeNpc.getAnimationManager().playAnimation(BattleConfig.CharacterAnimation.Attack);
        yield return new WaitForSeconds(attackeNpc.getAnimationManager().getPlantAnimation().Attack_Prelude);

        GameObject skillObject = null;
        // A normal attack shows an effect and writes a log line only when the attacker has a skill
        // to show, and only the first one is used. With none, the hit lands right after the
        // prelude.
        if (actionInfo.attacker.showSkillList.Count > 0)
        {
            ModelLoader loader = new ModelLoader(actionInfo.attacker.showSkillList[0].skillId);
            yield return StartCoroutine(loader.createGameObject());
            skillObject = loader.getGameObject();
            // The effect is placed on the first target and turned about Y by 90 degrees for a
            // left-side attacker or 270 for a right-side one, so it faces opposite ways for the
            // two sides.
            skillObject.transform.position = affectNpcList[0].gameObject.transform.position;
            if (attackeNpc.getSide() == BattleConfig.BattleSide.LeftSide)
            {
                skillObject.transform.Rotate(new Vector3(0, 1, 0), 90);
            }
            else
            {
                skillObject.transform.Rotate(new Vector3(0, 1, 0), 270);
            }
            BattleSkill skill = skillObject.AddComponent<BattleSkill>();

            // showSkillObject runs alongside and destroys the effect when its animation ends. This
            // coroutine waits the same Animation_Length at the end of the block before applying
            // damage.
            StartCoroutine(showSkillObject(skill));

            //战斗log
            SkillTarget skillTarget = BattleProcess.getInstance().getSkillTarget(actionInfo.attacker.showSkillList[0].skillId);
            string log = string.Empty;
            // The log opens with a red enemy tag or a green own-side tag in NGUI colour markup,
            // then the attacker's name in green.
            if (BattleProcess.getInstance().isMySelf(attackeNpc.getPlayerInfoId()) == false)
            {
                log += "[ff0000]【敌方】[-]";
            }
            else
            {
                log += "[00ff00]【我方】[-]";
            }

            log += "[00ff00]" + attackeNpc.getNpcName() + "[-]" + StringInfo.getString(StringInfo.STR_PKLOG_TRIGGER_SKILL) + skillTarget.skillName;
            string hpStr = getHpStr(skillTarget, actionInfo);
            if (hpStr != null && hpStr.Length > 0)
            {
                log = log + "，" + hpStr;
            }

            // Attacker buffs take precedence: the buff list on actionInfo is written only when the
            // attacker has none, so the two are never logged together.
            if (actionInfo.attacker.buffList.Count > 0) //主动方的Buff
            {
                foreach (SkillBuffEffect buff in actionInfo.attacker.buffList)
                {
                    string buffStr = getBuffStr(buff);
                    log = log + "，" + buffStr;
                }
            }
            else if (actionInfo.buffList.Count > 0)  //被动方的Buff
            {
                foreach (SkillBuffEffect buff in actionInfo.buffList)
                {
                    string buffStr = getBuffStr(buff);
                    log = log + "，" + buffStr;
                }
            }

            ui.addBattleLog(log); //显示战斗log

            yield return new WaitForSeconds(skill.getSkillAnimation().Animation_Length);
        }

        //被击打的角色执行动作播放，先减血
        //减掉自己的血
        attackeNpc.affectHpAndRage(actionInfo.attacker.deltaAffectList);
        // Deltas go to the attacker first and then to each target by matching index. This happens
        // before any defence or death animation starts, so those coroutines see the new HP.
        for (int i = 0; i < affectNpcList.Count; i++)
        {
            affectNpcList[i].affectHpAndRage(actionInfo.affectTargetNpcList[i].deltaAffectList);
        }

        foreach (BattleNPC defenceNpc in affectNpcList) //防御方都需要播放防御动作
        {
            StartCoroutine(showDefence(defenceNpc));
        }

        // Waits the part of time1 after the prelude, whatever the effect wait above took.
        yield return new WaitForSeconds(time1 - attackeNpc.getAnimationManager().getPlantAnimation().Attack_Prelude);

        // An attacker whose own deltas brought it to zero HP or below plays its death. Otherwise
        // it goes idle, and a melee attacker moves back to the position saved before the approach.
        if (attackeNpc.getCurrectHp() <= 0)
        {
            StartCoroutine(showDead(attackeNpc));
        }
        else
        {
            attackeNpc.getAnimationManager().playAnimation(BattleConfig.CharacterAnimation.Idel);
            if (meleeAttack)
            {
                iTween.MoveTo(attackeNpc.gameObject, attackOldPos, 0.2f);
            }
        }

        yield return new WaitForSeconds(0.3f);

        // Dead NPCs are collected after the 0.3 s return wait. ClearDeadNPC hides them a second
        // time 2.3 s later, together with any effect they cast.
        List<BattleNPC> deadAffectNpcList = GetDeadNpcList(affectNpcList);
        BattleNPC deadAttackeNpc = null;
        if (attackeNpc != null && attackeNpc.getCurrectHp() <= 0)
        {
            deadAttackeNpc = attackeNpc;
        }
        if (deadAffectNpcList.Count != 0 || deadAttackeNpc != null)
        {
            StartCoroutine(ClearDeadNPC(deadAffectNpcList, deadAttackeNpc));
        }
    }

    /// <summary>
    /// Returns, in list order, the NPCs with HP at or below zero; a null list gives an empty list.
    /// </summary>
    private List<BattleNPC> GetDeadNpcList(List<BattleNPC> affectNpcList)
    {
        List<BattleNPC> deadNpcList = new List<BattleNPC>();
        if (affectNpcList != null)
        {
            foreach (BattleNPC defenceNpc in affectNpcList)
            {
                if (defenceNpc.getCurrectHp() <= 0)
                {
                    deadNpcList.Add(defenceNpc);
                }
            }
        }

        return deadNpcList;
    }

    /// <summary>
    /// Unlike normalAttack, a skill never moves the caster, and the effect is loaded first and kept
    /// hidden until the caster's Skill animation has played.
    /// </summary>
    public IEnumerator skillAttack(BattleInfo actionInfo, BattleUI ui, ShowSkill activeSkill)
    {
        SkillTarget skillTarget = BattleProcess.getInstance().getSkillTarget(activeSkill.skillId);

        BattleNPC attackeNpc = this.gameObject.GetComponent<BattleNPC>();
        List<BattleNPC> affectNpcList = new List<BattleNPC>();
        for (int i = 0; i < actionInfo.affectTargetNpcList.Count; i++)
        {
            affectNpcList.Add(BattleProcess.getInstance().getBattleNpc(actionInfo.affectTargetNpcList[i].playerInfoId, actionInfo.affectTargetNpcList[i].npcPos));
        }

        ModelLoader loader = new ModelLoader(activeSkill.skillId);
        yield return StartCoroutine(loader.createGameObject());
        m_skillObject = loader.getGameObject();
        m_skillObject.SetActive(false);

        if (m_skillObject != null)
        {
            //播放动作
            float time1 = attackeNpc.getAnimationManager().playAnimation(BattleConfig.CharacterAnimation.Skill);
            // Waits the whole Skill animation plus 0.1 s, then switches the caster to idle before
            // the effect appears.
            yield return new WaitForSeconds(time1 + 0.1f);

            //播放特效
            //计算出技能释放的位置
            attackeNpc.getAnimationManager().playAnimation(BattleConfig.CharacterAnimation.Idel);
            Vector3 skillPos = calSkillPos(skillTarget, attackeNpc, affectNpcList);
            m_skillObject.transform.position = skillPos;
            if (attackeNpc.getSide() == BattleConfig.BattleSide.LeftSide)
            {
                m_skillObject.transform.Rotate(new Vector3(0, 1, 0), 90);
            }
            else
            {
                m_skillObject.transform.Rotate(new Vector3(0, 1, 0), 270);
            }
            m_skillObject.SetActive(true);

            BattleSkill skill = m_skillObject.AddComponent<BattleSkill>();
            StartCoroutine(showSkillObject(skill));
            // The log and HP changes wait only for the effect's prelude, not its full length;
            // showSkillObject destroys the effect later, when its animation ends.
            yield return new WaitForSeconds(skill.getSkillAnimation().Attack_Prelude);

            //战斗log
            string log = string.Empty;
            if (BattleProcess.getInstance().isMySelf(attackeNpc.getPlayerInfoId()) == false)
            {
                log += "[ff0000]【敌方】[-]";
            }
            else
            {
                log += "[00ff00]【我方】[-]";
            }

            log += "[00ff00]" + attackeNpc.getNpcName() + "[-]" + StringInfo.getString(StringInfo.STR_PKLOG_USE_SKILL) + skillTarget.skillName;
            string hpStr = getHpStr(skillTarget, actionInfo);
            if (hpStr != null && hpStr.Length > 0)
            {
                log = log + "，" + hpStr;
            }
            if (actionInfo.attacker.buffList.Count > 0) //主动方的Buff
            {
                foreach (SkillBuffEffect buff in actionInfo.attacker.buffList)
                {
                    string buffStr = getBuffStr(buff);
                    log = log + "，" + buffStr;
                }
            }
            else if (actionInfo.buffList.Count > 0 && actionInfo.buffList.Count > 0)  //被动方的Buff
            {
                foreach (SkillBuffEffect buff in actionInfo.buffList)
                {
                    string buffStr = getBuffStr(buff);
                    log = log + "，" + buffStr;
                }
            }

            ui.addBattleLog(log); //显示战斗log

            //被击打的角色执行动作播放，先减血
            //减掉自己的血
            attackeNpc.affectHpAndRage(actionInfo.attacker.deltaAffectList);
            for (int i = 0; i < affectNpcList.Count; i++)
            {
                affectNpcList[i].affectHpAndRage(actionInfo.affectTargetNpcList[i].deltaAffectList);
            }

            // Defence animations play only when skillAffectTarget is 2. With other values the
            // targets take their deltas without one, so a target at zero HP is hidden only by
            // ClearDeadNPC.
            if (skillTarget.skillAffectTarget == 2)
            {
                foreach (BattleNPC defenceNpc in affectNpcList) //防御方都需要播放防御动作
                {
                    StartCoroutine(showDefence(defenceNpc));
                }
            }

            if (attackeNpc.getCurrectHp() <= 0)
            {
                StartCoroutine(showDead(attackeNpc));
            }
            else
            {
                attackeNpc.getAnimationManager().playAnimation(BattleConfig.CharacterAnimation.Idel);
            }
            // Unlike normalAttack there is no 0.3 s wait here, so dead NPCs are gathered as soon
            // as the deltas are applied.
            List<BattleNPC> deadAffectNpcList = GetDeadNpcList(affectNpcList);
            BattleNPC deadAttackeNpc = null;
            if (attackeNpc != null && attackeNpc.getCurrectHp() <= 0)
            {
                deadAttackeNpc = attackeNpc;
            }
            if (deadAffectNpcList.Count != 0 || deadAttackeNpc != null)
            {
                StartCoroutine(ClearDeadNPC(deadAffectNpcList, deadAttackeNpc));
            }
        }
    }

    /// <summary>
    /// Runs 2.3 s after the action and checks HP again at that point, so an NPC whose HP rose above
    /// zero in the meantime stays visible.
    /// </summary>
    private IEnumerator ClearDeadNPC(List<BattleNPC> affectNpcList, BattleNPC attackeNpc)
    {
        yield return new WaitForSeconds(2.3f);
        if (affectNpcList != null)
        {
            foreach (BattleNPC defenceNpc in affectNpcList)
            {
                if (defenceNpc.getCurrectHp() <= 0)
                {
                    // HideSkillObject switches off the effect the dead NPC itself cast, not the
                    // one from this action.
                    HideSkillObject(defenceNpc);
                    defenceNpc.setNPCVisible(false);
                }
            }
        }
        if (attackeNpc != null && attackeNpc.getCurrectHp() <= 0)
        {
            HideSkillObject(attackeNpc);
            attackeNpc.setNPCVisible(false);
        }
    }

    /// <summary>
    /// Destroys the whole effect GameObject after the length returned by playAnimation.
    /// m_skillObject may still point at it, but Unity's implicit bool check on a destroyed object
    /// is false, which makes HideSkillObject skip it.
    /// </summary>
    private IEnumerator showSkillObject(BattleSkill skillObj)
    {
        float t1 = skillObj.playAnimation();
        yield return new WaitForSeconds(t1);

        GameObject.Destroy(skillObj.gameObject);
    }

    /// <summary>
    /// After the Defense animation, a target that is still alive goes idle. One at zero HP or below
    /// plays Dead and is hidden 0.1 s before that animation ends.
    /// </summary>
    private IEnumerator showDefence(BattleNPC affectNpc)
    {
        float t1 = affectNpc.getAnimationManager().playAnimation(BattleConfig.CharacterAnimation.Defense);
        yield return new WaitForSeconds(t1);
        if (affectNpc.getCurrectHp() > 0)
        {
            affectNpc.getAnimationManager().playAnimation(BattleConfig.CharacterAnimation.Idel);
        }
        else
        {
            t1 = affectNpc.getAnimationManager().playAnimation(BattleConfig.CharacterAnimation.Dead) - 0.1f;
            yield return new WaitForSeconds(t1);
            affectNpc.setNPCVisible(false);
        }
    }

    /// <summary>
    /// Looks up the BattleAction on the given NPC, which may not be this one, and deactivates that
    /// NPC's stored effect if it is set and not destroyed.
    /// </summary>
    private void HideSkillObject(BattleNPC affectNpc)
    {
        BattleAction battleAction = affectNpc.GetComponent<BattleAction>();
        if (battleAction != null && battleAction.m_skillObject)
        {
            battleAction.m_skillObject.SetActive(false);
        }
    }

    /// <summary>
    /// Plays the death animation, then hides the NPC and its stored effect 0.1 s before the
    /// returned length runs out.
    /// </summary>
    private IEnumerator showDead(BattleNPC affectNpc)
    {
        Debug.Log(affectNpc.getNpcName() + " dead");
        float t1 = affectNpc.getAnimationManager().playAnimation(BattleConfig.CharacterAnimation.Dead) - 0.1f;
        yield return new WaitForSeconds(t1);
        
        HideSkillObject(affectNpc);
        affectNpc.setNPCVisible(false);
    }

    /// <summary>
    /// Picks where a skill effect appears. skillAffectTarget 1 uses the caster's position. Value 2
    /// uses the first target: range 1 keeps its x and y but takes z from CenterPos; range 2 sets x
    /// to -3 or 3 by the target's side; range 6 uses CenterPos with x at -5.5 or 5.5 by the
    /// target's side; any other range uses the target's position unchanged. Any other target kind
    /// uses CenterPos with x set by the caster's side. Value 2 indexes the first target, so the
    /// list must not be empty.
    /// </summary>
    Vector3 calSkillPos(SkillTarget skill, BattleNPC attackNpc, List<BattleNPC> targetNpcList)
    {
        Vector3 skillPos = new Vector3();
        if (skill.skillAffectTarget == 1)
        {
            skillPos = attackNpc.gameObject.transform.position;
        }
        else if (skill.skillAffectTarget == 2)
        {
            if (skill.affectExpandRange == 1)
            {
                skillPos = targetNpcList[0].gameObject.transform.position;
                skillPos.z = BattleConfig.CenterPos.z;
            }
            else if (skill.affectExpandRange == 2)
            {
                skillPos = targetNpcList[0].gameObject.transform.position;
                if (targetNpcList[0].getSide() == BattleConfig.BattleSide.LeftSide)
                {
                    skillPos.x = -3;
                }
                else
                {
                    skillPos.x = 3;
                }
            }
            else if (skill.affectExpandRange == 6)
            {
                skillPos = BattleConfig.CenterPos;
                if (targetNpcList[0].getSide() == BattleConfig.BattleSide.LeftSide)
                {
                    skillPos.x = -5.5f;
                }
                else
                {
                    skillPos.x = 5.5f;
                }
            }
            else
            {
                skillPos = targetNpcList[0].gameObject.transform.position;
            }
        }
        else
        {
            skillPos = BattleConfig.CenterPos;
            if (attackNpc.getSide() == BattleConfig.BattleSide.LeftSide)
            {
                skillPos.x = -5.5f;
            }
            else
            {
                skillPos.x = 5.5f;
            }
        }

        return skillPos;
    }

    /// <summary>
    /// Builds the HP part of the log from HP deltas (deltaType 1), or returns an empty string,
    /// which the callers test before appending. For skillAffectTarget 2 the target deltas are
    /// summed and shown as damage by magnitude; e.g. -120 and -80 give 200. For 1 only the
    /// attacker's deltas count, and only a positive sum is shown, as recovery. Any other value sums
    /// the targets, plus the attacker when affectBySkill is 1, and shows only a positive sum as
    /// recovery.
    /// </summary>
    string getHpStr(SkillTarget skillTarget, BattleInfo actionInfo)
    {
        string log = string.Empty;
        if (skillTarget.skillAffectTarget == 2)
        {
            int value = 0;
            foreach (AffectTargetNpc affectNpc in actionInfo.affectTargetNpcList)
            {
                foreach (DeltaAffect deltaAffect in affectNpc.deltaAffectList)
                {
                    if (deltaAffect.deltaType == 1) //HP
                    {
                        value += deltaAffect.deltaValue;
                    }
                }
            }
            if (Mathf.Abs(value) > 0)
            {
                log = log + StringInfo.getString(StringInfo.STR_PKLOG_DAMAGE) + "（" + Mathf.Abs(value) + "）";
            }
        }
        else if (skillTarget.skillAffectTarget == 1)
        {
            int recoverValue = 0;
            foreach (DeltaAffect deltaAffect in actionInfo.attacker.deltaAffectList)
            {
                if (deltaAffect.deltaType == 1)
                {
                    recoverValue += deltaAffect.deltaValue;
                }
            }
            if (recoverValue > 0)
            {
                log = log + StringInfo.getString(StringInfo.STR_PKLOG_RECOVER) + "（" + Mathf.Abs(recoverValue) + "）" + StringInfo.getString(StringInfo.STR_PKLOG_LIFE);
            }
        }
        else
        {
            int value = 0;
            foreach (AffectTargetNpc affectNpc in actionInfo.affectTargetNpcList)
            {
                foreach (DeltaAffect deltaAffect in affectNpc.deltaAffectList)
                {
                    if (deltaAffect.deltaType == 1) //HP
                    {
                        value += deltaAffect.deltaValue;
                    }
                }
            }
            if (actionInfo.attacker.affectBySkill == 1)
            {
                foreach (DeltaAffect deltaAffect in actionInfo.attacker.deltaAffectList)
                {
                    if (deltaAffect.deltaType == 1) //HP
                    {
                        value += deltaAffect.deltaValue;
                    }
                }
            }
            if (value > 0)
            {
                log = log + StringInfo.getString(StringInfo.STR_PKLOG_RECOVER) + "（" + value + "）" + StringInfo.getString(StringInfo.STR_PKLOG_LIFE);
            }
        }

        return log;
    }

    /// <summary>
    /// Turns one buff into text. The sign picks the down or up string, and the value is shown by
    /// magnitude. Types 4, 9 and 10 and the generic branch scale it by 100 as a percentage (e.g.
    /// -0.5 shows 50%), while type 8 shows the raw number. The generic branch adds a stat name for
    /// types 1, 2, 3, 5, 6 and 7. Every result ends with the duration in rounds.
    /// </summary>
    string getBuffStr(SkillBuffEffect buff)
    {
        string log = string.Empty;

        if (buff.buffType == 4)  //生命
        {
            if (buff.buffValue < 0)
            {
                log = StringInfo.getString(StringInfo.STR_PKLOG_HPDOWN) + (-buff.buffValue) * 100 + "%";
            }
            else
            {
                log = StringInfo.getString(StringInfo.STR_PKLOG_HPUP) + buff.buffValue * 100 + "%";
            }
        }
        else if (buff.buffType == 8) //怒气
        {
            if (buff.buffValue < 0)
            {
                log = StringInfo.getString(StringInfo.STR_PKLOG_RAGEDOWN) + (-buff.buffValue);
            }
            else
            {
                log = StringInfo.getString(StringInfo.STR_PKLOG_RAGEUP) + buff.buffValue;
            }
        }
        else if (buff.buffType == 9) //攻击
        {
            if (buff.buffValue < 0)
            {
                log = StringInfo.getString(StringInfo.STR_PKLOG_ATKDOWN) + (-buff.buffValue) * 100 + "%";
            }
            else
            {
                log = StringInfo.getString(StringInfo.STR_PKLOG_ATKUP) + buff.buffValue * 100 + "%";
            }
        }
        else if (buff.buffType == 10) //伤害
        {
            if (buff.buffValue < 0)
            {
                log = StringInfo.getString(StringInfo.STR_PKLOG_DAMDOWN) + (-buff.buffValue) * 100 + "%";
            }
            else
            {
                log = StringInfo.getString(StringInfo.STR_PKLOG_DAMUP) + buff.buffValue * 100 + "%";
            }
        }
        else
        {
            if (buff.buffValue < 0)
            {
                log = StringInfo.getString(StringInfo.STR_PKLOG_DOWN) + (-buff.buffValue) * 100 + "%";
            }
            else
            {
                log = StringInfo.getString(StringInfo.STR_PKLOG_UP) + buff.buffValue * 100 + "%";
            }

            //属性类Buff
            if (buff.buffType == 1)
            {
                log += StringInfo.getString(StringInfo.STR_PKLOG_WUFANG);
            } 
            else if (buff.buffType == 2)
            {
                log += StringInfo.getString(StringInfo.STR_PKLOG_MOFANG);
            }
            else if (buff.buffType == 3)
            {
                log += StringInfo.getString(StringInfo.STR_PKLOG_GONGJI);
            }
            else if (buff.buffType == 5)
            {
                log += StringInfo.getString(StringInfo.STR_PKLOG_GEDANG);
            }
            else if (buff.buffType == 6)
            {
                log += StringInfo.getString(StringInfo.STR_PKLOG_DIKANG);
            }
            else if (buff.buffType == 7)
            {
                log += StringInfo.getString(StringInfo.STR_PKLOG_BAOJI);
            }
        }

        log = log + StringInfo.getString(StringInfo.STR_PKLOG_BUFFLAST) + buff.buff_continue_round + StringInfo.getString(StringInfo.STR_PKLOG_BUFFROUND);

        return log;
    }
}
