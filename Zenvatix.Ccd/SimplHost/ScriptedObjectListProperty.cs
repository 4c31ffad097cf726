using System.Collections.Generic;
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHost.Orphanages;

namespace Zenvatix.Ccd.SimplHost
{
    /// <summary>
    /// A list of scripted elements, which name it as their parent by the id it registers with.
    /// </summary>
    public class ScriptedObjectListProperty : IParent
	{
		readonly List<IChild> _children = new List<IChild>();
		string _listId;

		public ScriptedObjectListProperty()
		{
		}

		public void RegisterListProperty(SimplSharpString listId)
		{
			_listId = listId.ToString();
			Globals.gOrphanage.Register(this);
		}

		#region IParent

		public string ParentId { get { return _listId; } }

		public int ChildCount { get { return _children.Count; } }

		public void Adopt(IChild orphan)
		{
			_children.Add(orphan);
		}

		#endregion
	}
}
