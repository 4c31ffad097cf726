/*
 * Bridges an AV receiver between SIMPL+ and the control module using fixed numeric indexes. The
 * Register methods declare capabilities by appending command numbers to a list exposed as
 * RegisteredCommands. The Update methods push receiver state out through the ControlModule
 * singleton, remapping surround mode, bass and treble on the way. UpdateBinaryState and
 * UpdateIntegerValue take indexed values coming back and raise the matching SPlus delegates. Debug
 * turns on logging of each outgoing value.
 */
using System.Collections.Generic;
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHome.Devices;
using Zenvatix.Ccd.SimplProtocol.Enums;
using Zenvatix.Ccd.SimplProtocol.Messages;

namespace Zenvatix.Ccd.SimplHost
{
	public class AvReceiverEndpoint : AChildEndpoint, IBinaryUpdateable, IIntegerUpdateable
	{
		#region FIELDS

		/// <summary>
		/// When true, each Update method logs its raw input before sending. Set by Debug.
		/// </summary>
		bool _isVerbose;
		/// <summary>
		/// Keeps command numbers in the order they were added. Duplicates are kept, so registering
		/// the same capability twice lists it twice.
		/// </summary>
		private readonly List<int> _registeredCommands = new List<int>();

		#endregion

		#region CONSTRUCTORS

		public AvReceiverEndpoint()
		{
		}

		#endregion

		#region EVENTS

		public SPlusIntegerDelegate PresetModeChanged { get; set; }
		public SPlusIntegerDelegate AudioInputSourceChanged { get; set; }
		public SPlusIntegerDelegate BassChanged { get; set; }
		public SPlusIntegerDelegate TrebleChanged { get; set; }
		public SPlusIntegerDelegate VideoInputSourceChanged { get; set; }
		public SPlusIntegerDelegate VolumeChanged { get; set; }

		public SPlusEmptyDelegate LoudnessOffTriggered { get; set; }
		public SPlusEmptyDelegate LoudnessOnTriggered { get; set; }
		public SPlusEmptyDelegate MuteTriggered { get; set; }
		public SPlusEmptyDelegate MuteOffTriggered { get; set; }
		public SPlusEmptyDelegate MuteOnTriggered { get; set; }
		public SPlusEmptyDelegate PowerOffTriggered { get; set; }
		public SPlusEmptyDelegate PowerOnTriggered { get; set; }
		public SPlusEmptyDelegate PowerToggleTriggered { get; set; }
		public SPlusEmptyDelegate SurroundModeCycleTriggered { get; set; }
		public SPlusEmptyDelegate ToggleLoudnessTriggered { get; set; }
		public SPlusEmptyDelegate TrebleUpTriggered { get; set; }
		public SPlusEmptyDelegate TrebleDownTriggered { get; set; }
		public SPlusEmptyDelegate TrebleReleasedTriggered { get; set; }
		public SPlusEmptyDelegate BassUpTriggered { get; set; }
		public SPlusEmptyDelegate BassDownTriggered { get; set; }
		public SPlusEmptyDelegate BassReleasedTriggered { get; set; }
		public SPlusEmptyDelegate VolumeDownTriggered { get; set; }
		public SPlusEmptyDelegate VolumeUpTriggered { get; set; }
		public SPlusEmptyDelegate VolumeReleasedTriggered { get; set; }

		#endregion

		#region PROPERTIES

		/// <summary>
		/// Returns the live list, not a copy, so anyone holding it sees later registrations.
		/// </summary>
		internal List<int> RegisteredCommands
		{
			get { return _registeredCommands; }
		}

		internal override EndpointType GetEndpointType()
		{
			return EndpointType.AvReceiver;
		}

		#endregion

		#region METHODS

		/// <summary>
		/// Adds the raw supValue whenever isSupported is nonzero; a zero isSupported adds nothing.
		/// </summary>
		public void RegisterSupportedProperty(ushort supValue, ushort isSupported)
		{
			if (isSupported != 0)
			{
				_registeredCommands.Add(supValue);
			}
		}

