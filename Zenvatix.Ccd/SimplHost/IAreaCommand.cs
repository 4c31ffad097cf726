using System;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// What an area reports to the security endpoint that it is connected to.
    /// </summary>
    public interface IAreaCommand
	{
		void ReportPasscode(uint areaId, bool passcodeOk);

		void UpdateAreaState(uint areaId, UInt16 value);

		void UpdateAlarmState(uint areaId, UInt16 value);

		void UpdateAreaZoneState(UInt32 zoneId, UInt32 stateIndex);
	}
}
