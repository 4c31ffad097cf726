/*
 * Links endpoints to the home controller through one text line per message. Send joins a kind and
 * its fields with spaces under a lock and writes them to Writer. Until a host sets Writer, the
 * writer is TextWriter.Null and every line is dropped. Receive splits each incoming line and finds
 * the target in MessageManager's awakened list by instance id and unique id. It then passes the
 * values to whichever update interface that endpoint implements. An "announce" line instead makes
 * Announce describe every awakened endpoint.
 */
using System;
using System.IO;
using Zenvatix.Ccd.SimplHomeHost.Endpoints.Scene;
using Zenvatix.Ccd.SimplHost;
using Zenvatix.Ccd.SimplProtocol.Messages;

namespace Zenvatix.Ccd.SimplHome.Devices
{
    /// <summary>
    /// The text link to the home controller: one message a line, fields split by single spaces,
    /// a string value last. Outgoing lines go to Writer; each incoming line comes through Receive
    /// and reaches the awakened endpoint that it addresses by instance id and unique id.
    /// </summary>
    public class ControlModule
	{
		/// <summary>
		/// Created once when the type initialises; GetInstance, and through it
		/// MessageManager.GetMessager, always return this same object.
		/// </summary>
		static readonly ControlModule _instance = new ControlModule();
		readonly object _writeLock = new object();
		TextWriter _writer = TextWriter.Null;

		public static ControlModule GetInstance()
		{
			return _instance;
		}

		public TextWriter Writer { get { return _writer; } set { _writer = value; } }

		/// <summary>
		/// A verbose line for a person; the controller passes it over.
		/// </summary>
		public void Output(string className, string methodName, string format, params object[] args)
		{
			// The formatted text is the last field, so any spaces in it survive: Output("Area",
			// "Set", "{0} on", 3) writes "print Area.Set 3 on".
			Send("print", className + "." + methodName, string.Format(format, args));
		}

		public void SendBinaryState(UInt16 instanceId, UInt16 uniqueId, uint index, bool state)
		{
			Send("binary", instanceId, uniqueId, index, state ? 1 : 0);
		}

		public void SendIntegerValue(UInt16 instanceId, UInt16 uniqueId, uint index, uint value)
		{
			Send("integer", instanceId, uniqueId, index, value);
		}

		public void SendStringValue(UInt16 instanceId, UInt16 uniqueId, uint index, string value)
		{
			Send("string", instanceId, uniqueId, index, value);
		}

		public void SendIndexedBinaryState(UInt16 instanceId, UInt16 uniqueId, uint cmdIndex, uint index, bool state)
		{
			Send("ibinary", instanceId, uniqueId, cmdIndex, index, state ? 1 : 0);
		}

		public void SendIndexedIntegerValue(UInt16 instanceId, UInt16 uniqueId, uint cmdIndex, uint index, uint value)
		{
			Send("iinteger", instanceId, uniqueId, cmdIndex, index, value);
		}

		internal void Send(string kind, params object[] fields)
		{
			// Holding the lock stops lines written from different threads from mixing inside one
			// line.
			lock (_writeLock)
			{
				// Each field is written with its ToString, so SendBinaryState(1, 100, 2, true)
				// writes "binary 1 100 2 1".
				_writer.WriteLine(kind + " " + string.Join(" ", fields));
			}
		}

