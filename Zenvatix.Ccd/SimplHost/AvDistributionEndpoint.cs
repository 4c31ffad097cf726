/*
 * Bridges one AV distribution device between SIMPL+ and the control module, with an output index
 * on both sides. Inbound, UpdateIndexedBinaryState and UpdateIndexedIntegerValue cast the command
 * index to AvDistributionConstants and pass the output index and value to a private helper. That
 * helper raises the matching SPlus delegate with both values narrowed to ushort. Outbound, SetMute
 * and SetVolume record the value in a per-output array, then send it through the ControlModule
 * singleton with this endpoint's InstanceId and UniqueId.
 */
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHome.Devices;
using Zenvatix.Ccd.SimplProtocol.Enums;
using Zenvatix.Ccd.SimplProtocol.Messages;

namespace Zenvatix.Ccd.SimplHost
{
    public class AvDistributionEndpoint : AChildEndpoint, IIndexedBinaryUpdateable, IIndexedIntegerUpdateable
    {
        #region FIELDS

        /// <summary>
        /// Holds the last volume sent by SetVolume for each output, stored at output index minus
        /// one. With 32 slots, outputs run from 1 to 32. Inbound volume changes do not write here.
        /// </summary>
        public uint[] VolumeLevels;
        public bool[] MuteStates;

        /// <summary>
        /// Starts as WithMute from the constructor and changes only through
        /// RegisterVolumeSupportedProperties.
        /// </summary>
        private VolumeControlType _volumeControlType;

        #endregion

        #region EVENTS

        /// <summary>
        /// Each delegate takes (output index, value). If a delegate is null, that change is simply
        /// not raised.
        /// </summary>
        public SPlusIndexIntegerDelegate AudioOutputRouteChanged { get; set; }
        public SPlusIndexIntegerDelegate VideoOutputRouteChanged { get; set; }
        public SPlusIndexIntegerDelegate OutputVolumeChanged { get; set; }
        public SPlusIndexIntegerDelegate OutputTrebleChanged { get; set; }
        public SPlusIndexIntegerDelegate OutputBassChanged { get; set; }
        public SPlusIndexIntegerDelegate OutputMuteChanged { get; set; }
        public SPlusIndexIntegerDelegate OutputVolumeUpChanged { get; set; }
        public SPlusIndexIntegerDelegate OutputVolumeDownChanged { get; set; }

        #endregion

        #region CONSTRUCTORS

        public AvDistributionEndpoint()
        {
            VolumeLevels = new uint[32];
            MuteStates = new bool[32];
            VolumeControlType = VolumeControlType.WithMute;
        }

        #endregion

        #region PROPERTIES

        internal VolumeControlType VolumeControlType
        {
            get { return _volumeControlType; }
            private set { _volumeControlType = value; }
        }

        internal override EndpointType GetEndpointType()
        {
            return EndpointType.AvDistribution;
        }

        #endregion

        #region METHODS

        /// <summary>
        /// Casts the raw number straight to the enum with no range check, so any ushort is stored,
        /// including values with no named member.
        /// </summary>
        public void RegisterVolumeSupportedProperties(ushort volumeType)
        {
            VolumeControlType = (VolumeControlType) volumeType;
        }

        /// <summary>
        /// Command indexes not listed fall through the switch and are dropped. Mute goes through
        /// UpdateIndexedMute, while volume up and down are raised directly as 1 for true and 0 for
        /// false.
        /// </summary>
        public void UpdateIndexedBinaryState(uint cmdIndex, uint index, bool state)
        {
            switch ((AvDistributionConstants) cmdIndex)
            {
                case AvDistributionConstants.OutputMute:
                    UpdateIndexedMute(index, state);
                    break;
                case AvDistributionConstants.OutputVolumeUp:
                    TriggerEvent(OutputVolumeUpChanged, index, state);
                    break;
                case AvDistributionConstants.OutputVolumeDown:
                    TriggerEvent(OutputVolumeDownChanged, index, state);
                    break;
            }
        }

