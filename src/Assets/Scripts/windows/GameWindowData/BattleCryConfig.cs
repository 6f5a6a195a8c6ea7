/// <summary>
/// Static, mutable values: an integer icon id plus name and effect display strings.
/// </summary>
public class BattleCryConfig
{
	public static int BattleCryIcon = 3301;

	public static string BattleCryName = "战斗怒吼";

	public static string BattleAffect = "下次挑战BOSS时，所有宠物的攻击力翻一倍";
}
