// The scenes of the game, built in code from the real classes (Unity would load them from scene files):
// the registration, small helpers the builders share, and the filling of the references a scene leaves
// unset (Fill). The builders are public so tests can use them; Menu, level and prefab builders are in
// MenuScene.cs, LevelScene.cs and Prefabs.cs.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static partial class Scenes
{
	/// <summary>Registers every scene: Intro (0), Menu (1), GarageAdditive and one level scene for each track and licence scene of data/.</summary>
	public static void Register()
	{
		SceneManager.RegisterScene("Intro", 0, Intro);
		SceneManager.RegisterScene("Menu", 1, Menu);
		SceneManager.RegisterScene("GarageAdditive", 2, Garage);
		int index = 3;
		List<string> levels = new List<string>();
		foreach (TrackObj track in GameData.settings.assets.trackDB.allTracks.tracks)
			levels.Add(track.m_track.sceneName);
		foreach (LicenseObj license in GameData.settings.assets.licenseDB.licenseObjs)
			levels.Add(license.license.sceneName);
		foreach (string level in levels)
		{
			string scene = level;
			SceneManager.RegisterScene(scene, index++, () => Level(scene));
		}
	}

	// ---- Intro: the loading screen that loads the menu ----

	public static void Intro()
	{
		GameObject root = Obj("Intro");
		Add<UIPanel>(root);
		Add<global::Intro>(root);
		GameObject loading = Obj("Loading", root);
		Set(Add<IntroLoading>(loading), "label", Add<UnityEngine.UI.Text>(Obj("Progress", loading)));
	}

	// ---- GarageAdditive: the shown car, its spin and the upgrade (loaded over the menu) ----

	public static void Garage()
	{
		GameObject root = Obj("Garage");
		GameObject camera = Obj("GarageCamera", root);
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 2f, -6f);
		Add<Camera>(camera);
		GameObject spin = Obj("Turntable", root);
		SpinGarage spinGarage = Add<SpinGarage>(spin);
		GarageBase garage = Add<GarageBase>(root);
		Set(garage, "spinGarage", spinGarage);
		GameObject area = Obj("SpinArea", root);
		Add<BoxCollider>(area);
		Add<SpinGarageArea>(area);
		GameObject upgrade = Obj("UpgradeButton", root);
		Set(garage, "upgradeButton", Add<UIButton>(upgrade));
		Add<GarageAcceptUpgradeButton>(upgrade);
		Fill(root);
	}

	// ---- helpers ----

	public static GameObject Obj(string name, GameObject parent = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent.transform, false);
		if (!active)
			go.SetActive(false);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	public static UILabel Label(string name, GameObject parent, string text = "")
	{
		UILabel label = Add<UILabel>(Obj(name, parent));
		label.text = text;
		return label;
	}

	/// <summary>A button whose click runs the call (a UIButton onClick delegate, as wired in a scene).</summary>
	public static UIButton Button(string name, GameObject parent, EventDelegate.Callback onClick, string text = null)
	{
		GameObject go = Obj(name, parent);
		Add<BoxCollider>(go);
		UIButton button = Add<UIButton>(go);
		Add<UISprite>(go);
		if (onClick != null)
			EventDelegate.Add(button.onClick, onClick);
		if (text != null)
			Label("Label", go, text);
		return button;
	}

	/// <summary>A menu window: an inactive panel with its MenuTree, its window naming itself.</summary>
	public static MenuTree Window(string name, GameObject parent, string title = null)
	{
		GameObject go = Obj(name, parent, false);
		Add<UIPanel>(go);
		MenuTree tree = Add<MenuTree>(go);
		tree.window.self = go;
		tree.window.menuTree = tree;
		tree.window.titleLocalizeKey = name;
		if (title != null)
			Label("Title", go, title);
		return tree;
	}

	/// <summary>Sets a field, private or inherited ones too, as a scene file would.</summary>
	public static void Set(object target, string field, object value)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null)
			{
				f.SetValue(target, value);
				return;
			}
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	public static T GetField<T>(object target, string field)
	{
		for (Type t = target.GetType(); t != null; t = t.BaseType)
		{
			FieldInfo f = t.GetField(field, BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (f != null)
				return (T)f.GetValue(target);
		}
		throw new MissingFieldException(target.GetType().Name, field);
	}

	/// <summary>An inactive template object kept out of the scenes (a prefab asset).</summary>
	public static GameObject Prefab(string name, Action<GameObject> build)
	{
		return EngineLoop.BuildPrefab(() =>
		{
			GameObject go = new GameObject(name);
			build(go);
			Fill(go);
			return go;
		});
	}

	// ---- references a scene leaves unset ----

	static readonly Assembly game = typeof(GameManager).Assembly;

	/// <summary>References a scene leaves empty: the game sets them while it runs, or never reads them.</summary>
	static readonly HashSet<string> setWhileRunning = new HashSet<string>
	{
		"MenuManager.garageSceneObj", "WaypointProgressTracker.circuit", "VehicleCamera.replayCamPoint", "VehicleCamera.target",
		"LicenseManager.currentCourseObj", "LicenseManager.coursePrefab", "LevelManager.replayPointsParent", "CreateModeNodes.modePrefab",
	};
	static readonly Assembly engine = typeof(GameObject).Assembly;

	/// <summary>
	/// Gives every serialized reference of the game's components under these roots that is still unset
	/// what Unity's scene loading would give it: a component of that type on the object itself, the
	/// one the game has there (in a parent, or the only one under the roots), else a fresh child object
	/// named after the field (an AudioSource goes on the object itself).
	/// </summary>
	public static void Fill(params GameObject[] roots)
	{
		made.Clear();
		foreach (GameObject root in roots)
			foreach (MonoBehaviour mb in root.GetComponentsInChildren<MonoBehaviour>(true))
				FillFields(mb, mb.gameObject, roots, 0);
	}

	static void FillFields(object owner, GameObject at, GameObject[] roots, int depth)
	{
		if (depth > 4)
			return;
		for (Type t = owner.GetType(); t != null && t.Assembly == game; t = t.BaseType)
		{
			foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (f.IsInitOnly || f.IsNotSerialized || (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
					|| f.IsDefined(typeof(HideInInspector), true) || setWhileRunning.Contains(t.Name + "." + f.Name))
					continue;
				Type ft = f.FieldType;
				object value = f.GetValue(owner);
				if (ft.IsClass && ft.DeclaringType != null && ft.Assembly == game && !typeof(Object).IsAssignableFrom(ft) && value != null)
				{
					FillNested(value, f.Name, at, roots, depth);
					continue;
				}
				if (!typeof(Object).IsAssignableFrom(ft) || (value is Object && (Object)value != null) || ft.IsAbstract || typeof(WindowUI).IsAssignableFrom(ft))
					continue;
				if (ft == typeof(GameObject))
					f.SetValue(owner, Child(at, f.Name));
				else if (ft == typeof(Transform))
					f.SetValue(owner, Child(at, f.Name).transform);
				else if (typeof(Component).IsAssignableFrom(ft))
					f.SetValue(owner, Find(ft, f.Name, at, roots, depth));
			}
		}
	}

	// A [Serializable] class nested in a component (a panel of it): its references go on a child named
	// after the field; a GameObject field "self" is that child.
	static void FillNested(object value, string name, GameObject at, GameObject[] roots, int depth)
	{
		GameObject panel = null;
		foreach (FieldInfo f in value.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			if (typeof(Object).IsAssignableFrom(f.FieldType) && !typeof(ScriptableObject).IsAssignableFrom(f.FieldType))
				panel = panel ?? Child(at, name);
		if (panel == null)
			return;
		FieldInfo self = value.GetType().GetField("self", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (self != null && self.FieldType == typeof(GameObject) && self.GetValue(value) == null)
			self.SetValue(value, panel);
		FillFields(value, panel, roots, depth + 1);
	}

	static GameObject Child(GameObject parent, string name)
	{
		Transform existing = parent.transform.Find(name);
		return existing != null ? existing.gameObject : Obj(name, parent);
	}

	static readonly HashSet<Component> made = new HashSet<Component>();

	static Component Find(Type type, string name, GameObject at, GameObject[] roots, int depth)
	{
		Component own = at.GetComponent(type);
		if (own != null)
			return own;
		if (type == typeof(AudioSource))
			return at.AddComponent(type);
		if (type.Assembly == game)
		{
			for (Transform up = at.transform.parent; up != null; up = up.parent)
				if (up.GetComponent(type) != null)
					return up.GetComponent(type);
			Component only = null;
			int count = 0;
			foreach (GameObject root in roots)
				foreach (Component c in root.GetComponentsInChildren(type, true))
				{
					if (made.Contains(c))
						continue;
					only = c;
					count++;
				}
			if (count == 1)
				return only;
		}
		GameObject child = Child(at, name);
		Component fresh = child.GetComponent(type) ?? child.AddComponent(type);
		made.Add(fresh);
		if (fresh is MonoBehaviour)
			FillFields(fresh, child, roots, depth + 1);
		return fresh;
	}
}
