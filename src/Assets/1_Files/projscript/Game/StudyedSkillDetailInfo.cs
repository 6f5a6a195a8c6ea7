/// <summary>
/// Pairs a learned skill's SkillInfo with its plant skill definition, which SetSkillInfo looks up
/// by the info's skill id.
/// </summary>
public class StudyedSkillDetailInfo
{
    public SkillInfo m_skillInfo;    
    public cap_plant_skill m_plantSkill;
    
    public StudyedSkillDetailInfo()
    {
    }
    
    public void SetSkillInfo (SkillInfo skillInfo)
    {
        m_skillInfo = skillInfo;
        m_plantSkill = PersistenceGameData.GetInstance ().getPlantSkillById (m_skillInfo.skillId);
    }
    
}
