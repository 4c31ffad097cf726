/*
 * Base for security children. The security id also serves as the parent reference, so the
 * orphanage can pair the module with a SecurityEndpoint. RegisterSecurityModule must run before
 * the module is registered.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.Enums;

namespace Zenvatix.Ccd.SimplHost
{
    public abstract class ASecurityModule : IChild
	{
		int _secId;

		protected ASecurityModule() : base()
		{
		}

		/// <summary>
		/// The id becomes the parent reference as a decimal string, so 12 becomes "12".
		/// </summary>
		public void RegisterSecurityModule(UInt16 secId)
		{
			_secId = secId;
			ParentIdRef = secId.ToString();
		}

		public int SecID { get { return _secId; } }


		public string ParentIdRef { get; set; }

		/// <summary>
		/// Virtual so subclasses can change the accepted parents; a new list is built on each read.
		/// </summary>
		public virtual IEnumerable<System.Type> GoodParents
		{
			get
			{
				List<System.Type> goodParents = new List<System.Type>();
				goodParents.Add(typeof(SecurityEndpoint));
				return goodParents;
			}
		}
	}
}
