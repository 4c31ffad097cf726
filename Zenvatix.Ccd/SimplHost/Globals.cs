using Zenvatix.Ccd.SimplHost.Orphanages;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// The services that every module of the program shares: one of each.
    /// </summary>
    public static class Globals
	{
		public static MessageManager gMessageManager = new MessageManager();
		public static Orphanage gOrphanage = new Orphanage();
		public static Dboss gDboss = new Dboss();
	}
}
