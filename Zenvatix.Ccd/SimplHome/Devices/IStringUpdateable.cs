namespace Zenvatix.Ccd.SimplHome.Devices
{
    /// <summary>
    /// An endpoint that takes this kind of controller line from the control module.
    /// </summary>
    public interface IStringUpdateable
	{
		void UpdateStringValue(uint index, string value);
	}
}
