/*
 * Data holder for one world boss's detail record: a WorldBossBasicInfo plus hit points, status
 * bytes, cooldown, challenge count and damage figures, each field tagged with a JR_Field index
 * from 1 to 8.
 */
using TaltaNex.Network;

public class WorldBossDetailInfo
{
    [JR_Field(fieldIndex = 1)]
    public WorldBossBasicInfo basicBossInfo;
    [JR_Field(fieldIndex = 2)]
    public int totalHp;
    [JR_Field(fieldIndex = 3)]
    public byte bossStatus;
    [JR_Field(fieldIndex = 4)]
    public int cd_time;
    [JR_Field(fieldIndex = 5)]
    public int challenge_num;
    [JR_Field(fieldIndex = 6)]
    public int selfDamage;
    [JR_Field(fieldIndex = 7)]
    public float damageRate;
    [JR_Field(fieldIndex = 8)]
    public byte angerStatus;
}
