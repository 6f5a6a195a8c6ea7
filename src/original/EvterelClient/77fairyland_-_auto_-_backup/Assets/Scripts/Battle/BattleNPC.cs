/*
 * Drives one battle unit: Awake ensures a ModelAnimationManager and sets clip wrap modes, and
 * initCharacter must then supply the unit's info, floating-number HUD, bar and side before
 * affectHpAndRage is used, because that method writes to the bar and HUD it stores. HP and rage
 * live in fields that are clamped to their ranges after each batch of deltas and then copied to
 * the bar. The HUD and bar are separate objects, so OnDestroy and setNPCVisible carry them along
 * with the unit.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(PlantAnimation))]
public class BattleNPC : MonoBehaviour {

	private ModelAnimationManager m_modelAnimationManager;
	
	private NPCInfo m_info;
	private BattleConfig.BattleSide m_Side;
	
	private int 		m_MaxHp;
	public int 		m_CurrectHp;
	public int 		m_CurrectRage;
	
	private HUDAltasNum		m_HUDAltasNum;
	private PlantBar		m_PlantBar;
	
	void Awake(){
		m_modelAnimationManager = GetComponent<ModelAnimationManager>();
		if(m_modelAnimationManager == null){
			m_modelAnimationManager = gameObject.AddComponent<ModelAnimationManager>();
		}
		// All five clip names must exist on the legacy Animation component, since indexing a
		// missing name yields null; idle loops while the others play once.
		animation["idle"].wrapMode = WrapMode.Loop;
		animation["attack"].wrapMode = WrapMode.Once;
		animation["defense"].wrapMode = WrapMode.Once;
		animation["dead"].wrapMode = WrapMode.Once;
		animation["skill"].wrapMode = WrapMode.Once;
	}

	// Use this for initialization
	void Start () {
		// All animation objects are hidden first so that only the idle animation is visible at the
		// start.
		m_modelAnimationManager.deactiveAllObjects(BattleConfig.CharacterAnimation.All);
		m_modelAnimationManager.playAnimation(BattleConfig.CharacterAnimation.Idel);
	}
	
	/// <summary>
	/// The HUD and bar are not children destroyed with this object, so they are removed here.
	/// </summary>
	void OnDestroy(){
		if(m_HUDAltasNum != null){
			Destroy(m_HUDAltasNum.gameObject);
		}
		if(m_PlantBar != null){
			Destroy(m_PlantBar.gameObject);
		}
	}
	
	public void initCharacter(NPCInfo info, HUDAltasNum hud, PlantBar bar, BattleConfig.BattleSide side){
		m_info = info;
		m_MaxHp = info.maxHp;
		m_CurrectHp = info.defaultHp;
		m_CurrectRage = info.defaultAnger;
		m_HUDAltasNum = hud;
		m_PlantBar = bar;
		if(m_PlantBar == null){
			Debug.LogError("m_PlantBar is null");
		}
		// advanceNum stays 0 when no entry in the side's list has this unit's npcPos; otherwise
		// the first match wins.
		int advanceNum = 0;
		if(side == BattleConfig.BattleSide.LeftSide){
			List<PkAdvanceNumInfo> advList = BattleProcess.getInstance().getLeftAdvanceNumInfoList();
			foreach(PkAdvanceNumInfo tmpInfo in advList){
				if(tmpInfo.npcPos == info.npcPos){
					advanceNum = tmpInfo.advanceNum;
					break;
				}
			}
		}
		else{
			List<PkAdvanceNumInfo> advList = BattleProcess.getInstance().getRightAdvanceNumInfoList();
			foreach(PkAdvanceNumInfo tmpInfo in advList){
				if(tmpInfo.npcPos == info.npcPos){
					advanceNum = tmpInfo.advanceNum;
					break;
				}
			}
		}
		// The rage maximum passed to the bar is 1000, matching BattleConfig.MaxRage and
		// getMaxRage.
		m_PlantBar.initPlantBar(m_CurrectHp, m_MaxHp, m_CurrectRage, 1000, info.family, advanceNum);
		m_Side = side;
	}
	
	public ModelAnimationManager getAnimationManager(){
		return m_modelAnimationManager;
	}
	
	public BattleConfig.BattleSide getSide(){
		return m_Side;
	}
	
	public int getNpcId(){
		return m_info.npcId;
	}
	
	public int getNpcIconId(){
		return m_info.npcIconId;
	}
	
	public string getNpcName(){
		return m_info.npcName;
	}
	
	public int getNpcLevel(){
		return m_info.npcLevel;
	}
	
	public int getPlayerInfoId(){
		return m_info.playerInfoId;
	}
	
	public int getAttackType(){
		return m_info.attackType;
	}
	
	public int getNpcFamily(){
		return m_info.family;
	}
	
	public int getMaxHp(){
		return m_info.maxHp;
	}
	
	public int getCurrectHp(){
		return m_CurrectHp;
	}
	
	public int getMaxRage(){
		return 1000;
	}
	
	public int getCurrectRage(){
		return m_CurrectRage;
	}
	
	/// <summary>
	/// Deltas are applied in list order: HP deltas change current HP and may show a labelled
	/// number, rage deltas change rage, and other types are ignored. Clamping happens only once the
	/// whole list is applied. For example, at HP 90 of 100, deltas +30 then -50 give 120, then 70,
	/// and a final value of 70, not the 50 that clamping after each step would give.
	/// </summary>
	public void affectHpAndRage(List<DeltaAffect> affectList){
		for(int i = 0; i < affectList.Count; i++){
			if(affectList[i].deltaType == (int)WorldSkill.WorldSkillTargetAffect.AffectType_Hp){
				m_CurrectHp += affectList[i].deltaValue;
				if(affectList[i].isShow == (int)BattleConfig.PK_DRAW_FLAG){
					// A zero or negative delta counts as negative for display.
					bool nagetive = true;
					if(affectList[i].deltaValue > 0){
						nagetive = false;
					}
					// The label appended to the number depends on affectHpType.
					switch(affectList[i].affectHpType){
						case (int)WorldSkill.SkillHpAffectTpye.AffectHpTpye_Normal:
							m_HUDAltasNum.Add(affectList[i].deltaValue + "回复", 0.0f, nagetive);
							break;
						case (int)WorldSkill.SkillHpAffectTpye.AffectHpTpye_deblock:
							m_HUDAltasNum.Add(affectList[i].deltaValue + "格挡", 0.0f, nagetive);
							break;
						case (int)WorldSkill.SkillHpAffectTpye.AffectHpTpye_Defiance:
							m_HUDAltasNum.Add(affectList[i].deltaValue + "抵抗", 0.0f, nagetive);
							break;
						case (int)WorldSkill.SkillHpAffectTpye.AffectHpTpye_Crit:
							m_HUDAltasNum.Add(affectList[i].deltaValue + "暴击", 0.0f, nagetive);
							break;
						case (int)WorldSkill.SkillHpAffectTpye.AffectHpTpye_Suck:
							m_HUDAltasNum.Add(affectList[i].deltaValue + "吸血", 0.0f, nagetive);
							break;
						case (int)WorldSkill.SkillHpAffectTpye.AffectHpTpye_Feedback:
							m_HUDAltasNum.Add(affectList[i].deltaValue + "反伤", 0.0f, nagetive);
							break;
						default:
							// Unknown affectHpType values show the bare number with no label.
							m_HUDAltasNum.Add(string.Empty + affectList[i].deltaValue, 0.0f, nagetive);
							break;
					}
				}
			}
			else{
				if(affectList[i].deltaType == (int)WorldSkill.WorldSkillTargetAffect.AffectType_Rage){
					m_CurrectRage += affectList[i].deltaValue;
				}
			}
		}
		// HP is kept in 0 to m_MaxHp and rage in 0 to MaxRage before the bar is updated.
		if(m_CurrectHp > m_MaxHp){
			m_CurrectHp = m_MaxHp;
		}
		if(m_CurrectHp < 0){
			m_CurrectHp = 0;
		}
		if(m_CurrectRage > BattleConfig.MaxRage){
			m_CurrectRage = BattleConfig.MaxRage;
		}
		if(m_CurrectRage < 0){
			m_CurrectRage = 0;
		}
		m_PlantBar.setPlantHp(m_CurrectHp);
		m_PlantBar.setPlantRage(m_CurrectRage);
	}
	
	/// <summary>
	/// Visibility is applied to the unit, its HUD and its bar together, skipping any that were
	/// never set.
	/// </summary>
	public void setNPCVisible(bool show){
		gameObject.SetActive(show);
		if(m_HUDAltasNum != null){
			m_HUDAltasNum.gameObject.SetActive(show);
		}
		if(m_PlantBar != null){
			m_PlantBar.gameObject.SetActive(show);
		}
	}
}
