using System;
using System.Collections.Generic;
using Zenvatix.Ccd.SimplHome.Devices;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.Enums;
using Zenvatix.Ccd.SimplProtocol.MidaLio90;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// Carries its areas' and zones' states to the controller, and the controller's area commands
    /// and zone bypasses back. Its unique id is the security id that areas register with.
    /// </summary>
    public class SecurityEndpoint : AChildEndpoint, IParent, IAreaCommand, IStringUpdateable, IIndexedIntegerUpdateable
	{
		public Dictionary<uint, AreaInfo> Areas = new Dictionary<uint, AreaInfo>();

		public SecurityEndpoint() : base()
		{
		}

		internal override EndpointType GetEndpointType()
		{
			return EndpointType.securityEndpoint;
		}

		#region IParent

		public string ParentId { get { return UniqueId.ToString(); } }

		public int ChildCount { get { return Areas.Count; } }

		public void Adopt(IChild orphan)
		{
			AreaInfo area = (orphan as AreaInfo);
			area.ConnectParent(this);
			Areas[area.AreaId] = area;
		}

		#endregion

		#region IAreaCommand

		public void ReportPasscode(uint areaId, bool passcodeOk)
		{
			ControlModule.GetInstance().SendIndexedBinaryState(InstanceId, UniqueId, (uint)Message_Constants.SecurityConstants.PASSCODE_REPORTED, areaId, passcodeOk);
		}

		public void UpdateAreaState(uint areaId, UInt16 value)
		{
			ControlModule.GetInstance().SendIndexedIntegerValue(InstanceId, UniqueId, (uint)Message_Constants.SecurityConstants.AREA_STATE, areaId, value);
		}

		public void UpdateAlarmState(uint areaId, UInt16 value)
		{
			ControlModule.GetInstance().SendIndexedIntegerValue(InstanceId, UniqueId, (uint)Message_Constants.SecurityConstants.ALARM_STATE, areaId, value);
		}

		public void UpdateAreaZoneState(UInt32 zoneId, UInt32 stateIndex)
		{
			ControlModule.GetInstance().SendIndexedIntegerValue(InstanceId, UniqueId, (uint)Message_Constants.SecurityConstants.ZONE_STATE, zoneId, stateIndex);
		}

		#endregion

		/// <summary>
		/// An area command comes as "&lt;area id&gt; &lt;command&gt; &lt;passcode&gt;".
		/// </summary>
		public void UpdateStringValue(uint index, string value)
		{
			string[] parts = value.Split(new char[] { ' ' }, 3);
			AreaInfo area;
			if (index == (uint)Message_Constants.SecurityConstants.AREA_COMMAND && Areas.TryGetValue(uint.Parse(parts[0]), out area))
				area.UpdateState(uint.Parse(parts[1]), parts.Length > 2 ? parts[2] : string.Empty);
		}

		/// <summary>
		/// A zone bypass names the zone; it reaches the area that holds that zone.
		/// </summary>
		public void UpdateIndexedIntegerValue(uint cmdIndex, uint index, uint value)
		{
			if (cmdIndex != (uint)Message_Constants.SecurityConstants.ZONE_BYPASS)
				return;
			foreach (AreaInfo area in Areas.Values)
			{
				if (area.GetZones().ContainsKey(index))
					area.BypassZone(index, value);
			}
		}
	}
}
