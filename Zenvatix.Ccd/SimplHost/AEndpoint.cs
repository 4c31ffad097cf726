/*
 * Base for messaging endpoints. Initialise stores the id and name, takes the folder from the
 * position id, and parses the version. It then registers the endpoint with the message manager and
 * the orphanage. EndpointHash mixes the ids, the name and the type into one int, and instances
 * sort by UniqueId.
 */
using System;
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplProtocol.Enums;

namespace Zenvatix.Ccd.SimplHost
{
    public abstract class AEndpoint : IComparable<AEndpoint>
	{
		UInt16 _uniqueId;
		UInt16 _instanceId;
		string _friendlyName;
		string _folderName;
		Version _version;

		protected AEndpoint()
		{
		}

		/// <summary>
		/// A malformed version string makes the Version constructor throw, and then neither
		/// registration runs.
		/// </summary>
		public void Initialise(UInt16 id, SimplSharpString verNum, SimplSharpString epName, string folderPositionId)
		{
			UniqueId = id;
			FriendlyName = epName.ToString();
			FolderName = GetFolderName(folderPositionId);
			Version = new Version(verNum.ToString());
			Globals.gMessageManager.AddMessagingEndpointToAwakenedList(this);
			Globals.gOrphanage.Register(this);
		}


		/// <summary>
		/// Drops the last dot segment, so "1.4.7" gives "1.4". With no dot, LastIndexOf returns -1
		/// and Remove throws. The exception is caught and logged, and an empty folder name is
		/// returned.
		/// </summary>
		string GetFolderName(string folderPositionId)
		{
			string folderName = string.Empty;
			try
			{
				folderName = folderPositionId.Remove(folderPositionId.LastIndexOf('.'), (folderPositionId.Length - folderPositionId.LastIndexOf('.')));
			}
			catch (Exception e)
			{
				Globals.gDboss.Error("AEndpoint", "GetFolderName", "Not inside a valid folder {0} - {1}", folderPositionId, e);
			}
			return folderName;
		}


		#region Properties

		public UInt16 UniqueId { get { return _uniqueId; } set { _uniqueId = value; } }
		public UInt16 InstanceId { get { return _instanceId; } set { _instanceId = value; } }
		public string FriendlyName { get { return _friendlyName; } set { _friendlyName = value; } }
		public string FolderName { get { return _folderName; } set { _folderName = value; } }
		public Version Version { get { return _version; } set { _version = value; } }

		#endregion

		internal virtual EndpointType GetEndpointType()
		{
			return EndpointType.UnknownEndpoint;
		}

		/// <summary>
		/// UniqueId fills the high 16 bits and InstanceId the low bits, then the type, shifted left
		/// by 8, is XORed in. For example, UniqueId 3 and InstanceId 2 give 0x30002 before the
		/// type. The name hash is mixed in only when a name is set.
		/// </summary>
		public virtual int EndpointHash()
		{
			if (string.IsNullOrEmpty(FriendlyName))
			{
				return ((this.UniqueId << 16 | this.InstanceId) ^ ((int)GetEndpointType() << 8));
			}
			else
			{
				return ((this.UniqueId << 16 | this.InstanceId) ^ HashString(this.FriendlyName) ^ ((int)GetEndpointType() << 8));
			}
		}

		/// <summary>
		/// Each character is shifted left by 0 to 3 bits in rotation and XORed in. For example,
		/// "AB" gives 65 ^ (66 &lt;&lt; 1) = 65 ^ 132 = 197.
		/// </summary>
		public int HashString(string str)
		{
			int hash = 0;
			for (int i = 0; i < str.Length; i++)
			{
				hash ^= str[i] << (i % 4);
			}
			return hash;
		}

		/// <summary>
		/// Only UniqueId is compared, so endpoints with the same UniqueId order as equal.
		/// </summary>
		public int CompareTo(AEndpoint other)
		{
			return UniqueId.CompareTo(other.UniqueId);
		}
	}
}
