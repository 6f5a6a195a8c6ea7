// 友盟统计事件ID (JNIHelper.LogEvent)
public class UMengEventConfig
{
	/// <summary>
	/// const strings are copied into callers at build time, so another assembly keeps the old text
	/// until it is rebuilt.
	/// </summary>
	public const string EVENT_LABEL = "label";

	/// <summary>
	/// The string text is the id that gets logged. Renaming a constant changes nothing that is
	/// sent, but editing its text changes the event id.
	/// </summary>
	public const string EVENT_EXTRACTING_END = "extracting_end";
	public const string EVENT_UPDATE_END = "update_end";
	public const string EVENT_RES_UPDATE_END = "res_update_end";
	public const string EVENT_CLICKSTART = "click_start";
	public const string EVENT_THIRD_LOGIN_END = "third_login_end";
	public const string EVENT_GET_THIRD_SERVER_LIST_END = "get_third_server_list_end";
	public const string EVENT_LOGIN_SERVER_END = "login_server_end";
	public const string EVENT_PLAY_CG1 = "play_cg1";
	public const string EVENT_PLAY_CG2 = "play_cg2";
	public const string EVENT_PLAY_FIGHT = "play_fight";
	public const string EVENT_CHOOSE_PET = "choose_pet";
	public const string EVENT_CREATE_ROLE = "create_role";
	public const string EVENT_CHARGE = "charge";
	public const string EVENT_ATTACK_BOSS = "attack_boss";
	public const string EVENT_SCARYCAVE = "scary_cave";
}
