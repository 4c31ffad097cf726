/*
 * A named scene that is the child of a SceneManagerEndpoint. RegisterScene queues it with the
 * orphanage, and adoption later calls ConnectManager. After that, SetAsActivated and
 * SetAsDeactivated push the state out through the manager. In the other direction, the manager
 * calls ActivateScene or DeactivateScene, which run the S+ Activate or Deactivate delegates.
 * Calling SetAsActivated or SetAsDeactivated before a manager is connected dereferences a null
 * manager.
 */
using System;
using System.Collections.Generic;
using Crestron.SimplSharp;
using Zenvatix.Ccd.SimplHost;
using Zenvatix.Ccd.SimplHost.Orphanages;
using Zenvatix.Ccd.SimplProtocol.MidaLio90;
using Zenvatix.Ccd.SimplProtocol.Enums;

namespace Zenvatix.Ccd.SimplHomeHost.Endpoints.Scene
{
    public class Scene : IChild
	{
		SceneManagerEndpoint _sceneMan;

		SPlusEmptyDelegate _activate;
		SPlusEmptyDelegate _deactivate;

		string _sceneName;
		SceneType _sceneType;
		bool _isActive;

		public SPlusEmptyDelegate Activate { get { return _activate; } set { _activate = value; } }
		public SPlusEmptyDelegate Deactivate { get { return _deactivate; } set { _deactivate = value; } }

		public Scene()
		{
		}


		internal string GetSceneName()
		{
			return _sceneName;
		}
		internal void SetSceneName(string name)
		{
			_sceneName = name;
		}

		internal SceneType GetSceneType()
		{
			return _sceneType;
		}
		internal void SetSceneType(SceneType sceneType)
		{
			_sceneType = sceneType;
		}

		internal bool GetIsActive()
		{
			return _isActive;
		}
		internal void SetIsActive(bool isActive)
		{
			_isActive = isActive;
		}

		/// <summary>
		/// The parent id is stored as a decimal string, which matches
		/// SceneManagerEndpoint.ParentId, so the orphanage can pair them. The name and type are set
		/// before Register, because adoption keys the scene by its name.
		/// </summary>
		public void RegisterScene(SimplSharpString sceneName, UInt16 sceneType, UInt16 parentUniqueId)
		{
			ParentIdRef = parentUniqueId.ToString();
			SetSceneName(sceneName.ToString());
			SetSceneType((SceneType)sceneType);
			Globals.gOrphanage.Register(this);
		}

		public void ConnectManager(SceneManagerEndpoint manager)
		{
			_sceneMan = manager;
		}

		/// <summary>
		/// The manager sends the state only if it holds a scene under this name.
		/// </summary>
		public void SetAsActivated()
		{
			SetIsActive(true);
			_sceneMan.SetSceneIsActive(GetSceneName(), true);
		}

		public void SetAsDeactivated()
		{
			SetIsActive(false);
			_sceneMan.SetSceneIsActive(GetSceneName(), false);			
		}

		/// <summary>
		/// The delegate is copied to a local, so the one checked for null is the one invoked.
		/// </summary>
		internal void ActivateScene()
		{
			SPlusEmptyDelegate del = Activate;
			if (del != null)
				del();
		}

		internal void DeactivateScene()
		{
			SPlusEmptyDelegate del = Deactivate;
			if (del != null)
				del();
		}


		public string ParentIdRef { get; set; }

		/// <summary>
		/// A new list is built on each read, and it holds only the scene manager type.
		/// </summary>
		public IEnumerable<Type> GoodParents
		{
			get
			{
				List<Type> goodParents = new List<Type>();
				goodParents.Add(typeof(SceneManagerEndpoint));
				return goodParents;
			}
		}
	}
}
