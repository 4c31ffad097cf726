using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.Enums;
using Zenvatix.Ccd.SimplProtocol.MidaLio90;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// Base for UI components. State changes are always stored, but they are only reported once a
    /// layout has been connected.
    /// </summary>
    public abstract class AUiComponent : IChild
	{
		UiLayout _layout;
		uint _uiComponentId;
		bool _visState;
		bool _enableState;
		string _parentIdRef;
		
		public abstract UiComponentType UiCpType { get; }

		protected AUiComponent()
		{
		}

		internal UiLayout GetLayout()
		{
			return _layout;
		}
		internal void SetLayout(UiLayout layout)
		{
			_layout = layout;
		}


		/// <summary>
		/// The name must end in ".&lt;number&gt;". For "s-1.2.15", every "s-" is removed, giving id
		/// 15, and the digits of "1.2" give ParentIdRef "12". A non-numeric last segment makes
		/// Convert throw.
		/// </summary>
		public virtual void RegisterModule(SimplSharpString moduleName)
		{
			string componentName = moduleName.ToString();
			componentName = componentName.Replace("s-", "");
			string[] modParts = componentName.Split('.');
			UiComponentId = Convert.ToUInt32(modParts[modParts.Length - 1]);

			//We remove the UiComponentId from the end of the String

			componentName = componentName.Remove(componentName.LastIndexOf('.'), (componentName.Length - componentName.LastIndexOf('.')));
					
            //We then set the parentIdRef to whats left in the string, this will allow us to find it later and bind the two objects
            ParentIdRef = Regex.Replace(componentName, "[^0-9]", string.Empty);
			Globals.gOrphanage.Register(this);
		}
		
		/// <summary>
		/// Called by UiLayout when adopting a child
		/// </summary>
		/// <param name="layout">The UiLayout that this component should be bound to</param>
		public void ConnectParentLayout(UiLayout layout)
		{
			SetLayout(layout);
		}

		public uint UiComponentId { get { return _uiComponentId; } set { _uiComponentId = value; } }

		public bool CurrentVisState { get { return _visState; } set { _visState = value; } }

		public bool CurrentEnableState { get { return _enableState; } set { _enableState = value; } }

		/// <summary>
		/// Sends the current state of the parent layout
		/// </summary>
		public virtual void UpdateData()
		{
			// Nothing is sent until a layout is connected. This replays the stored state so the
			// layout catches up after adoption.
			if (GetLayout() != null)
			{
				ReportBinaryStateChange((uint)Message_Constants.UiComponentConstants.VIS_STATE_CHANGED, CurrentVisState);
				// Visibility is always sent. Enable state is sent only for components other than
				// button groups and control groups.
				if (!(this is UiButtonGroup) && !(this is UiControlGroup))
				{
					//Buttons and control groups cant be enabled/disabled
					ReportBinaryStateChange((uint)Message_Constants.UiComponentConstants.ENABLE_STATE_CHANGED, CurrentEnableState);
				}
			}
		}
		
		internal void ReportBinaryStateChange(uint cmdIndex, bool newValue)
		{
			if (GetLayout() != null)
			{
				GetLayout().ReportBinaryStateChange(ParentIdRef, UiComponentId, cmdIndex, newValue);
			}
		}
		internal void ReportStringValueChange(uint cmdIndex, string newValue)
		{
			if (GetLayout() != null)
			{
				GetLayout().ReportStringValueChange(ParentIdRef, UiComponentId, cmdIndex, newValue);
			}
		}
		internal void ReportIntegerValueChange(uint cmdIndex, uint newValue)
		{
			if (GetLayout() != null)
			{
				GetLayout().ReportIntegerValueChange(ParentIdRef, UiComponentId, cmdIndex, newValue);
			}
		}

		public void UpdateVisibilityState(UInt16 value)
		{
			// Only exactly 1 counts as visible; 2 or any other value means hidden.
			CurrentVisState = (value == 1);
			ReportBinaryStateChange((uint)Message_Constants.UiComponentConstants.VIS_STATE_CHANGED, CurrentVisState);
		}
		public void UpdateEnableState(UInt16 value)
		{
			CurrentEnableState = (value == 1);
			ReportBinaryStateChange((uint)Message_Constants.UiComponentConstants.ENABLE_STATE_CHANGED, CurrentEnableState);
		}


		public string ParentIdRef { get { return _parentIdRef; } set { _parentIdRef = value; } }

		public virtual IEnumerable<System.Type> GoodParents
		{
			get
			{
				List<System.Type> goodParents = new List<System.Type>();
				goodParents.Add(typeof(UiLayout));
				goodParents.Add(typeof(UiControlGroup));
				return goodParents;
			}
		}
	}
}
