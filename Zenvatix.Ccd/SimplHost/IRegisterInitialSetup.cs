using Zenvatix.Ccd.SimplProtocol.Messages;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// A component that adds to its part of the layout's announcement.
    /// </summary>
    public interface IRegisterInitialSetup
	{
		UiComponentInfoMessage ReportSetup(UiComponentInfoMessage uinfo);
	}
}
