//战斗中技能相关的枚举，值与服务器一致
public class WorldSkill {
	public enum WorldSkillType{
		Active = 1,			//主动技能
		AttackTrigger = 2,	//攻击触发
		DefenceTrigger = 3,	//防御触发
	};

	//技能影响的属性
	public enum WorldSkillTargetAffect{
		AffectType_Hp = 1,
		AffectType_Rage = 2,
	};

	//血量变化的类型，0为普通伤害
	public enum SkillHpAffectTpye{
		AffectHpTpye_Normal = 1,	//回复
		AffectHpTpye_deblock = 2,	//格挡
		AffectHpTpye_Defiance = 3,	//抵抗
		AffectHpTpye_Crit = 4,		//暴击
		AffectHpTpye_Suck = 5,		//吸血
		AffectHpTpye_Feedback = 6,	//反伤
	};
}