        /// <summary>
        /// Dispatches by command index and ignores indexes that are not listed. The helpers narrow
        /// both uint arguments to ushort, so only the low 16 bits reach SIMPL+.
        /// </summary>
        public void UpdateIndexedIntegerValue(uint cmdIndex, uint index, uint value)
        {
            switch ((AvDistributionConstants) cmdIndex)
            {
                case AvDistributionConstants.AudioOutputRoute:
                    UpdateIndexedAudioOutputRoute(index, value);
                    break;
                case AvDistributionConstants.VideoOutputRoute:
                    UpdateIndexedVideoOutputRoute(index, value);
                    break;
                case AvDistributionConstants.OutputVolume:
                    UpdateIndexedVolume(index, value);
                    break;
                case AvDistributionConstants.OutputTreble:
                    UpdateIndexedTreble(index, value);
                    break;
                case AvDistributionConstants.OutputBass:
                    UpdateIndexedBass(index, value);
                    break;
            }
        }

        private void UpdateIndexedAudioOutputRoute(uint simplOutputIndex, uint audioInputIndex)
        {
            // Reads the property once into a local, so the null check and the call use the same
            // delegate.
            SPlusIndexIntegerDelegate handler = AudioOutputRouteChanged;

            if (handler != null)
                handler((ushort) simplOutputIndex, (ushort) audioInputIndex);
        }

        private void UpdateIndexedVideoOutputRoute(uint simplOutputIndex, uint videoInputIndex)
        {
            SPlusIndexIntegerDelegate handler = VideoOutputRouteChanged;

            if (handler != null)
                handler((ushort) simplOutputIndex, (ushort) videoInputIndex);
        }

        private void UpdateIndexedVolume(uint simplOutputIndex, uint intValue)
        {
            SPlusIndexIntegerDelegate handler = OutputVolumeChanged;

            if (handler != null)
                handler((ushort) simplOutputIndex, (ushort) intValue);
        }

        private void UpdateIndexedTreble(uint simplOutputIndex, uint intValue)
        {
            SPlusIndexIntegerDelegate handler = OutputTrebleChanged;

            if (handler != null)
            {
                // Recentres the value around 32768: 32768 becomes 0 and 32778 becomes 10. 32758
                // becomes -10, which the ushort cast carries as 65526, the same 16 bits as a
                // signed -10.
                int remap = (int) intValue - 32768;
                handler((ushort) simplOutputIndex, (ushort) remap);
            }
        }

        private void UpdateIndexedBass(uint simplOutputIndex, uint intValue)
        {
            SPlusIndexIntegerDelegate handler = OutputBassChanged;

            if (handler != null)
            {
                // Uses the same recentring as treble: 32768 maps to 0, and values below it go out
                // as the 16-bit pattern of a negative number.
                int remap = (int) intValue - 32768;
                handler((ushort) simplOutputIndex, (ushort) remap);
            }
        }

        private void UpdateIndexedMute(uint simplOutputIndex, bool state)
        {
            TriggerEvent(OutputMuteChanged, simplOutputIndex, state);
        }

        /// <summary>
        /// Shared by mute and volume up/down. It turns the bool into 1 or 0 and skips the call when
        /// no delegate is attached.
        /// </summary>
        private static void TriggerEvent(SPlusIndexIntegerDelegate eventHandler, uint index, bool state)
        {
            if (eventHandler != null)
                eventHandler((ushort) index, (ushort) (state ? 1 : 0));
        }

        /// <summary>
        /// outputIdx is 1-based because it is stored at outputIdx - 1. A value of 0 or above 32
        /// falls outside the array and throws before anything is sent. Only muteOn equal to 1
        /// counts as muted, so 2 is sent as false.
        /// </summary>
        public void SetMute(ushort outputIdx, ushort muteOn)
        {
            MuteStates[outputIdx - 1] = (muteOn == 1);
            ControlModule.GetInstance().SendIndexedBinaryState(InstanceId, UniqueId, (uint) AvDistributionConstants.OutputMute, outputIdx, muteOn == 1);
        }

        /// <summary>
        /// Uses the same 1-based indexing as SetMute. The array is written before the send, so it
        /// already holds the new value if the send throws.
        /// </summary>
        public void SetVolume(ushort outputIdx, ushort vol)
        {
            VolumeLevels[outputIdx - 1] = vol;
            ControlModule.GetInstance().SendIndexedIntegerValue(InstanceId, UniqueId, (uint) AvDistributionConstants.OutputVolume, outputIdx, vol);
        }

        #endregion
    }
}
