/*
 * Holds the battle constants and enums: skill type codes taken from WorldSkill.WorldSkillType,
 * rage caps, layout distances, action and attack type codes, and enums for animations, battle
 * steps, sides, results and battle kinds.
 */
using UnityEngine;
/// <summary>
/// Battle config.包含战斗常量定义
/// </summary>
public class BattleConfig {
	
	public static readonly Vector3 CenterPos = new Vector3(0f, 0f, 0f);
	
	/// <summary>
	/// The int cast becomes a byte constant, so each WorldSkillType value used here must fit in 0
	/// to 255 or this will not compile.
	/// </summary>
	public const byte SkillType_Active = (int)WorldSkill.WorldSkillType.Active;
	public const byte SkillType_AttackTrigger = (int)WorldSkill.WorldSkillType.AttackTrigger;
	public const byte SkillType_DefenceTrigger = (int)WorldSkill.WorldSkillType.DefenceTrigger;
	//激怒值
	public const byte PK_DRAW_FLAG = 1;
	/// <summary>
	/// BattleNPC clamps rage to this cap after each batch of deltas.
	/// </summary>
	public const int MaxRage = 1000;
	public const float SideDistance = 5.5f;
	public const float ColDistance = 2.5f;
	public const float RowDistance = 4f;
	//类型
	public const int BATTLE_ACTION_NORMAL = 0;
	public const int BATTLE_ACTION_SKILL = 1;
	//默认满怒是100
	public const int BATTLE_MAX_RAGE = 100;
	//攻击类型 1 劲悍  2  法印
	public const int NPC_ATTACK_TYPE_MELEE = 1;
	public const int NPC_ATTACK_TYPE_RAGE =  2;
	//是否需要 显示数值 1需要显示,0表示不需要显示
	public const int NPC_NUMBER_NEEDSHOW = 1;
	//1表示暴击
	public const int NPC_NUMBER_CRI = 1;
	//MOVE TIME
	public const float NPC_MOVE_TIME = 0.2f;
	public enum CharacterAnimation{
		None,
		Idel,
		Attack,
		Defense,
		Dead,
		Skill,
		/// <summary>
		/// All is passed to deactiveAllObjects to hide every animation object at once.
		/// </summary>
		All
	}
	
	public enum BattleStep{
		Enter,
		Ready,
		Action,
		ArrayBuff,
		NextRound,
		Result,
		Quit
	};
	
	public enum BattleSide{
		LeftSide = 0,
		RightSide,
	};
	
	public enum BattleResult{
		win = 0,
		lose,
		/// <summary>
		/// Values are 0, 1 and 3; 2 is skipped, so casts from raw codes must match these numbers.
		/// </summary>
		draw = 3,
	};
	
	public enum BattleType{
		None = 0,
		PVE_Normal = 1,
		PVE_Boss,
		PVE_Cave_Normal,
		PVE_Cave_Boss,
		PVE_WorldBoss,
		PVP_Normal,
		PVP_Match,
		Record_PVE_Normal,
		Record_PVE_Boss,
		Record_PVP_Normal,
		PVE_Activitiy
	};
};
