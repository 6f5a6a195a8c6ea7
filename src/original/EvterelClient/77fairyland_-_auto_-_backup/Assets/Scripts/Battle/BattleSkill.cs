/*
 * Plays one skill effect: playAnimation activates the object, plays the SkillAnimation's sound
 * through SoundPlayer if one is set, and returns the animation length so the caller can time the
 * effect.
 */
using UnityEngine;

[RequireComponent(typeof(SkillAnimation))]
public class BattleSkill : MonoBehaviour {

	private SkillAnimation m_SkillAnimation;
	// Use this for initialization
	void Awake () {
		m_SkillAnimation = GetComponent<SkillAnimation>();
	}
	
	public SkillAnimation getSkillAnimation(){
		return m_SkillAnimation;
	}
	
	public float playAnimation(){
		gameObject.SetActive(true);
		if(m_SkillAnimation.Skill_Sound != null){
			SoundPlayer.getInstance().playSoundEffectByClip(m_SkillAnimation.Skill_Sound);
		}
		return m_SkillAnimation.Animation_Length;
	}
}
