/*
 * Enum that names only the equip-skill response code from MessageCodeConfig.
 */
namespace ProtocolBuffer
{
    public enum MsgTypeServer
    {
        EQUIP_SKILL_RESP = MessageCodeConfig.EquipSkillResp_Code,
    }
}
