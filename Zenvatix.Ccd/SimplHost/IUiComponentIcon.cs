namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// A component that shows an icon.
    /// </summary>
    public interface IUiComponentIcon
	{
	}
}
