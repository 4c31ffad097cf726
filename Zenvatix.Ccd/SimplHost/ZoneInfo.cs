using System;
using System.Collections.Generic;
using Crestron.SimplSharp;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// A security zone. It registers with the id of its area, which adopts it and connects itself
    /// through ConnectParent.
    /// </summary>
    public class ZoneInfo : ASecurityModule
	{
		IZoneCommand _parentZone;
		uint _zoneId;
		string _zoneName;
		SPlusIntegerDelegate _zoneBypassed;

		public ZoneInfo()
		{
		}

		public uint ZoneId { get { return _zoneId; } }
		public string ZoneName { get { return _zoneName; } }

		public SPlusIntegerDelegate ZoneBypassed { get { return _zoneBypassed; } set { _zoneBypassed = value; } }

		public void RegisterZone(UInt16 parentAreaId, UInt16 zoneId, SimplSharpString zoneName)
		{
			RegisterSecurityModule(parentAreaId);
			_zoneName = zoneName.ToString();
			_zoneId = zoneId;
			Globals.gOrphanage.Register(this);
		}

		public void ConnectParent(IZoneCommand zoneCmd)
		{
			_parentZone = zoneCmd;
		}

		/// <summary>
		/// The controller's bypass state for this zone, handed on to SIMPL+.
		/// </summary>
		public void BypassZone(UInt32 state)
		{
			SPlusIntegerDelegate del = ZoneBypassed;
			if (del != null)
				del((UInt16)state);
		}

		public void UpdateZoneState(UInt16 state)
		{
			if (_parentZone != null)
				_parentZone.UpdateZoneState(_zoneId, state);
		}

		public override IEnumerable<Type> GoodParents
		{
			get
			{
				List<Type> goodParents = new List<Type>();
				goodParents.Add(typeof(AreaInfo));
				return goodParents;
			}
		}
	}
}
