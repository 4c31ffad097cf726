/*
 * Names the kinds of UI component; announce lines carry these names verbatim.
 */
namespace Zenvatix.Ccd.SimplProtocol.Enums
{
    public enum UiComponentType
	{
		actionButton,
		buttonGroup,
		controlGroup
	}
}
