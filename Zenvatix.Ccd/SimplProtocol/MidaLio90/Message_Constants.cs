/*
 * Groups the command numbers that controller lines carry for UI components, scenes and security.
 * Each value is the command field of a line: "uibinary 100 8 12 15 1 1" sets visibility and
 * "string 100 7 1 Morning" marks a scene active.
 */
namespace Zenvatix.Ccd.SimplProtocol.MidaLio90
{
    /// <summary>
    /// Command indexes of the controller lines.
    /// </summary>
    public static class Message_Constants
	{
		public enum UiComponentConstants
		{
			VIS_STATE_CHANGED = 1,
			ENABLE_STATE_CHANGED = 2,
			LABEL_SET = 3,
			ICON_SET = 4
		}

		public enum SceneConstants
		{
			IS_ACTIVE = 1,
			IS_INACTIVE = 2
		}

		/// <summary>
		/// Area commands arrive as string lines and zone bypasses as iinteger lines.
		/// </summary>
		public enum SecurityConstants
		{
			PASSCODE_REPORTED = 1,
			AREA_STATE = 2,
			ALARM_STATE = 3,
			ZONE_STATE = 4,
			AREA_COMMAND = 5,
			ZONE_BYPASS = 6
		}
	}
}
