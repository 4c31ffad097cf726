/*
 * Drives the AV distribution module through its SIMPL joins and through controller lines, then
 * checks what reaches each side. Outgoing lines have the form "kind apartment endpoint command
 * index value". Input join n maps to index n+1. Each command owns a block of output joins, with
 * index 1 at the block start.
 */
using System.Collections.Generic;
using System.Reflection;
using UserModule_SIMPL_HOME_AV_DISTRIBUTION_V4_07;
using Xunit;
using Zenvatix.Ccd.SimplHost;

namespace Tests
{
	/// <summary>
	/// The module in the stand-in host, started by the example.
	/// </summary>
	public class AvDistributionModuleTests : LinkTest
	{
		/// <summary>
		/// xUnit builds a new class instance for each test, so every test starts with a fresh
		/// module.
		/// </summary>
		readonly UserModuleClass_SIMPL_HOME_AV_DISTRIBUTION_V4_07 _module;

		public AvDistributionModuleTests()
		{
			_module = Example.Program.Start(line => { });
		}

		/// <summary>
		/// Reads the current value of an analog output join. The test below checks route, volume
		/// and tone results this way.
		/// </summary>
		int Analog(uint join) { return _module.m_AnalogOutputList[join].Value; }
		int Digital(uint join) { return _module.m_DigitalOutputList[join].Value; }

		[Fact]
		public void AnnouncesTheApartmentAndTheAdoptedEndpoint()
		{
			// The module's endpoint is adopted by apartment 100 as endpoint 2, and it also
			// announces its volume control.
			Receive("announce");
			Assert.Equal(new[] {
				"endpoint 100 1 apartment 1.00 1.2 Apartment",
				"endpoint 100 2 AvDistribution 4.07 1.2 AV Distribution",
				"volumecontrol 100 2 WithMute" }, Sent());
		}

		[Fact]
		public void MuteFeedbackSendsIndexedOutputMute()
		{
			_module.m_DigitalInputList[0].Set(true);
			_module.m_DigitalInputList[2].Set(true);
			_module.m_DigitalInputList[0].Set(false);
			_module.m_DigitalInputList[2].Set(false);
			// Digital inputs 0 and 2 become mute command 6 at indexes 1 and 3, on rise and fall
			// alike.
			Assert.Equal(new[] { "ibinary 100 2 6 1 1", "ibinary 100 2 6 3 1", "ibinary 100 2 6 1 0", "ibinary 100 2 6 3 0" }, Sent());
		}

		[Fact]
		public void VolumeFeedbackSendsIndexedOutputVolume()
		{
			_module.m_AnalogInputList[1].Set(40);
			_module.m_AnalogInputList[4].Set(55);
			// Analog input 1 gives index 2 and input 4 gives index 5, each under volume command 3.
			Assert.Equal(new[] { "iinteger 100 2 3 2 40", "iinteger 100 2 3 5 55" }, Sent());
		}

		[Fact]
		public void RoutesAndVolumeReachTheOutputJoinsAndToneIsRecentred()
		{
			// The endpoint sits in a non-public field, so reflection is used to reach its tone
			// delegates.
			AvDistributionEndpoint endpoint = (AvDistributionEndpoint)typeof(UserModuleClass_SIMPL_HOME_AV_DISTRIBUTION_V4_07)
				.GetField("G_EP", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(_module);
			List<string> tone = new List<string>();
			// The original delegates are kept and called from the wrappers, so the module's own
			// handling still runs while the arguments are recorded.
			SPlusIndexIntegerDelegate treble = endpoint.OutputTrebleChanged, bass = endpoint.OutputBassChanged;
			endpoint.OutputTrebleChanged = (o, v) => { tone.Add("treble " + o + " " + v); treble(o, v); };
			endpoint.OutputBassChanged = (o, v) => { tone.Add("bass " + o + " " + v); bass(o, v); };

			// Command 1 writes analog output 32+index-1, command 2 writes 64+index-1, and command
			// 3 (volume) writes index-1.
			Receive("iinteger 100 2 1 1 3", "iinteger 100 2 1 4 7", "iinteger 100 2 2 1 5", "iinteger 100 2 2 4 6",
				"iinteger 100 2 3 1 30", "iinteger 100 2 3 4 60", "iinteger 100 2 4 1 32778", "iinteger 100 2 5 4 32758");

			Assert.Equal(new[] { 3, 7, 5, 6, 30, 60 }, new[] { Analog(32), Analog(35), Analog(64), Analog(67), Analog(0), Analog(3) });
			// Tone is recentred on 32768: treble 32778 becomes 10. Bass 32758 becomes -10, which
			// is delivered as 65526 in 16 bits.
			Assert.Equal(new[] { "treble 1 10", "bass 4 65526" }, tone);
		}

		[Fact]
		public void MuteAndVolumeUpDownSetTheOutputJoinsOnThenOff()
		{
			// Mute (6), volume up (7) and volume down (8) map to digital outputs index-1,
			// 32+index-1 and 64+index-1. Here that gives joins 0, 33 and 66.
			Receive("ibinary 100 2 6 1 1", "ibinary 100 2 7 2 1", "ibinary 100 2 8 3 1");
			Assert.Equal(new[] { 1, 1, 1 }, new[] { Digital(0), Digital(33), Digital(66) });
			Receive("ibinary 100 2 6 1 0", "ibinary 100 2 7 2 0", "ibinary 100 2 8 3 0");
			Assert.Equal(new[] { 0, 0, 0 }, new[] { Digital(0), Digital(33), Digital(66) });
		}

		[Fact]
		public void LinesForNoEndpointOrAnUnknownCommandChangeNothing()
		{
			// These lines are rejected: wrong endpoint 9, wrong apartment 101, unknown command 99
			// of both kinds, a "binary" line without an index, and a truncated line. Only the last
			// one is logged.
			Receive("ibinary 100 9 6 1 1", "ibinary 101 2 6 1 1", "ibinary 100 2 99 1 1", "iinteger 100 2 99 1 5", "binary 100 2 6 1", "ibinary 100 2");
			Assert.Equal(0, Digital(0));
			Assert.Equal(0, Analog(0));
			Assert.Contains("Error ControlModule.Receive: Cannot read 'ibinary 100 2'", Log.ToString());
			// A valid line after the rejected ones still works, so a bad line does not stop later
			// handling.
			Receive("ibinary 100 2 6 1 1");
			Assert.Equal(1, Digital(0));
		}
	}
}