		/// <summary>
		/// Takes one controller line. A line for an endpoint that does not exist, or that the
		/// endpoint cannot take, changes nothing; one that cannot be read is logged.
		/// </summary>
		public void Receive(string line)
		{
			try
			{
				// Split keeps empty fields, so a double space moves every later field one place
				// along.
				string[] fields = line.Split(' ');
				if (fields[0] == "announce")
				{
					Announce();
					return;
				}
				// An "announce" line needs no ids. Any other line with fewer than three fields, or
				// with ids that do not parse, throws and is logged below.
				UInt16 instanceId = UInt16.Parse(fields[1]);
				UInt16 uniqueId = UInt16.Parse(fields[2]);
				// Find gives null when no endpoint matches. Every "as" cast below then gives null,
				// so the line has no effect.
				AEndpoint endpoint = Globals.gMessageManager.AwakenedEndpoints.Find(e => e.InstanceId == instanceId && e.UniqueId == uniqueId);
				// A kind not listed here, such as "uistring", is read and then ignored.
				switch (fields[0])
				{
					case "binary":
						UpdateBinaryState(endpoint, fields[3], fields[4]);
						break;
					case "integer":
						IIntegerUpdateable integer = endpoint as IIntegerUpdateable;
						if (integer != null)
							integer.UpdateIntegerValue(uint.Parse(fields[3]), uint.Parse(fields[4]));
						break;
					case "string":
						IStringUpdateable text = endpoint as IStringUpdateable;
						if (text != null)
							text.UpdateStringValue(uint.Parse(fields[3]), string.Join(" ", fields, 4, fields.Length - 4));
						break;
					case "ibinary":
						IIndexedBinaryUpdateable indexedBinary = endpoint as IIndexedBinaryUpdateable;
						if (indexedBinary != null)
							indexedBinary.UpdateIndexedBinaryState(uint.Parse(fields[3]), uint.Parse(fields[4]), uint.Parse(fields[5]) != 0);
						break;
					case "iinteger":
						IIndexedIntegerUpdateable indexedInteger = endpoint as IIndexedIntegerUpdateable;
						if (indexedInteger != null)
							indexedInteger.UpdateIndexedIntegerValue(uint.Parse(fields[3]), uint.Parse(fields[4]), uint.Parse(fields[5]));
						break;
					case "uibinary":
						// A layout's component, named by its parent id and component id.
						UiLayout layout = endpoint as UiLayout;
						if (layout != null)
							UpdateBinaryState(layout.GetComponent(fields[3], uint.Parse(fields[4])), fields[5], fields[6]);
						break;
				}
			}
			catch (Exception e)
			{
				// Exceptions thrown inside the endpoints' update methods land here too and are
				// logged the same way.
				Globals.gDboss.Error("ControlModule", "Receive", "Cannot read '{0}' - {1}", line, e.Message);
			}
		}

		/// <summary>
		/// Serves both endpoints and layout components; a target without IBinaryUpdateable is
		/// skipped. Any nonzero state counts as true.
		/// </summary>
		static void UpdateBinaryState(object target, string index, string state)
		{
			IBinaryUpdateable binary = target as IBinaryUpdateable;
			if (binary != null)
				binary.UpdateBinaryState(uint.Parse(index), uint.Parse(state) != 0);
		}

		/// <summary>
		/// Announces every awakened endpoint, each with what was registered on it.
		/// </summary>
		void Announce()
		{
			foreach (AEndpoint endpoint in Globals.gMessageManager.AwakenedEndpoints)
			{
				UInt16 instanceId = endpoint.InstanceId;
				UInt16 uniqueId = endpoint.UniqueId;
				// The minor number is padded to two digits: version 4.7 becomes "4.07".
				string version = string.Format("{0}.{1:00}", endpoint.Version.Major, endpoint.Version.Minor);
				Send("endpoint", instanceId, uniqueId, endpoint.GetEndpointType(), version, endpoint.FolderName, endpoint.FriendlyName);
				// These checks are independent, so an endpoint of several of these types sends
				// each block in turn after its "endpoint" line.
				if (endpoint is AvReceiverEndpoint receiver)
					foreach (int command in receiver.RegisteredCommands)
						Send("command", instanceId, uniqueId, command);
				if (endpoint is AvDistributionEndpoint distribution)
					Send("volumecontrol", instanceId, uniqueId, distribution.VolumeControlType);
				if (endpoint is SceneManagerEndpoint sceneManager)
					foreach (Scene scene in sceneManager.Scenes.Values)
						Send("scene", instanceId, uniqueId, scene.GetSceneType(), scene.GetSceneName());
				if (endpoint is SecurityEndpoint security)
					foreach (AreaInfo area in security.Areas.Values)
					{
						Send("area", instanceId, uniqueId, area.AreaId, area.AreaName);
						foreach (ZoneInfo zone in area.GetZones().Values)
							Send("zone", instanceId, uniqueId, area.AreaId, zone.ZoneId, zone.ZoneName);
					}
				if (endpoint is UiLayout layout)
					foreach (AUiComponent component in layout.Components)
					{
						UiComponentInfoMessage info = new UiComponentInfoMessage();
						IRegisterInitialSetup setup = component as IRegisterInitialSetup;
						if (setup != null)
							info = setup.ReportSetup(info);
						// A component without IRegisterInitialSetup has no available values, so
						// its line ends with an empty field.
						Send("component", instanceId, uniqueId, component.ParentIdRef, component.UiComponentId, component.UiCpType, string.Join(" ", info.AvailableValues));
					}
			}
		}
	}
}
