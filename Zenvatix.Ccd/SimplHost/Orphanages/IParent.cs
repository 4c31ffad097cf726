/*
 * Declares what a parent must expose so that children waiting for it can be adopted.
 */
namespace Zenvatix.Ccd.SimplHost.Orphanages
{
    public interface IParent
	{
		string ParentId { get; }

		int ChildCount { get; }

		void Adopt(IChild orphan);
	}
}
