/*
 * Button components also accept a UiButtonGroup as a parent, alongside the layout and control
 * group that other UI components allow.
 */
using System;
using System.Collections.Generic;
using Zenvatix.Ccd.SimplHost.Orphanages;

namespace Zenvatix.Ccd.SimplHost
{
    public abstract class AUiComponentButton : AUiComponent
	{
		protected AUiComponentButton() : base()
		{
		}
		
		public override IEnumerable<Type> GoodParents
		{
			get
			{
				List<System.Type> goodParents = new List<System.Type>();
				goodParents.Add(typeof(UiLayout));
				goodParents.Add(typeof(UiButtonGroup));
				goodParents.Add(typeof(UiControlGroup));
				return goodParents;
			}
		}
	}
}
