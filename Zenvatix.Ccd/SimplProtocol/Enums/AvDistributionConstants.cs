namespace Zenvatix.Ccd.SimplProtocol.Enums
{
    /// <summary>
    /// The command indexes of an AV distribution endpoint's lines.
    /// </summary>
    public enum AvDistributionConstants
	{
		VideoOutputRoute = 1,
		AudioOutputRoute = 2,
		OutputVolume = 3,
		OutputTreble = 4,
		OutputBass = 5,
		OutputMute = 6,
		OutputVolumeUp = 7,
		OutputVolumeDown = 8
	}
}
