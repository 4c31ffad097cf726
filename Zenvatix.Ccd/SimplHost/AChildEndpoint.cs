/*
 * Base for endpoints that live inside an apartment folder. The parent reference is the endpoint's
 * own folder name, which equals ApartmentEndpoint.ParentId for the same folder. The apartment sets
 * the instance id on adoption.
 */
using System;
using System.Collections.Generic;
using Zenvatix.Ccd.SimplHost.Orphanages;

namespace Zenvatix.Ccd.SimplHost
{
    public abstract class AChildEndpoint : AEndpoint, IChild
	{
		protected AChildEndpoint() : base()
		{
		}

		#region IChild

		/// <summary>
		/// The setter discards its value; the reference always comes from FolderName.
		/// </summary>
		public string ParentIdRef { get { return FolderName; } set { } }

		public IEnumerable<Type> GoodParents
		{
			get
			{
				List<Type> goodParents = new List<Type>();
				goodParents.Add(typeof(ApartmentEndpoint));
				return goodParents;
			}
		}

		#endregion

		internal void SetInstanceId(UInt16 instanceId)
		{
			InstanceId = instanceId;
		}
	}
}
