using System;
using System.Collections.Generic;

namespace Zenvatix.Ccd.SimplHost.Orphanages
{
    /// <summary>
    /// Something that a parent adopts: the one whose ParentId equals ParentIdRef and whose type is
    /// among GoodParents.
    /// </summary>
    public interface IChild
	{
		string ParentIdRef { get; set; }

		IEnumerable<Type> GoodParents { get; }
	}
}
