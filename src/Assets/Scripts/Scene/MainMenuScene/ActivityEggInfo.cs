/// <summary>
/// Data record for one activity egg; UIActivityEggLayer reads its eggInfo, activityTime and
/// starPlantId.
/// </summary>
public class ActivityEggInfo
{
	public EggBasicInfo eggInfo;
	public string activityTime;
	public long leftTime;
	public byte status;
	public int starPlantId;
}
