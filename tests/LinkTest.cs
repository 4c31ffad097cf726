using System;
using System.IO;
using Xunit;
using Zenvatix.Ccd.SimplHome.Devices;
using Zenvatix.Ccd.SimplHost;
using Zenvatix.Ccd.SimplHost.Orphanages;

// The library keeps its services in statics, as one program does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
	/// <summary>
	/// Each test starts a fresh program: new services, and the link and the log written to strings.
	/// </summary>
	public abstract class LinkTest
	{
		readonly StringWriter _sent = new StringWriter();
		protected readonly StringWriter Log = new StringWriter();

		protected LinkTest()
		{
			Globals.gOrphanage = new Orphanage();
			Globals.gMessageManager = new MessageManager();
			Globals.gDboss = new Dboss { Writer = Log };
			ControlModule.GetInstance().Writer = _sent;
		}

		/// <summary>
		/// The lines sent since the last call.
		/// </summary>
		protected string[] Sent()
		{
			string[] lines = _sent.ToString().Split(Environment.NewLine, StringSplitOptions.RemoveEmptyEntries);
			_sent.GetStringBuilder().Clear();
			return lines;
		}

		protected static void Receive(params string[] lines)
		{
			foreach (string line in lines)
				ControlModule.GetInstance().Receive(line);
		}

		protected static ApartmentEndpoint Apartment(ushort uniqueId, ushort instanceId, string position)
		{
			ApartmentEndpoint apartment = new ApartmentEndpoint();
			apartment.CreateApartmentEndpoint(uniqueId, instanceId, "1.00", "Home", position);
			return apartment;
		}
	}
}
