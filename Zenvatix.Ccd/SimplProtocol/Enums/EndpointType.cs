namespace Zenvatix.Ccd.SimplProtocol.Enums
{
    /// <summary>
    /// The kind of an endpoint, as the announcement names it.
    /// </summary>
    public enum EndpointType
	{
		UnknownEndpoint,
		apartment,
		AvDistribution,
		AvReceiver,
		sceneManagerEndpoint,
		nvxMultiViewSwitcherEndpoint,
		securityEndpoint,
		uiLayout,
		scriptedEndpoint
	}
}
