namespace Zenvatix.Ccd.SimplProtocol.Enums
{
    /// <summary>
    /// How an AV distribution output's volume is controlled. A SIMPL+ module may register any
    /// value; the default is WithMute.
    /// </summary>
    public enum VolumeControlType
	{
		WithMute
	}
}
