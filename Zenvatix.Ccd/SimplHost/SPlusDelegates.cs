namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// The callbacks that SIMPL+ modules hand to their endpoints.
    /// </summary>
    public delegate void SPlusEmptyDelegate();

    public delegate void SPlusIntegerDelegate(ushort value);

    public delegate void SPlusIndexIntegerDelegate(ushort index, ushort value);
}
