/*
 * Holds an action button's icon, label and linked layout names. Icon and label changes are stored
 * and reported to the connected layout, and UpdateData replays them once a layout is attached.
 * ReportSetup puts the linked layouts into the setup message, and any binary update runs the
 * ButtonPressed callback.
 */
using System.Collections.Generic;
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHome.Devices;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.Enums;
using Zenvatix.Ccd.SimplProtocol.Messages;
using Zenvatix.Ccd.SimplProtocol.MidaLio90;

namespace Zenvatix.Ccd.SimplHost
{
    public class ActionButtonUiComponent : AUiComponentButton, IUiComponentIcon, IUiComponentLabel, IBinaryUpdateable, IRegisterInitialSetup
	{
		public delegate void UpdateStateDelegate();
		UpdateStateDelegate _buttonPressed;
		string _icon;
		string _label;

		/// <summary>
		/// Filled by RegisterLinkedLayout and given to the setup message by ReportSetup.
		/// </summary>
		List<string> _layouts = new List<string>();

		public ActionButtonUiComponent() : base()
		{
		}

		public UpdateStateDelegate ButtonPressed { get { return _buttonPressed; } set { _buttonPressed = value; } }

		public override UiComponentType UiCpType { get { return UiComponentType.actionButton; } }

		public string Icon { get { return _icon; } set { _icon = value; } }
		public string Label { get { return _label; } set { _label = value; } }


		/// <summary>
		/// Layout names are stored lowercased.
		/// </summary>
		public void RegisterLinkedLayout(SimplSharpString linkedLayout)
		{
			_layouts.Add(linkedLayout.ToString().ToLower());
		}

		public UiComponentInfoMessage ReportSetup(UiComponentInfoMessage uinfo)
		{
			// If no layout was registered, the message gets an empty list.
			uinfo.AvailableValues = _layouts;
			return uinfo;
		}		

		/// <summary>
		/// Label and icon are sent ahead of the base visibility and enable state.
		/// </summary>
		public override void UpdateData()
		{
			if (GetLayout() != null)
			{
				ReportStringValueChange((uint)Message_Constants.UiComponentConstants.LABEL_SET, Label);
				ReportStringValueChange((uint)Message_Constants.UiComponentConstants.ICON_SET, Icon);
			}
			base.UpdateData();
		}

		public void UpdateIcon(SimplSharpString icon)
		{
			// The value is stored even with no layout connected. The report is then dropped, and
			// UpdateData sends the stored icon later.
			Icon = icon.ToString();
			ReportStringValueChange((uint)Message_Constants.UiComponentConstants.ICON_SET, Icon);
		}

		public void UpdateLabel(SimplSharpString label)
		{
			Label = label.ToString();
			ReportStringValueChange((uint)Message_Constants.UiComponentConstants.LABEL_SET, Label);
		}

		/// <summary>
		/// Every call fires ButtonPressed, whatever the index and whether the state is true or
		/// false.
		/// </summary>
		public void UpdateBinaryState(uint index, bool state)
		{
			// The delegate is copied to a local first, so the null check and the call use the same
			// handler even if ButtonPressed is reassigned in between.
			UpdateStateDelegate del = ButtonPressed;
			if (del != null)
				del();
		}
	}	
}
