/*
 * Routes numbered updates from the host to S+ callback delegates. Each update interface maps its
 * command index to one delegate and passes the value on, converted to ushort. Booleans become 1 or
 * 0. Indexes not listed are dropped. An unassigned delegate is skipped rather than called.
 */
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHome.Devices;
using Zenvatix.Ccd.SimplHost;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.MidaLio90;
using Zenvatix.Ccd.SimplProtocol.Enums;

namespace Zenvatix.Ccd.SimplHomeHost.Endpoints.NvxMultiView
{
    public class NvxMultiViewSwitcherEndpoint : AChildEndpoint, IBinaryUpdateable, IIntegerUpdateable, IIndexedIntegerUpdateable
	{
		SPlusIntegerDelegate _tvRequiredChanged;
		SPlusIntegerDelegate _muteStateChanged;
		SPlusIndexIntegerDelegate _audioChanged;
		SPlusIndexIntegerDelegate _windowChanged;
		SPlusIntegerDelegate _volumeChanged;

		public SPlusIntegerDelegate TvRequiredChanged { get { return _tvRequiredChanged; } set { _tvRequiredChanged = value; } }
		public SPlusIntegerDelegate MuteStateChanged { get { return _muteStateChanged; } set { _muteStateChanged = value; } }
		public SPlusIndexIntegerDelegate AudioChanged { get { return _audioChanged; } set { _audioChanged = value; } }
		public SPlusIndexIntegerDelegate WindowChanged { get { return _windowChanged; } set { _windowChanged = value; } }
		public SPlusIntegerDelegate VolumeChanged { get { return _volumeChanged; } set { _volumeChanged = value; } }

		public NvxMultiViewSwitcherEndpoint() : base()
		{
		}


		internal override EndpointType GetEndpointType()
		{
			return EndpointType.nvxMultiViewSwitcherEndpoint;
		}

		/// <summary>
		/// Index 1 goes to TvRequiredChanged and index 2 to MuteStateChanged; any other index does
		/// nothing.
		/// </summary>
		public void UpdateBinaryState(uint index, bool state)
		{
			switch (index)
			{
				case 1: CrestronInvoke(TvRequiredChanged, state); break;
				case 2: CrestronInvoke(MuteStateChanged, state); break;
			}
		}


		/// <summary>
		/// Only index 5 is forwarded, as a volume value; every other index is ignored.
		/// </summary>
		public void UpdateIntegerValue(uint index, uint value)
		{
			if (index == 5)
			{
				CrestronInvoke(VolumeChanged, value);
			}
		}


		/// <summary>
		/// Command 4 reports audio and 6 reports a window, each passing the slot index with its
		/// value. Command 5 is accepted but does nothing, like any unlisted command.
		/// </summary>
		public void UpdateIndexedIntegerValue(uint cmdIndex, uint index, uint value)
		{
			switch (cmdIndex)
			{
				case 4: CrestronInvoke(AudioChanged, index, value); break;
				case 5: break;
				case 6:
					CrestronInvoke(WindowChanged, index, value); break;
			}
		}

		/// <summary>
		/// True is sent as 1 and false as 0.
		/// </summary>
		private void CrestronInvoke(SPlusIntegerDelegate handler, bool state)
		{
			if (handler != null)
				handler(state ? (ushort)1 : (ushort)0);
		}

		private void CrestronInvoke(SPlusEmptyDelegate handler)
		{
			if (handler != null)
				handler();
		}

		/// <summary>
		/// In the default unchecked context the cast keeps only the low 16 bits, so 70000 arrives
		/// as 4464.
		/// </summary>
		private void CrestronInvoke(SPlusIntegerDelegate handler, uint value)
		{
			if (handler != null)
				handler((ushort)value);
		}

		/// <summary>
		/// Both arguments are narrowed to 16 bits the same way as the single-value overload.
		/// </summary>
		private void CrestronInvoke(SPlusIndexIntegerDelegate handler, uint index, uint value)
		{
			if (handler != null)
				handler((ushort)index, (ushort)value);
		}
	}
}
