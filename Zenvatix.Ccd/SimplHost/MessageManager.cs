using System.Collections.Generic;
using Zenvatix.Ccd.SimplHome.Devices;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// Keeps the endpoints that have been initialised (the awakened list), which the control
    /// module addresses and announces, and hands on the control module as the messager.
    /// </summary>
    public class MessageManager
	{
		readonly List<AEndpoint> _awakenedEndpoints = new List<AEndpoint>();

		internal List<AEndpoint> AwakenedEndpoints { get { return _awakenedEndpoints; } }

		public void AddMessagingEndpointToAwakenedList(AEndpoint endpoint)
		{
			_awakenedEndpoints.Add(endpoint);
		}

		public ControlModule GetMessager()
		{
			return ControlModule.GetInstance();
		}
	}
}
