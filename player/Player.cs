// The start: plays the Unity player's part. Boot loads data/, builds the prefabs, registers the scene
// builders and loads "Intro" (which loads the menu, as the game does); Run takes one typed command, lets
// frames run and answers what the screen shows (tests drive the game through the same two calls).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Firebase.Invites;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Player
{
	/// <summary>Game time let pass after each command, so the screen has settled when it is shown.</summary>
	public const float Settle = 1f;

	public const string Help = "commands: show [NAME] | click NAME | slide NAME VALUE | drag NAME DX DY | key KEYCODE down|up | axis NAME VALUE | trigger enter|exit TRIGGER OTHER | wait SECONDS | quit";

	static readonly CultureInfo inv = CultureInfo.InvariantCulture;

	/// <summary>Starts the game from the data file: the engine starts afresh, the menu is up on return.</summary>
	public static void Boot(string dataPath)
	{
		EngineLoop.Reset();
		// A new process starts with the game's static state empty: the databases not yet set up and
		// no handler of a former run left on the game's events, the counters at their start.
		foreach (FieldInfo f in typeof(Delegates).GetFields(BindingFlags.Static | BindingFlags.Public))
			if (typeof(Delegate).IsAssignableFrom(f.FieldType))
				f.SetValue(null, null);
		MenuManager.resolutionSetted = false;
		GameManager.selectedMenuSeason = null;
		Oyunlarimiz.cektim = false;
		SetStatic(typeof(GameSettings), "isInit", false);
		SetStatic(typeof(AdManager), "interstitialCalls", -1);
		SetStatic(typeof(MesajButon), "sunucuyaBakalimMi", true);
		FieldInfo messages = typeof(MesajButon).GetField("sunucuMesajlari", BindingFlags.Static | BindingFlags.NonPublic);
		messages.SetValue(null, Activator.CreateInstance(messages.FieldType));
		SetStatic(typeof(FirebaseInviteManager), "davetEdildim", false);
		SetStatic(typeof(Oyunlarimiz), "interval", 120);
		SetStatic(typeof(Oyunlarimiz), "otomatik_goster", false);
		SetStatic(typeof(Oyunlarimiz), "max_gosterim", 3);
		SetStatic(typeof(Oyunlarimiz), "oyunListesi", new List<BizimOyun>());
		SetStatic(typeof(Oyunlarimiz), "gosterim_sayisi", 0);
		SetStatic(typeof(FirebaseInvites), "inviteReceived", null);
		SetStatic(typeof(FirebaseInvites), "inviteNotReceived", null);
		contacts.Clear();

		AllSettings settings = GameData.Load(dataPath, Prefabs.Build());
		// The game-services stand-in defines the game's achievements, as its Play Console entry would.
		GooglePlayGames.PlayGamesPlatform.DefinedAchievements = settings.assets.achievementsDB.achievements.ConvertAll(a => a.androidId).ToArray();
		Scenes.Register();
		SceneManager.LoadScene("Intro");
		for (int i = 0; i < 500 && MenuManager.Instance == null; i++)
			EngineLoop.Frame();
		// The app opened from an invite link (GAME_INVITE_ID) or not: the SDK tells its listener.
		FirebaseInvites.Receive(Environment.GetEnvironmentVariable("GAME_INVITE_ID"));
		Pass(1f);
	}

	static void SetStatic(Type type, string field, object value)
	{
		type.GetField(field, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).SetValue(null, value);
	}

	/// <summary>Runs one command; answers what it printed (the screen for show).</summary>
	public static string Run(string command)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Execute(command.Trim(), output);
		}
		catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
		{
			output.WriteLine("? " + e.Message + "\n" + Help);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	static void Execute(string command, TextWriter output)
	{
		string[] w = command.Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0)
			return;
		switch (w[0])
		{
			case "show":
				if (w.Length > 1)
					Show(Find(w[1]), 0, output);
				else
					foreach (Transform t in Roots())
						Show(t.gameObject, 0, output);
				return;
			case "click":
				Click(Find(w[1]));
				break;
			case "slide":
				Find(w[1]).GetComponent<UISlider>().value = float.Parse(w[2], inv);
				break;
			case "drag":
				Drag(Find(w[1]), new Vector2(float.Parse(w[2], inv), float.Parse(w[3], inv)));
				break;
			case "key":
				Input.SetKey((KeyCode)Enum.Parse(typeof(KeyCode), w[1], true), w[2] == "down");
				break;
			case "axis":
				Input.SetAxis(w[1], float.Parse(w[2], inv));
				break;
			case "trigger":
				Trigger(w[1] == "enter", Find(w[2]), Find(w[3]));
				break;
			case "wait":
				Pass(float.Parse(w[1], inv));
				return;
			case "quit":
				return;
			default:
				throw new ArgumentException("unknown command " + w[0]);
		}
		Pass(Settle);
	}

	/// <summary>Lets game time pass (unscaled while paused). A collider inside a trigger stays in it each
	/// physics step until it leaves or its car is moved away (placed elsewhere: reset, next course).</summary>
	public static void Pass(float seconds)
	{
		float end = Time.time + seconds, unscaledEnd = Time.unscaledTime + seconds;
		while (Time.timeScale == 0f ? Time.unscaledTime < unscaledEnd - 1e-4f : Time.time < end - 1e-4f)
		{
			foreach (Contact c in contacts.ToArray())
			{
				if (c.trigger == null || c.other == null || !c.trigger.activeInHierarchy)
					contacts.Remove(c);
				else if ((c.other.transform.root.position - c.at).sqrMagnitude > 25f)
				{
					contacts.Remove(c);
					c.trigger.SendMessage("OnTriggerExit", c.other, SendMessageOptions.DontRequireReceiver);
				}
				else if (Time.timeScale > 0f)
					c.trigger.SendMessage("OnTriggerStay", c.other, SendMessageOptions.DontRequireReceiver);
			}
			EngineLoop.Frame();
		}
	}

	// ---- what the player sees ----

	static List<Transform> Roots()
	{
		List<Transform> roots = new List<Transform>();
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
			if (t.parent == null)
				roots.Add(t);
		return roots;
	}

	static void Show(GameObject go, int depth, TextWriter output)
	{
		if (!go.activeInHierarchy)
			return;
		StringBuilder line = new StringBuilder(new string(' ', depth * 2)).Append(go.name);
		UILabel label = go.GetComponent<UILabel>();
		UnityEngine.UI.Text text = go.GetComponent<UnityEngine.UI.Text>();
		if (label != null && label.text.Length > 0)
			line.Append(": ").Append(label.text.Replace("\n", " | "));
		if (text != null && text.text.Length > 0)
			line.Append(": ").Append(text.text.Replace("\n", " | "));
		UISlider slider = go.GetComponent<UISlider>();
		if (slider != null)
			line.Append(" [slider ").Append(slider.value.ToString("0.00", inv)).Append(']');
		else if (Clickable(go))
			line.Append(" [click]");
		output.WriteLine(line);
		foreach (Transform child in go.transform)
			Show(child.gameObject, depth + 1, output);
	}

	static bool Clickable(GameObject go)
	{
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
			for (Type t = mb.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
				if (t.GetMethod("OnClick", BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					if (!(mb is UIButton) || ((UIButton)mb).onClick.Count > 0)
						return true;
		return false;
	}

	/// <summary>An active object by name, or by a path of names ending in it ("Parent/Child"); first made first.</summary>
	public static GameObject Find(string path)
	{
		string[] names = path.Split('/');
		foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
		{
			Transform at = t;
			int i = names.Length - 1;
			while (i >= 0 && at != null && (at.name == names[i] || at.name == names[i] + "(Clone)"))
			{
				at = at.parent;
				i--;
			}
			if (i < 0)
				return t.gameObject;
		}
		throw new ArgumentException("nothing active is named " + path);
	}

	// ---- what the player does (NGUI's event system delivers touches as these messages) ----

	static void Click(GameObject go)
	{
		UICamera.currentTouch = new UICamera.MouseOrTouch();
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		if (UICamera.currentTouch.clickNotification != UICamera.ClickNotification.None)
			go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
	}

	static void Drag(GameObject go, Vector2 delta)
	{
		UICamera.currentTouch = new UICamera.MouseOrTouch { totalDelta = delta };
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnDragStart", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		EngineLoop.Frame();
		go.SendMessage("OnDragEnd", SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
	}

	// Colliders inside a trigger, and where their car was when they entered.
	sealed class Contact
	{
		public GameObject trigger;
		public Collider other;
		public Vector3 at;
	}

	static readonly List<Contact> contacts = new List<Contact>();

	// A physics contact: every collider of OTHER (a car: its body and wheels) enters or leaves TRIGGER;
	// the trigger's object and the one holding OTHER's rigidbody get the message, as in Unity.
	static void Trigger(bool enter, GameObject trigger, GameObject other)
	{
		string message = enter ? "OnTriggerEnter" : "OnTriggerExit";
		Collider triggerCollider = trigger.GetComponent<Collider>();
		Vector3 triggerAt = trigger.transform.position;
		foreach (Collider col in other.GetComponentsInChildren<Collider>())
		{
			// A trigger that was moved away or switched off by a contact is not met by the others.
			if (!trigger.activeInHierarchy || trigger.transform.position != triggerAt)
				break;
			contacts.RemoveAll(c => c.trigger == trigger && c.other == col);
			if (enter)
				contacts.Add(new Contact { trigger = trigger, other = col, at = col.transform.root.position });
			trigger.SendMessage(message, col, SendMessageOptions.DontRequireReceiver);
			Rigidbody body = col.GetComponentInParent<Rigidbody>();
			if (body != null && triggerCollider != null)
				body.gameObject.SendMessage(message, triggerCollider, SendMessageOptions.DontRequireReceiver);
		}
	}
}
