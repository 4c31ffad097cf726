/*
 * Checks how endpoints are placed under apartments by their folder path and what they send and
 * receive. It covers announce output, remapped update values, debug printing, controller lines
 * that fire callbacks, scenes matched by name, and scripted elements that look up their parent.
 */
using System.Collections.Generic;
using Xunit;
using Zenvatix.Ccd.SimplHomeHost.Endpoints.NvxMultiView;
using Zenvatix.Ccd.SimplHomeHost.Endpoints.Scene;
using Zenvatix.Ccd.SimplHost;
using Zenvatix.Ccd.SimplHost.Orphanages;

namespace Tests
{
	public class EndpointTests : LinkTest
	{
		/// <summary>
		/// Records callback firings in order, so each test can compare the whole sequence.
		/// </summary>
		readonly List<string> _fired = new List<string>();

		AvReceiverEndpoint Receiver()
		{
			Apartment(1, 100, "1.2.1");
			AvReceiverEndpoint receiver = new AvReceiverEndpoint();
			receiver.Initialise(5, "1.0", "Receiver", "1.2.3");
			// Discards the lines produced by setup, so the caller's assertions see only its own
			// output.
			Sent();
			return receiver;
		}

		[Fact]
		public void ApartmentsAdoptTheirOwnFolderAndRefuseADuplicateId()
		{
			// This receiver is created before any apartment exists. Apartment 200 at folder 1.3
			// adopts it later, and it is announced under 200.
			new AvReceiverEndpoint().Initialise(5, "1.0", "Early", "1.3.9");
			ApartmentEndpoint first = Apartment(1, 100, "1.2.1");
			Apartment(2, 200, "1.3.1");
			new AvReceiverEndpoint().Initialise(5, "1.0", "Living", "1.2.2");
			// A second child with ID 5 is still announced, but Children keeps the first ("Living")
			// and a warning is logged.
			new AvReceiverEndpoint().Initialise(5, "1.0", "Twin", "1.2.3");
			Receive("announce");
			Assert.Equal(new[] {
				"endpoint 200 5 AvReceiver 1.00 1.3 Early",
				"endpoint 100 1 apartment 1.00 1.2 Home",
				"endpoint 200 2 apartment 1.00 1.3 Home",
				"endpoint 100 5 AvReceiver 1.00 1.2 Living",
				"endpoint 100 5 AvReceiver 1.00 1.2 Twin" }, Sent());
			Assert.Equal("Living", first.Children[5].FriendlyName);
			Assert.Contains("Warning Apartment Endpoint.Adopt: A item with ID 5 is already present", Log.ToString());
		}

		[Fact]
		public void ReceiverAnnouncesWhatWasRegistered()
		{
			AvReceiverEndpoint receiver = Receiver();
			receiver.RegisterPowerSupportedProperties(3);
			receiver.RegisterVolumeSupportedProperties(1);
			receiver.RegisterMuteSupportedProperties(2);
			receiver.RegisterBassSupportedProperties(3);
			receiver.RegisterTrebleSupportedProperties(2);
			receiver.RegisterLoudnessSupportedProperties(1);
			receiver.RegisterSupportedProperty(52, 1);
			receiver.RegisterSupportedProperty(53, 0);
			receiver.RegisterVolumeSupportedProperties(0);
			Receive("announce");
			string[] sent = Sent();
			Assert.Equal("endpoint 100 5 AvReceiver 1.00 1.2 Receiver", sent[1]);
			// sent[1] is the receiver's endpoint line, and the rest are "command" lines whose
			// numbers are compared after the prefix is stripped. Property 52 registered with 1
			// appears, while 53 registered with 0 does not.
			Assert.Equal(new[] { 7, 26, 2, 6, 42, 41, 43, 47, 52 }, System.Array.ConvertAll(sent[2..], l => int.Parse(l.Replace("command 100 5 ", ""))));
		}

		[Fact]
		public void ReceiverUpdatesSendRemappedLines()
		{
			AvReceiverEndpoint receiver = Receiver();
			receiver.UpdatePower(1);
			receiver.UpdateMute(2);
			receiver.UpdateLoudness(1);
			receiver.UpdateSurroundMode(3);
			receiver.UpdateSurroundMode(0);
			receiver.UpdateAudioInputSource(4);
			receiver.UpdateVideoInputSource(5);
			receiver.UpdateBass(-60);
			receiver.UpdateTreble(20);
			receiver.UpdateVolume(30);
			// Values are remapped, not passed through. Treble 20 is sent as 70 (plus 50), and bass
			// -60 would be -10 so it goes out as 0.
			Assert.Equal(new[] { "binary 100 5 49 1", "binary 100 5 41 0", "binary 100 5 39 1", "integer 100 5 9 101", "integer 100 5 9 0",
				"integer 100 5 63 4", "integer 100 5 68 5", "integer 100 5 65 0", "integer 100 5 67 70", "integer 100 5 70 30" }, Sent());
		}

		[Fact]
		public void ReceiverDebugPrintsVerboseLinesUntilTurnedOff()
		{
			AvReceiverEndpoint receiver = Receiver();
			receiver.Debug(1);
			receiver.UpdatePower(1);
			receiver.Debug(0);
			receiver.UpdatePower(0);
			// While debug is 1, an update is preceded by a "print" line naming the method and
			// value. After Debug(0), only the protocol line is sent.
			Assert.Equal(new[] { "print AvReceiverEndpoint.UpdatePower State 1", "binary 100 5 49 1", "binary 100 5 49 0" }, Sent());
		}

