/*
 * Nested enums hold the role-service response codes and the success error code.
 */
namespace ZaldaRa
{
	public class GameConfig
	{
		//角色服务的应答消息码
		public enum RoleServiceCmds
		{
			role_open_plant_gem_grid = 221151,
			role_send_equip_gem = 221153,
		}

		public enum ERROR_CODE
		{
			SUCCESS = 0,
		}
	}
}
