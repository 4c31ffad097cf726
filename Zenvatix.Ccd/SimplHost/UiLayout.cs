using System.Collections.Generic;
using System.Text.RegularExpressions;
using Zenvatix.Ccd.SimplHome.Devices;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.Enums;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// The parent of the UI components in its folder. It joins each to itself, with the
    /// components inside groups, and carries their state to the controller and the controller's
    /// presses back.
    /// </summary>
    public class UiLayout : AChildEndpoint, IParent
	{
		public List<AUiComponent> Components = new List<AUiComponent>();

		public UiLayout() : base()
		{
		}

		internal override EndpointType GetEndpointType()
		{
			return EndpointType.uiLayout;
		}

		/// <summary>
		/// The component with this parent id and component id, or null.
		/// </summary>
		internal AUiComponent GetComponent(string parentIdRef, uint uiComponentId)
		{
			return Components.Find(c => c.ParentIdRef == parentIdRef && c.UiComponentId == uiComponentId);
		}

		/// <summary>
		/// Joins a component, and those inside it if it is a group, then sends its state.
		/// </summary>
		internal void AddComponent(AUiComponent component)
		{
			Components.Add(component);
			component.ConnectParentLayout(this);
			component.UpdateData();
			UiControlGroup group = component as UiControlGroup;
			if (group != null)
			{
				foreach (AUiComponent child in group.Children)
					AddComponent(child);
			}
		}

		internal void ReportBinaryStateChange(string parentIdRef, uint uiComponentId, uint cmdIndex, bool newValue)
		{
			ControlModule.GetInstance().Send("uibinary", InstanceId, UniqueId, parentIdRef, uiComponentId, cmdIndex, newValue ? 1 : 0);
		}

		internal void ReportStringValueChange(string parentIdRef, uint uiComponentId, uint cmdIndex, string newValue)
		{
			ControlModule.GetInstance().Send("uistring", InstanceId, UniqueId, parentIdRef, uiComponentId, cmdIndex, newValue);
		}

		internal void ReportIntegerValueChange(string parentIdRef, uint uiComponentId, uint cmdIndex, uint newValue)
		{
			ControlModule.GetInstance().Send("uiinteger", InstanceId, UniqueId, parentIdRef, uiComponentId, cmdIndex, newValue);
		}

		#region IParent

		/// <summary>
		/// The digits of the folder, as AUiComponent.RegisterModule makes them of the name of a
		/// component in it: a layout in "s-1.2" has the id "12".
		/// </summary>
		public string ParentId { get { return Regex.Replace(FolderName, "[^0-9]", string.Empty); } }

		public int ChildCount { get { return Components.Count; } }

		public void Adopt(IChild orphan)
		{
			AddComponent(orphan as AUiComponent);
		}

		#endregion
	}
}
