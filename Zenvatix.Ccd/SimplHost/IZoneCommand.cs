using System;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// What a zone reports to the area that it is connected to.
    /// </summary>
    public interface IZoneCommand
	{
		void UpdateZoneState(UInt32 index, UInt32 stateIndex);
	}
}
