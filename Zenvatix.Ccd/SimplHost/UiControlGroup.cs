using System.Collections.Generic;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.Enums;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// A component that holds components: those named inside it ("s-1.2.15.3" inside "s-1.2.15")
    /// are its children, and they join the layout that it joins.
    /// </summary>
    public class UiControlGroup : AUiComponent, IParent
	{
		public List<AUiComponent> Children = new List<AUiComponent>();

		public UiControlGroup() : base()
		{
		}

		public override UiComponentType UiCpType { get { return UiComponentType.controlGroup; } }

		#region IParent

		public string ParentId { get { return ParentIdRef + UiComponentId; } }

		public int ChildCount { get { return Children.Count; } }

		public void Adopt(IChild orphan)
		{
			AUiComponent child = (orphan as AUiComponent);
			Children.Add(child);
			if (GetLayout() != null)
				GetLayout().AddComponent(child);
		}

		#endregion
	}
}
