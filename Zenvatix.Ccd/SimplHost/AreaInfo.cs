/*
 * A security area that is a child of a SecurityEndpoint and the parent of ZoneInfo zones. Commands
 * go down: UpdateState invokes the AreaCommand delegate, and BypassZone goes to one zone. State
 * goes up: area, alarm and zone states and passcode results are forwarded, tagged with the area
 * id, to the IAreaCommand set by ConnectParent. Without a connected parent they are dropped,
 * though zone states are still recorded here. Zones are held by ZoneId, alongside a map of each
 * zone's last state.
 */
using System;
using System.Collections.Generic;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.MidaLio90;
using Zenvatix.Ccd.SimplProtocol.Enums;
using Crestron.SimplSharp;

namespace Zenvatix.Ccd.SimplHost
{
	public class AreaInfo : ASecurityModule, IParent, IZoneCommand
	{
		/// <summary>
		/// UpdateAreaState uses these as the bounds for remapping unsupported states.
		/// </summary>
		public const UInt16 DISARMED = 9;
		public const UInt16 NOT_READY = 11;	//<- not valid for Crestron Home, uses DISARMED (9) instead

		IAreaCommand _parentArea;
		uint _areaId;
		string _areaName;
		int _currentState;

		public delegate void UpdateStateDelegate(UInt16 value, SimplSharpString passcode);
		UpdateStateDelegate _areaCommand;

		Dictionary<uint, ZoneInfo> _zones = new Dictionary<uint, ZoneInfo>();
		Dictionary<uint, uint> _zoneStates = new Dictionary<uint, uint>();

		public UpdateStateDelegate AreaCommand { get { return _areaCommand; } set { _areaCommand = value; } }

		public AreaInfo()
		{

		}

		public uint AreaId { get { return _areaId; } }
		public string AreaName { get { return _areaName; } }

		public int CurrentState {get{return _currentState;}}

		/// <summary>
		/// The parent reference is set first and registration comes last, so the area is complete
		/// before the orphanage can pair it.
		/// </summary>
		public void RegisterArea(UInt16 parentSecId, UInt16 areaId, SimplSharpString areaName)
		{
			RegisterSecurityModule(parentSecId);
			_areaName = areaName.ToString();
			_areaId = areaId;
			Globals.gOrphanage.Register(this);
		}

		public void ConnectParent(IAreaCommand areaCmd)
		{
			_parentArea = areaCmd;
		}

		public void AddZone(ZoneInfo zone)
		{
			// Every new zone starts with state 0, unless a state for it arrived before the zone.
			if (_zones == null)
			{
				SetZones(new Dictionary<uint, ZoneInfo>());
			}
			if (_zoneStates == null)
			{
				SetZoneStates(new Dictionary<uint, uint>());
			}
			if (!_zones.ContainsKey(zone.ZoneId))
			{
				ZoneStates.TryAdd(zone.ZoneId, 0);
				_zones.Add(zone.ZoneId, zone);
			}
			else
			{
				Globals.gDboss.Error("AreaInfo", "AddZone", "Duplicate Zone, a security zone may only contain one zone with this ID!");
			}
			// This runs even for a duplicate, so a rejected zone is still connected to this area.
			zone.ConnectParent(this);
		}


		/// <summary>
		/// The value is narrowed to 16 bits; with no delegate assigned the command is dropped.
		/// </summary>
		public void UpdateState(UInt32 value, string passcode)
		{
			UpdateStateDelegate del = AreaCommand;
			if (del != null)
				del((UInt16)value, (SimplSharpString)passcode);
		}

		/// <summary>
		/// An unknown zone id makes the indexer throw KeyNotFoundException.
		/// </summary>
		public void BypassZone(UInt32 value, UInt32 state)
		{
			_zones[value].BypassZone(state);
		}

		/// <summary>
		/// Any nonzero value counts as a correct passcode.
		/// </summary>
		public void ReportPasscode(UInt16 passcodeOk)
		{
			if (_parentArea != null)
				_parentArea.ReportPasscode(_areaId, (passcodeOk > 0));
		}

		/// <summary>
		/// States 10 and 11 are replaced by DISARMED (9). For example, 10 logs "Ready" and sends 9,
		/// while 12 passes through unchanged. The stored state is the replaced value.
		/// </summary>
		public void UpdateAreaState(UInt16 value)
		{
			if (value > DISARMED && value <= NOT_READY)
			{
				string state = value == 10 ? "Ready" : "Not Ready";
				Globals.gDboss.Notice("SecurityArea", "UpdateAreaState", "State {0} is known to cause exceptions in Crestron Home. Sending value 'Disarmed' to Crestron Home instead...", state);
				value = DISARMED;
			}
			_currentState = value;
			if (_parentArea != null)
				_parentArea.UpdateAreaState(_areaId, value);
		}

		public void UpdateAlarmState(UInt16 value)
		{
			if (_parentArea != null)
				_parentArea.UpdateAlarmState(_areaId, value);

		}

		/// <summary>
		/// The indexer adds or overwrites, so a state can arrive before its zone, and AddZone's
		/// TryAdd then keeps it.
		/// </summary>
		public void UpdateZoneState(UInt32 index, UInt32 stateIndex)
		{
			ZoneStates[index] = stateIndex;
			if (_parentArea != null)
				_parentArea.UpdateAreaZoneState(index, stateIndex);
		}

		internal Dictionary<uint, ZoneInfo> GetZones()
		{
			return _zones;
		}
		internal void SetZones(Dictionary<uint, ZoneInfo> zones)
		{
			_zones = zones;
		}
		

		public Dictionary<uint, uint> ZoneStates
		{
			get
			{
				return _zoneStates;
			}
		}

		private void SetZoneStates(Dictionary<uint, uint> zoneStates)
		{
			_zoneStates = zoneStates;
		}


		#region IParent

		public int ChildCount{get{return _zones.Count;}}

		public string ParentId { get { return AreaId.ToString(); } }

		/// <summary>
		/// Orphans that are not zones are ignored without a log.
		/// </summary>
		public void Adopt(IChild orphan)
		{
			if (orphan is ZoneInfo)
			{
				AddZone(orphan as ZoneInfo);
			}
		}

		#endregion
	}


}
