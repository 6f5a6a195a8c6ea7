/*
 * Holds three instance integer codes for which targets a skill affects.
 */
using UnityEngine;

public class BattleSkillConfig {

    public int SKILL_AFFECT_TARGET_MYSELF = 1;
    public int SKILL_AFFECT_TARGET_ENEMY = 2;
    public int SKILL_AFFECT_TARGET_FRIEND = 3;
}
