/*
 * Holds timing and sound data only; it defines no Unity callbacks.
 */
using UnityEngine;

//挂在技能特效上，由美术在预制体里配置
public class SkillAnimation : MonoBehaviour {
	//技能动画时长
	public float Animation_Length;
	//技能开始到命中的时间
	public float Attack_Prelude;
	public AudioClip Skill_Sound;
}
