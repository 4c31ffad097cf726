namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// A component that shows a label.
    /// </summary>
    public interface IUiComponentLabel
	{
	}
}
