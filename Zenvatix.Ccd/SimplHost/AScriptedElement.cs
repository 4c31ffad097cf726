/*
 * Base for scripted children whose parent is a ScriptedEndpoint or ScriptedObjectListProperty. It
 * finds its parent through the orphanage using ParentIdRef and caches the result. It also holds a
 * debug flag, a property name set by subclasses, and delegate types for S+ callbacks.
 */
using System.Collections.Generic;
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHost.Orphanages;

namespace Zenvatix.Ccd.SimplHost
{
    public abstract class AScriptedElement : IChild
	{
		protected bool _debugIsOn;
		IParent _parent;

		public delegate void UpdateDelegate();

		public delegate void UpdateNamedStringDelegate(SimplSharpString name, SimplSharpString newValue);

		public delegate void UpdateNamedUShortDelegate(SimplSharpString name, ushort newValue);

		public delegate void UpdateStringDelegate(SimplSharpString newValue);

		public delegate void UpdateUShortDelegate(ushort newValue);

		protected string _propertyName;

		protected AScriptedElement()
		{
		}

		/// <summary>
		/// Any nonzero value turns debugging on.
		/// </summary>
		public void Debug(ushort debugOn)
		{
			_debugIsOn = debugOn > 0;
		}

		public string ChildName { get { return _propertyName; } }

		/// <summary>
		/// The parent is looked up on first access and cached. A failed lookup is not cached, so
		/// each later access searches and logs again until it succeeds. ParentIdRef must be set
		/// before the first access.
		/// </summary>
		protected IParent Parent
		{
			get
			{
				if (_parent != null)
					return _parent;
				_parent = Globals.gOrphanage.GetParentById(ParentIdRef);
				if (_parent == null)
					Globals.gDboss.Error("AScriptedElement", "Parent", "The parent object of '{0}' with Id '{1}' is invalid", _propertyName, ParentIdRef);
				return _parent;
			}
		}

		public string ParentIdRef { get; set; }

		public IEnumerable<System.Type> GoodParents
		{
			get
			{
				List<System.Type> goodParents = new List<System.Type>();
				goodParents.Add(typeof(ScriptedEndpoint));
				goodParents.Add(typeof(ScriptedObjectListProperty));
				return goodParents;
			}
		}

	}
}