		/// <summary>
		/// supValue works as a two-bit mask: 1 adds 26, 2 adds 7, and 3 adds both. Any other value,
		/// including 0, adds nothing. The Register methods below follow the same pattern, each with
		/// its own pair of numbers.
		/// </summary>
		public void RegisterPowerSupportedProperties(ushort supValue)
		{
			switch (supValue)
			{
				case 1:
					_registeredCommands.Add(26); //PowerOnTriggered
					break;
				case 2:
					_registeredCommands.Add(7); //PowerOffTriggered
					break;
				case 3:
					_registeredCommands.Add(7); //PowerOffTriggered
					_registeredCommands.Add(26); //PowerOnTriggered
					break;
			}
		}

		public void RegisterVolumeSupportedProperties(ushort supValue)
		{
			switch (supValue)
			{
				case 1:
					_registeredCommands.Add(2); //VolumeUpTriggered
					break;
				case 2:
					_registeredCommands.Add(22); //VolumeDownTriggered
					break;
				case 3:
					_registeredCommands.Add(2); //VolumeUpTriggered
					_registeredCommands.Add(22); //VolumeDownTriggered
					break;
			}
		}

		public void RegisterMuteSupportedProperties(ushort supValue)
		{
			switch (supValue)
			{
				case 1:
					_registeredCommands.Add(14); //MuteTriggered
					break;
				case 2:
					_registeredCommands.Add(6); //MuteOffTriggered
					break;
				case 3:
					_registeredCommands.Add(14); //MuteTriggered
					_registeredCommands.Add(6); //MuteOffTriggered
					break;
			}
		}

		public void RegisterBassSupportedProperties(ushort supValue)
		{
			switch (supValue)
			{
				case 1:
					_registeredCommands.Add(42); //BassUpTriggered
					break;
				case 2:
					_registeredCommands.Add(41); //BassDownTriggered
					break;
				case 3:
					_registeredCommands.Add(42); //BassUpTriggered
					_registeredCommands.Add(41); //BassDownTriggered
					break;
			}
		}

		public void RegisterTrebleSupportedProperties(ushort supValue)
		{
			switch (supValue)
			{
				case 1:
					_registeredCommands.Add(44); //TrebleUpTriggered
					break;
				case 2:
					_registeredCommands.Add(43); //TrebleDownTriggered
					break;
				case 3:
					_registeredCommands.Add(44); //TrebleUpTriggered
					_registeredCommands.Add(43); //TrebleDownTriggered
					break;
			}
		}

		/// <summary>
		/// Follows the same mask pattern. Here 2 adds 46, and 3 adds 47 then 46.
		/// </summary>
		public void RegisterLoudnessSupportedProperties(ushort supValue)
		{
			switch (supValue)
			{
				case 1:
					_registeredCommands.Add(47); //ToggleLoudnessTriggered
					break;
				case 2:
					_registeredCommands.Add(46); //LoudnessOnTriggered
					break;
				case 3:
					_registeredCommands.Add(47); //ToggleLoudnessTriggered
					_registeredCommands.Add(46); //LoudnessOnTriggered
					break;
			}
		}

		/// <summary>
		/// Any nonzero isOn turns logging on, and 0 turns it off.
		/// </summary>
		public void Debug(ushort isOn)
		{
			_isVerbose = isOn > 0;
		}

		/// <summary>
		/// Only state 1 sends true on binary index 49. A value of 0, 2 or anything else sends
		/// false.
		/// </summary>
		public void UpdatePower(ushort state)
		{
			if (_isVerbose)
				ControlModule.GetInstance().Output("AvReceiverEndpoint", "UpdatePower", "State {0}", state);

			bool powerState = (state == 1);
			ControlModule.GetInstance().SendBinaryState(InstanceId, UniqueId, 49, powerState);
		}

		/// <summary>
		/// Uses the same 1-means-true rule on binary index 41. UpdateBinaryState maps that same
		/// index to MuteTriggered on the way back.
		/// </summary>
		public void UpdateMute(ushort state)
		{
			if (_isVerbose)
				ControlModule.GetInstance().Output("AvReceiverEndpoint", "UpdateMute", "State {0}", state);

			bool muteState = (state == 1);
			ControlModule.GetInstance().SendBinaryState(InstanceId, UniqueId, 41, muteState);
		}

