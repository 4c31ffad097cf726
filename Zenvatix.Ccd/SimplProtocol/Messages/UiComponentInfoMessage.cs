using System.Collections.Generic;

namespace Zenvatix.Ccd.SimplProtocol.Messages
{
    /// <summary>
    /// What a UI component adds to its part of the layout's announcement.
    /// </summary>
    public class UiComponentInfoMessage
	{
		List<string> _availableValues = new List<string>();

		public List<string> AvailableValues { get { return _availableValues; } set { _availableValues = value; } }
	}
}
