/*
 * Checks that security areas and zones registered in any order are announced grouped by area. It
 * also checks that their states reach the controller and that controller commands reach SIMPL
 * callbacks. Index fields carry the area number for area commands and the zone number for zone
 * commands.
 */
using System.Collections.Generic;
using Xunit;
using Zenvatix.Ccd.SimplHost;

namespace Tests
{
	public class SecurityTests : LinkTest
	{
		readonly AreaInfo _house = new AreaInfo();
		readonly AreaInfo _garage = new AreaInfo();
		readonly ZoneInfo _door = new ZoneInfo();
		readonly ZoneInfo _window = new ZoneInfo();

		/// <summary>
		/// Setup mixes the order on purpose: a zone before its area, an area before its endpoint,
		/// then the rest afterwards.
		/// </summary>
		public SecurityTests()
		{
			Apartment(1, 100, "1.2.1");
			_window.RegisterZone(2, 21, "Window");
			_house.RegisterArea(3, 1, "House");
			new SecurityEndpoint().Initialise(3, "1.0", "Alarm", "1.2.5");
			_garage.RegisterArea(3, 2, "Garage");
			_door.RegisterZone(1, 11, "Door");
		}

		[Fact]
		public void AnnouncesAreasAndZonesWhateverTheOrderTheyRegistered()
		{
			new ZoneInfo().RegisterZone(1, 11, "Door again");
			// A zone number already held is refused with an error and left out of the announce.
			Assert.Contains("Error AreaInfo.AddZone: Duplicate Zone", Log.ToString());
			Receive("announce");
			Assert.Equal(new[] { "area 100 3 1 House", "zone 100 3 1 11 Door", "area 100 3 2 Garage", "zone 100 3 2 21 Window" }, Sent()[2..]);
		}

		[Fact]
		public void AreaAndZoneStatesReachTheController()
		{
			AreaInfo cellar = new AreaInfo();
			cellar.RegisterArea(3, 4, "Cellar");
			Sent();
			_house.UpdateAreaState(10);
			_house.UpdateAreaState(3);
			_garage.UpdateAlarmState(4);
			_house.ReportPasscode(1);
			_door.UpdateZoneState(2);
			_garage.UpdateZoneState(21, 3);
			cellar.UpdateZoneState(41, 2);
			new ZoneInfo().RegisterZone(4, 41, "Hatch");
			// Area state 10 is sent as 9, while 3 is sent unchanged. Cellar's zone 41 is reported
			// before that zone registers.
			Assert.Equal(new[] { "iinteger 100 3 2 1 9", "iinteger 100 3 2 1 3", "iinteger 100 3 3 2 4", "ibinary 100 3 1 1 1",
				"iinteger 100 3 4 11 2", "iinteger 100 3 4 21 3", "iinteger 100 3 4 41 2" }, Sent());
			Assert.Contains("Notice SecurityArea.UpdateAreaState: State Ready is known", Log.ToString());
		}

		[Fact]
		public void AreaCommandsAndBypassesReachSimpl()
		{
			List<string> fired = new List<string>();
			_house.AreaCommand = (v, p) => fired.Add("house " + v + " " + p);
			_garage.AreaCommand = (v, p) => fired.Add("garage " + v + " " + p);
			_window.ZoneBypassed = v => fired.Add("window " + v);
			_door.ZoneBypassed = v => fired.Add("door " + v);
			Receive("string 100 3 5 1 2 12 34", "string 100 3 5 2 1", "iinteger 100 3 6 21 1",
				"string 100 3 5 9 2 1234", "iinteger 100 3 6 99 1", "string 100 3 4 1 2 1234");
			// Text after the area number and command value is passed on as the passcode, spaces
			// included, and it is empty for garage. Unknown area 9, unknown zone 99 and a string
			// line with command 4 fire nothing, so the door never fires.
			Assert.Equal(new[] { "house 2 12 34", "garage 1 ", "window 1" }, fired);
		}
	}
}
