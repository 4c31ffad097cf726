namespace Zenvatix.Ccd.SimplProtocol.Enums
{
    /// <summary>
    /// A scene's type, as the SIMPL+ module registers it; the controller reads the number.
    /// </summary>
    public enum SceneType
	{
	}
}
