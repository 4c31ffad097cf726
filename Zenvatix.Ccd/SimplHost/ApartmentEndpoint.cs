/*
 * The parent endpoint for every child endpoint in the same folder. Its ParentId is its FolderName,
 * which is also the parent reference of each AChildEndpoint in that folder. Adopt copies this
 * apartment's instance id onto each child and keys the children by UniqueId.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.Enums;

namespace Zenvatix.Ccd.SimplHost
{
    public class ApartmentEndpoint : AEndpoint, IParent
	{
		public Dictionary<UInt16, AChildEndpoint> Children = new Dictionary<UInt16, AChildEndpoint>();


		public ApartmentEndpoint() : base()
		{
		}

		/// <summary>
		/// InstanceId is set before Initialise, which registers the endpoint with the message
		/// manager and the orphanage.
		/// </summary>
		public void CreateApartmentEndpoint(UInt16 uniqueId, UInt16 instanceId, SimplSharpString versionNumber, SimplSharpString friendlyName, SimplSharpString folderPositionId)
		{
			InstanceId = instanceId;
			Initialise(uniqueId, versionNumber, friendlyName, folderPositionId.ToString());
		}

		internal override EndpointType GetEndpointType()
		{
			return EndpointType.apartment;
		}

		#region IParent

		public string ParentId { get { return FolderName; } }

		public int ChildCount { get { return Children.Count; } }

		/// <summary>
		/// The instance id is copied before the duplicate check, so a child rejected for a repeated
		/// UniqueId still gets this apartment's instance id. The first child with a given id keeps
		/// its slot.
		/// </summary>
		public void Adopt(IChild orphan)
		{
			AChildEndpoint child = (orphan as AChildEndpoint);
			child.SetInstanceId(this.InstanceId);
			if (Children.ContainsKey(child.UniqueId))
			{
				Globals.gDboss.Warning("Apartment Endpoint", "Adopt", "A item with ID {0} is already present. Check the programming to make sure there aren't duplicate uniqueIds in the {1} folder", child.UniqueId, ParentId);
				return;
			}
			Globals.gDboss.Debug("Apartment Endpoint", "Adopt", "{0} is adopting {1}", this.ParentId, child.UniqueId);
			Children.Add(child.UniqueId, child);
		}

		#endregion
	}


}
