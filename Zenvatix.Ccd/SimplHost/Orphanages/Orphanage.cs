using System.Collections.Generic;

namespace Zenvatix.Ccd.SimplHost.Orphanages
{
    /// <summary>
    /// Joins children to parents by id, whichever registers first: a child waits as an orphan
    /// until its parent registers.
    /// </summary>
    public class Orphanage
	{
		readonly List<IParent> _parents = new List<IParent>();
		readonly List<IChild> _orphans = new List<IChild>();

		/// <summary>
		/// Takes endpoints, scenes, areas, zones and UI components: whatever is a child is adopted
		/// or waits, and whatever is a parent is kept and adopts its waiting orphans. A child is
		/// adopted first, so that what its parent stamps on it is there for its own children.
		/// </summary>
		public void Register(object item)
		{
			IChild child = item as IChild;
			if (child != null)
			{
				IParent found = _parents.Find(p => IsGoodParent(p, child));
				if (found != null)
					found.Adopt(child);
				else
					_orphans.Add(child);
			}
			IParent parent = item as IParent;
			if (parent != null)
			{
				_parents.Add(parent);
				foreach (IChild orphan in _orphans.FindAll(o => IsGoodParent(parent, o)))
				{
					_orphans.Remove(orphan);
					parent.Adopt(orphan);
				}
			}
		}

		public IParent GetParentById(string parentId)
		{
			return _parents.Find(p => p.ParentId == parentId);
		}

		static bool IsGoodParent(IParent parent, IChild child)
		{
			return parent.ParentId == child.ParentIdRef && new List<System.Type>(child.GoodParents).Contains(parent.GetType());
		}
	}
}
