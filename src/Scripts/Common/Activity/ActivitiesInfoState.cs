//活动状态：-1进行中 0已完成未领取 1已领取
public enum ActivitiesInfoState
{
	MAIN_MENU_ACTIVITIES_STATE_HAVE_NOT_GET = 0,
}