		public void UpdateLoudness(ushort state)
		{
			if (_isVerbose)
				ControlModule.GetInstance().Output("AvReceiverEndpoint", "UpdateLoudness", "State {0}", state);

			bool loudnessState = (state == 1);
			ControlModule.GetInstance().SendBinaryState(InstanceId, UniqueId, 39, loudnessState);
		}

		/// <summary>
		/// Maps each SIMPL surround mode n above 0 to (n - 1) * 50 + 1: 1 stays 1, 2 becomes 51 and
		/// 3 becomes 101. Zero is sent as zero. The log shows the value before remapping.
		/// </summary>
		public void UpdateSurroundMode(ushort value)
		{
			uint remappedValue = value;

			//translate simpl surround mode to index of preset (since we have 50 channel on/off)
			if (value != 0)
				remappedValue = ((uint) value - 1)*50 + 1;

			if (_isVerbose)
				ControlModule.GetInstance().Output("AvReceiverEndpoint", "UpdateSurroundMode", "value {0}", value);

			ControlModule.GetInstance().SendIntegerValue(InstanceId, UniqueId, 9, remappedValue);
		}

		public void UpdateAudioInputSource(ushort value)
		{
			if (_isVerbose)
				ControlModule.GetInstance().Output("AvReceiverEndpoint", "UpdateAudioInputSource", "value {0}", value);

			ControlModule.GetInstance().SendIntegerValue(InstanceId, UniqueId, 63, value);
		}

		public void UpdateVideoInputSource(ushort value)
		{
			if (_isVerbose)
				ControlModule.GetInstance().Output("AvReceiverEndpoint", "UpdateVideoInputSource", "value {0}", value);

			ControlModule.GetInstance().SendIntegerValue(InstanceId, UniqueId, 68, value);
		}

		/// <summary>
		/// Shifts the signed SIMPL value up by 50 and clamps it to 0..100. For example, -12 goes
		/// out as 38, 60 becomes 110 and is capped at 100, and -70 becomes -20 and is raised to 0.
		/// UpdateIntegerValue subtracts the 50 again on the way back.
		/// </summary>
		public void UpdateBass(short value)
		{
			if (_isVerbose)
				ControlModule.GetInstance().Output("AvReceiverEndpoint", "UpdateBass", "value {0}", value);

			// The sum is computed as an int and cast back to short. Inputs within 50 of
			// short.MaxValue therefore wrap negative and clamp to 0.
			value = (short) (value + 50);

			if (value > 100)
				value = 100;
			else if (value < 0) value = 0;

			uint remappedValue = (uint) value;
			ControlModule.GetInstance().SendIntegerValue(InstanceId, UniqueId, 65, remappedValue);
		}

		/// <summary>
		/// Applies the same +50 shift and 0..100 clamp as UpdateBass, but sends on index 67 instead
		/// of 65.
		/// </summary>
		public void UpdateTreble(short value)
		{
			if (_isVerbose)
				ControlModule.GetInstance().Output("AvReceiverEndpoint", "UpdateTreble", "value {0}", value);

			value = (short) (value + 50);

			if (value > 100)
				value = 100;
			else if (value < 0) value = 0;

			uint remappedValue = (uint) value;
			ControlModule.GetInstance().SendIntegerValue(InstanceId, UniqueId, 67, remappedValue);
		}

		/// <summary>
		/// Sends the value unchanged, with no clamp, unlike bass and treble.
		/// </summary>
		public void UpdateVolume(ushort value)
		{
			if (_isVerbose)
				ControlModule.GetInstance().Output("AvReceiverEndpoint", "UpdateVolume", "value {0}", value);

			ControlModule.GetInstance().SendIntegerValue(InstanceId, UniqueId, 70, value);
		}

