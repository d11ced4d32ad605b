// Stand-in of the Unity engine (UnityEngine.SceneManagement.SceneManager, core module). Scenes are not
// files here: the start registers a builder per scene (RegisterScene, a stand-in extra). A load runs at
// the start of the next EngineLoop frame, as in Unity:
//   Single: every object of the loaded scenes is destroyed (not those kept by DontDestroyOnLoad) and
//           sceneUnloaded raised for each scene; then the new scene becomes the active one.
//   Then the builder runs; the objects it creates belong to that scene and their Awake / OnEnable wait
//   until it returns (their fields are set by then, as a scene file would have them); then Awake /
//   OnEnable of the active ones, then sceneLoaded; Start follows in the same frame.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.SceneManagement
{
	public partial class SceneManager
	{
		sealed class Registered
		{
			public string name;
			public int buildIndex;
			public Action build;
		}

		sealed class Pending
		{
			public Registered scene;
			public EngineScene unload;
			public LoadSceneMode mode;
			public AsyncOperation operation;
		}

		static readonly List<Registered> s_Registered = new List<Registered>();
		static readonly List<EngineScene> s_Loaded = new List<EngineScene>();
		static List<Pending> s_Pending = new List<Pending>();
		static EngineScene s_Active;
		static EngineScene s_DontDestroy;
		static EngineScene s_Building;

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;
		public static event UnityAction<Scene> sceneUnloaded;

		/// <summary>Stand-in extra: the builder that creates the scene's objects when it loads.</summary>
		public static void RegisterScene(string name, int buildIndex, Action build)
		{
			s_Registered.RemoveAll(r => r.name == name);
			s_Registered.Add(new Registered { name = name, buildIndex = buildIndex, build = build });
		}

		public static Scene GetActiveScene() { return new Scene(ActiveScene()); }

		public static Scene GetSceneByName(string name)
		{
			foreach (EngineScene s in s_Loaded)
				if (s.name == name) return new Scene(s);
			return new Scene(null);
		}

		public static void LoadScene(string sceneName) { LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(int sceneBuildIndex) { LoadScene(sceneBuildIndex, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { Queue(Find(sceneName, -1), mode, null); }
		public static void LoadScene(int sceneBuildIndex, LoadSceneMode mode) { Queue(Find(null, sceneBuildIndex), mode, null); }

		public static AsyncOperation LoadSceneAsync(string sceneName) { return LoadSceneAsync(sceneName, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return LoadSceneAsync(sceneBuildIndex, LoadSceneMode.Single); }
		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode) { return Queue(Find(sceneName, -1), mode, new AsyncOperation()); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex, LoadSceneMode mode) { return Queue(Find(null, sceneBuildIndex), mode, new AsyncOperation()); }

		public static AsyncOperation UnloadSceneAsync(string sceneName) { return UnloadSceneAsync(GetSceneByName(sceneName)); }

		public static AsyncOperation UnloadSceneAsync(Scene scene)
		{
			if (!scene.isLoaded) return null;
			AsyncOperation operation = new AsyncOperation();
			s_Pending.Add(new Pending { unload = scene.m_Data, operation = operation });
			return operation;
		}

		static Registered Find(string name, int buildIndex)
		{
			foreach (Registered r in s_Registered)
				if (name != null ? r.name == name : r.buildIndex == buildIndex) return r;
			Debug.LogError("Scene '" + (name ?? buildIndex.ToString()) + "' couldn't be loaded because it has not been added to the build settings.");
			return null;
		}

		static AsyncOperation Queue(Registered scene, LoadSceneMode mode, AsyncOperation operation)
		{
			if (scene == null) return null;
			s_Pending.Add(new Pending { scene = scene, mode = mode, operation = operation });
			return operation;
		}

		// Called by EngineLoop at the start of a frame. An operation held by allowSceneActivation = false
		// stays at progress 0.9 and holds the ones queued after it.
		internal static void ProcessPending()
		{
			List<Pending> pending = s_Pending;
			s_Pending = new List<Pending>();
			for (int i = 0; i < pending.Count; i++)
			{
				Pending p = pending[i];
				if (p.operation != null && !p.operation.allowSceneActivation)
				{
					p.operation.m_Progress = 0.9f;
					s_Pending.InsertRange(0, pending.GetRange(i, pending.Count - i));
					return;
				}
				if (p.unload != null) Unload(p.unload);
				else Load(p.scene, p.mode);
				if (p.operation != null) p.operation.Finish();
			}
		}

		static void Load(Registered registered, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
			{
				foreach (EngineScene old in s_Loaded.ToArray()) Unload(old);
				Time.s_LevelLoadTime = Time.s_Time;
			}
			EngineScene scene = new EngineScene(registered.name, registered.buildIndex);
			s_Loaded.Add(scene);
			if (mode == LoadSceneMode.Single || s_Active == null) s_Active = scene;

			EngineScene outerScene = s_Building;
			List<GameObject> outerDeferred = EngineLoop.s_Deferred;
			List<GameObject> created = new List<GameObject>();
			s_Building = scene;
			EngineLoop.s_Deferred = created;
			try
			{
				if (registered.build != null) registered.build();
			}
			finally
			{
				s_Building = outerScene;
				EngineLoop.s_Deferred = outerDeferred;
			}
			scene.isLoaded = true;
			EngineLoop.AwakeObjects(created);
			if (sceneLoaded != null) sceneLoaded(new Scene(scene), mode);
		}

		static void Unload(EngineScene scene)
		{
			foreach (GameObject root in new Scene(scene).GetRootGameObjects()) EngineLoop.DestroyNow(root);
			scene.isLoaded = false;
			s_Loaded.Remove(scene);
			// The scene left is still the active one while sceneUnloaded runs.
			if (sceneUnloaded != null) sceneUnloaded(new Scene(scene));
			if (s_Active == scene) s_Active = s_Loaded.Count > 0 ? s_Loaded[0] : null;
		}

		// The scene new objects go to: the one being built, else the active one.
		internal static EngineScene TargetScene()
		{
			return s_Building ?? ActiveScene();
		}

		// Before any load there is an empty "Untitled" scene, as a player always has one.
		static EngineScene ActiveScene()
		{
			if (s_Active == null)
			{
				s_Active = new EngineScene("Untitled", -1) { isLoaded = true };
				s_Loaded.Add(s_Active);
			}
			return s_Active;
		}

		internal static EngineScene DontDestroyScene()
		{
			if (s_DontDestroy == null) s_DontDestroy = new EngineScene("DontDestroyOnLoad", -1) { isLoaded = true };
			return s_DontDestroy;
		}

		internal static void ResetAll()
		{
			s_Registered.Clear();
			s_Loaded.Clear();
			s_Pending.Clear();
			s_Active = null;
			s_DontDestroy = null;
			s_Building = null;
			sceneLoaded = null;
			sceneUnloaded = null;
		}
	}
}