		[Fact]
		public void ReceiverControllerLinesFireCallbacks()
		{
			AvReceiverEndpoint receiver = Receiver();
			receiver.VolumeUpTriggered = () => _fired.Add("up");
			receiver.VolumeReleasedTriggered = () => _fired.Add("released");
			receiver.VolumeChanged = v => _fired.Add("volume " + v);
			receiver.BassChanged = v => _fired.Add("bass " + (short)v);
			receiver.TrebleChanged = v => _fired.Add("treble " + (short)v);
			Receive("binary 100 5 85 1", "binary 100 5 85 0", "integer 100 5 70 44", "binary 100 5 99 1", "integer 100 5 71 1",
				"integer 100 5 65 50", "integer 100 5 67 30");
			// Incoming tone is shifted back by 50: bass 50 gives 0 and treble 30 gives -20. Lines
			// for commands 99 and 71 fire none of the assigned callbacks.
			Assert.Equal(new[] { "up", "released", "volume 44", "bass 0", "treble -20" }, _fired);
		}

		[Fact]
		public void NvxControllerLinesFireCallbacks()
		{
			Apartment(1, 100, "1.2.1");
			NvxMultiViewSwitcherEndpoint nvx = new NvxMultiViewSwitcherEndpoint();
			nvx.Initialise(6, "1.0", "Multiview", "1.2.4");
			nvx.TvRequiredChanged = v => _fired.Add("tv " + v);
			nvx.MuteStateChanged = v => _fired.Add("mute " + v);
			nvx.VolumeChanged = v => _fired.Add("volume " + v);
			nvx.AudioChanged = (i, v) => _fired.Add("audio " + i + " " + v);
			nvx.WindowChanged = (i, v) => _fired.Add("window " + i + " " + v);
			// The same command number means different things by line kind: integer 6 and binary 3
			// fire nothing here, while iinteger 6 fires WindowChanged.
			Receive("binary 100 6 1 1", "binary 100 6 2 0", "integer 100 6 5 40", "iinteger 100 6 4 2 3", "iinteger 100 6 6 1 4",
				"binary 100 6 3 1", "integer 100 6 6 1", "iinteger 100 6 5 1 1");
			Assert.Equal(new[] { "tv 1", "mute 0", "volume 40", "audio 2 3", "window 1 4" }, _fired);
		}

		[Fact]
		public void ScenesAreAnnouncedReportedAndActivatedByName()
		{
			Apartment(1, 100, "1.2.1");
			Scene morning = new Scene();
			morning.RegisterScene("Morning", 2, 7);
			new SceneManagerEndpoint().CreateSceneManager(7, "1.0", "Scenes", "1.2.4");
			Scene movie = new Scene();
			movie.RegisterScene("Movie Night", 3, 7);
			new Scene().RegisterScene("Movie Night", 1, 7);
			// A second scene named "Movie Night" under manager 7 is refused with a notice, so only
			// indexes 2 and 3 are announced.
			Assert.Contains("Notice SceneManagerEndpoint.Adopt: Scene Manager 7 already has a scene with name Movie Night", Log.ToString());
			Receive("announce");
			// Sent()[2..] skips the apartment and scene manager endpoint lines. Morning was
			// registered before its manager existed and is announced all the same.
			Assert.Equal(new[] { "scene 100 7 2 Morning", "scene 100 7 3 Movie Night" }, Sent()[2..]);

			morning.SetAsActivated();
			movie.SetAsDeactivated();
			// Activation goes out as command 1 and deactivation as command 2, each carrying the
			// scene name.
			Assert.Equal(new[] { "string 100 7 1 Morning", "string 100 7 2 Movie Night" }, Sent());

			morning.Deactivate = () => _fired.Add("morning off");
			movie.Activate = () => _fired.Add("movie on");
			// Incoming scenes are found by name, not index. The unknown name "Nobody" and command
			// 3 fire nothing.
			Receive("string 100 7 1 Movie Night", "string 100 7 2 Morning", "string 100 7 1 Nobody", "string 100 7 3 Morning");
			Assert.Equal(new[] { "movie on", "morning off" }, _fired);
		}

		/// <summary>
		/// Exposes the non-public Parent lookup so the tests can call it.
		/// </summary>
		class Element : AScriptedElement
		{
			public IParent Found() { return Parent; }
		}

		[Fact]
		public void ScriptedElementsFindTheirParentOnceItRegisters()
		{
			Element element = new Element { ParentIdRef = "9" };
			Assert.Null(element.Found());
			// With no parent registered under "9", Parent is null and an error naming the empty
			// element name is logged.
			Assert.Contains("Error AScriptedElement.Parent: The parent object of '' with Id '9' is invalid", Log.ToString());
			ScriptedEndpoint endpoint = new ScriptedEndpoint();
			endpoint.Initialise(9, "1.0", "Script", "1.2.5");
			// The same element finds the endpoint once it registers, so a failed lookup is not
			// kept.
			Assert.Same(endpoint, element.Found());

			ScriptedObjectListProperty list = new ScriptedObjectListProperty();
			list.RegisterListProperty("rooms");
			// A list property registered by name can also serve as a parent, matched by that name.
			Assert.Same(list, new Element { ParentIdRef = "rooms" }.Found());
		}
	}
}