		/// <summary>
		/// Most indexes fire their delegate whatever state is, so a false on index 49 still raises
		/// PowerOnTriggered. The treble, bass and volume indexes treat state as press and release:
		/// true fires up or down, and false fires the shared released delegate. Unlisted indexes
		/// are ignored.
		/// </summary>
		public void UpdateBinaryState(uint index, bool state)
		{
			switch (index)
			{
				case 38: // Loudness Off
					TriggerEvent(LoudnessOffTriggered);
					break;
				case 39: // Loudness On
					TriggerEvent(LoudnessOnTriggered);
					break;
				case 41: // Mute
					TriggerEvent(MuteTriggered);
					break;
				case 42: // Mute (Off)
					TriggerEvent(MuteOffTriggered);
					break;
				case 43: // Mute (On)
					TriggerEvent(MuteOnTriggered);
					break;
				case 48: // Power (Off)
					TriggerEvent(PowerOffTriggered);
					break;
				case 49: // Power (On)
					TriggerEvent(PowerOnTriggered);
					break;
				case 50: // Power Toggle
					TriggerEvent(PowerToggleTriggered);
					break;
				case 76: // Surround Mode
					TriggerEvent(SurroundModeCycleTriggered);
					break;
				case 78: // Loudness Toggle
					TriggerEvent(ToggleLoudnessTriggered);
					break;
				case 83: // Treble (Up) fake it
					TriggerEvent(state ? TrebleUpTriggered : TrebleReleasedTriggered);
					break;
				case 82: // Treble (Down) fake it
					TriggerEvent(state ? TrebleDownTriggered : TrebleReleasedTriggered);
					break;
				case 7: // Bass (Up)
					TriggerEvent(state ? BassUpTriggered : BassReleasedTriggered);
					break;
				case 6: // Bass (Down)
					TriggerEvent(state ? BassDownTriggered : BassReleasedTriggered);
					break;
				case 85: // Volume (Up) fake it
					TriggerEvent(state ? VolumeUpTriggered : VolumeReleasedTriggered);
					break;
				case 84: // Volume (Down) fake it
					TriggerEvent(state ? VolumeDownTriggered : VolumeReleasedTriggered);
					break;
			}
		}

		public void UpdateIntegerValue(uint index, uint value)
		{
			// Values are forwarded as received, except Bass and Treble, which are shifted back by the
			// 50 that UpdateBass and UpdateTreble add. Unlisted indexes are ignored.
			switch (index)
			{
				case 52: // Preset Mode
					TriggerEvent(PresetModeChanged, value);
					break;
				case 63: // Audio Input Source
					TriggerEvent(AudioInputSourceChanged, value);
					break;
				case 65: // Bass
					// value is unsigned, so a received 38 makes 38 - 50 wrap to a large uint.
					// After the ushort cast, its low 16 bits are the signed pattern of -12.
					TriggerEvent(BassChanged, value - 50);
					break;
				case 67: // Treble
					TriggerEvent(TrebleChanged, value - 50);
					break;
				case 68: // Video Input Source
					TriggerEvent(VideoInputSourceChanged, value);
					break;
				case 70: // Volume
					TriggerEvent(VolumeChanged, value);
					break;
			}
		}

		#endregion

		#region EVENT PROCESSING

		/// <summary>
		/// Narrows to ushort, keeping only the low 16 bits of value.
		/// </summary>
		private void TriggerEvent(SPlusIntegerDelegate eventHandler, uint value)
		{
			if (eventHandler != null)
				eventHandler((ushort) value);
		}

		/// <summary>
		/// Sends 1 for true and 0 for false.
		/// </summary>
		private void TriggerEvent(SPlusIntegerDelegate eventHandler, bool state)
		{
			if (eventHandler != null)
				eventHandler((ushort) (state ? 1 : 0));
		}

		/// <summary>
		/// Raises the parameterless delegate only when one is attached.
		/// </summary>
		private void TriggerEvent(SPlusEmptyDelegate eventHandler)
		{
			if (eventHandler != null)
				eventHandler();
		}

		#endregion
	} // class AvReceiverEndpoint
} // namespace Zenvatix.Ccd.SimplHost
