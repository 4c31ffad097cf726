namespace Zenvatix.Ccd.SimplHome.Devices
{
    /// <summary>
    /// An endpoint that takes this kind of controller line from the control module.
    /// </summary>
    public interface IIntegerUpdateable
	{
		void UpdateIntegerValue(uint index, uint value);
	}
}
