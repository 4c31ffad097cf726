using Zenvatix.Ccd.SimplProtocol.Enums;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// A group that only buttons name as a good parent.
    /// </summary>
    public class UiButtonGroup : UiControlGroup
	{
		public UiButtonGroup() : base()
		{
		}

		public override UiComponentType UiCpType { get { return UiComponentType.buttonGroup; } }
	}
}
