using System.Collections.Generic;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.Enums;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// An endpoint that scripted elements name as their parent by its unique id.
    /// </summary>
    public class ScriptedEndpoint : AChildEndpoint, IParent
	{
		readonly List<IChild> _children = new List<IChild>();

		public ScriptedEndpoint() : base()
		{
		}

		internal override EndpointType GetEndpointType()
		{
			return EndpointType.scriptedEndpoint;
		}

		#region IParent

		public string ParentId { get { return UniqueId.ToString(); } }

		public int ChildCount { get { return _children.Count; } }

		public void Adopt(IChild orphan)
		{
			_children.Add(orphan);
		}

		#endregion
	}
}
