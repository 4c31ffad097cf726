/*
 * Acts as the parent of Scene objects, holding them by name. Adopt takes scenes from the orphanage
 * and connects each one back to this manager. SetSceneIsActive sends a scene's state out as a
 * string message, with the scene name as the value and an active or inactive constant as the
 * index. UpdateStringValue decodes the same pair coming in and triggers the named scene.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHome.Devices;
using Zenvatix.Ccd.SimplHost;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.Enums;
using Zenvatix.Ccd.SimplProtocol.MidaLio90;

namespace Zenvatix.Ccd.SimplHomeHost.Endpoints.Scene
{
    public class SceneManagerEndpoint : AChildEndpoint, IParent, IStringUpdateable
	{
		/// <summary>
		/// Keyed by scene name; if two scenes share a name, the first adopted keeps the slot.
		/// </summary>
		public Dictionary<string, Scene> Scenes = new Dictionary<string, Scene>();

		public SceneManagerEndpoint() : base()
		{
		}

		public void CreateSceneManager(UInt16 uniqueId, SimplSharpString verNumber, SimplSharpString friendlyName, string folderPositionId)
		{
			Initialise(uniqueId, verNumber, friendlyName, folderPositionId);			
		}

		internal override EndpointType GetEndpointType()
		{
			return EndpointType.sceneManagerEndpoint;
		}

		/// <summary>
		/// Names not held here send nothing.
		/// </summary>
		public void SetSceneIsActive(string sceneName, bool isActive)
		{
			if (Scenes.ContainsKey(sceneName))
			{
				var activeValue = isActive ? (uint)Message_Constants.SceneConstants.IS_ACTIVE : (uint)Message_Constants.SceneConstants.IS_INACTIVE;
				Globals.gMessageManager.GetMessager().SendStringValue(this.InstanceId, UniqueId, activeValue, sceneName);
			}
		}


		#region IParent

		public string ParentId { get { return UniqueId.ToString(); } }

		public int ChildCount { get { return Scenes.Count; } }

		/// <summary>
		/// ConnectManager runs before the duplicate check, so a scene rejected for a repeated name
		/// is still bound to this manager.
		/// </summary>
		public void Adopt(IChild orphan)
		{
			Scene scene = (orphan as Scene);
			scene.ConnectManager(this);
			if (Scenes.ContainsKey(scene.GetSceneName()))
			{
				Globals.gDboss.Notice("SceneManagerEndpoint", "Adopt", "Scene Manager {0} already has a scene with name {1}", UniqueId, scene.GetSceneName());
				return;
			}
			Scenes.Add(scene.GetSceneName(), scene);
		}

		#endregion

		#region IStringUpdateable

		/// <summary>
		/// The value carries the scene name and the index carries the state constant. An unknown
		/// name or any other index does nothing.
		/// </summary>
		public void UpdateStringValue(uint index, string value)
		{
			Scene scene;
			if (Scenes.TryGetValue(value, out scene))
			{
				switch ((Message_Constants.SceneConstants)index)
				{
					case Message_Constants.SceneConstants.IS_ACTIVE: scene.ActivateScene(); break;
					case Message_Constants.SceneConstants.IS_INACTIVE: scene.DeactivateScene(); break;
				}
			}
		}

		#endregion
	}
}
