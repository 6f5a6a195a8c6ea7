/*
 * Integer ids for award kinds; they are mutable statics, not constants.
 */
using UnityEngine;

public class AwardInfoConfig {
    public AwardInfoConfig() {
    }

    public static int FIRST_CHARGE_AWARD = 1;
    public static int SINGLE_PVP_AWARD = 2;
    public static int MYSTERY_CAVE_AWARD = 3;
    public static int WORLD_BOSS_AWARD = 4;
}
