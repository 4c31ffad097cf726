/*
 * An empty class that has only a parameterless constructor and holds no state.
 */
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHost;

namespace Zenvatix.Ccd.SimplHost
{
    public class APropertyStore
	{
		public APropertyStore()
		{
		}
	}
}
