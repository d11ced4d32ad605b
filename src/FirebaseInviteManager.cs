/*
 * Connects the game to Firebase Invites through three flows that share the islemYapiliyor busy
 * flag. Hazir resolves Firebase dependencies, then subscribes to invite events. If GameManager
 * holds stored invites, it runs DavetlerKabulOlmusMu, which asks the server which invites were
 * accepted and pays coins for each one. SendInvite opens the invite dialog and reports new
 * invitation ids to the server, and only the ids the server returns are stored locally. On the
 * receiving side, OnInviteReceived reports an incoming invitation to the server and converts it
 * with Firebase. After one report succeeds, a static flag and a saved ES2 key block any further
 * reports.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Prime31;
using UnityEngine;
using UnityEngine.Networking;
using Firebase.Invites;
using Firebase.Extensions;

public class FirebaseInviteManager : MonoBehaviour {
	/// <summary>
	/// Single live instance. Awake destroys the GameObject of any later copy, so the first one
	/// stays assigned; unlike FirebaseManager, it is not kept across scene loads.
	/// </summary>
	public static FirebaseInviteManager Instance = null;

	/// <summary>
	/// Hazir and DavetlerKabulOlmusMu set this, and their failure and empty-result branches clear
	/// it. On the reward path it stays set until the popup's callback Bitir runs.
	/// </summary>
	public bool islemYapiliyor = false;

	void Awake() {
		if (Instance != null && Instance != this) {
			Destroy(gameObject);
			return;
		}

		Instance = this;
	}

	/// <summary>
	/// Stops the check by name, which matches the string-started coroutine in AddListeners. Setting
	/// enabled to false also makes Unity call OnDisable, which unsubscribes the invite handlers.
	/// </summary>
	public void Disable() {
		StopCoroutine ("DavetlerKabulOlmusMu");
		islemYapiliyor = false;

		this.enabled = false;
	}

	#region Ilk Kurulumlar

	/// <summary>
	/// If dependencies are missing, it tries FixDependenciesAsync and rechecks on the main thread.
	/// It continues only if the status is now Available; otherwise it clears the busy flag and logs
	/// the status.
	/// </summary>
	public void Hazir() {
		islemYapiliyor = true;

		Firebase.DependencyStatus dependencyStatus = Firebase.FirebaseApp.CheckDependencies();

		if (dependencyStatus != Firebase.DependencyStatus.Available) {
			Firebase.FirebaseApp.FixDependenciesAsync().ContinueWithOnMainThread(task => {
				dependencyStatus = Firebase.FirebaseApp.CheckDependencies();
				if (dependencyStatus == Firebase.DependencyStatus.Available) {
					InitializeFirebase();
				} else {
					islemYapiliyor = false;
					Custom.DebugLog("Firebase gereksinimleri bulunamadi " + dependencyStatus, Custom.DebugType.None);
				}
			});
		} else {
			InitializeFirebase();
		}
	}

	/// <summary>
	/// Removes the three handlers added in AddListeners so a disabled instance gets no invite
	/// events; any exception from the removal is swallowed.
	/// </summary>
	private void OnDisable() {
		try {
			FirebaseInvites.InviteReceived -= OnInviteReceived;
			FirebaseInvites.InviteNotReceived -= OnInviteNotReceived;
			FirebaseInvites.ErrorReceived -= OnErrorReceived;
		} catch (Exception e) {}
	}

	void InitializeFirebase() {
		// The listeners are attached only when a MenuManager instance exists.
		if (MenuManager.Instance != null) {
			AddListeners();
		}
	}

	void AddListeners() {
		// GameManager holds the stored invites, so without it nothing is subscribed and the busy
		// flag is cleared.
		if (GameManager.Instance == null) {
			islemYapiliyor = false;

			return;
		}

		FirebaseInvites.InviteReceived += OnInviteReceived;
		FirebaseInvites.InviteNotReceived += OnInviteNotReceived;
		FirebaseInvites.ErrorReceived += OnErrorReceived;

		GameManager.Instance.GetLocalInvites ();

		if ( GameManager.Instance.invites.Count > 0 ) {
			// Started by string name so Disable can stop it with the same string; it runs only
			// when at least one local invite is stored.
			StartCoroutine("DavetlerKabulOlmusMu");
		} else {
			islemYapiliyor = false;
		}
	}

	/// <summary>
	/// Sends the client id, stored invites, app version and bundle as a signed form, with data plus
	/// a token from serverSignature. After a valid handshake it reads the server's invites list.
	/// Each listed id is removed from local invites, the list is saved, and the player is credited
	/// count times coinsPerInvite: 3 ids at 50 coins each add 150 coins. Errors, a null response, a
	/// failed handshake, an empty list or a missing key end the coroutine with the flag cleared.
	/// </summary>
	IEnumerator DavetlerKabulOlmusMu() {
		islemYapiliyor = true;

		// Leaves at once if the component was disabled before the coroutine began.
		if (!this.enabled) {
			islemYapiliyor = false;

			yield break;
		}

		ServerForm form = new ServerForm();
		form.AddField("client_id", GameManager.Instance.clientId);
		form.AddField("invites", GameManager.Instance.invites);
		form.AddField("v", GameManager.Instance.appVersion);
		form.AddField("bundle", GameManager.Instance.bundle);

		WWWForm wForm = new WWWForm();
		wForm.AddField("data", form.GetForm());
		wForm.AddField("token", form.GetToken(GameManager.Instance.serverSignature));

		using UnityWebRequest request = UnityWebRequest.Post("http://rrdevo.example/Profile/check_invites.php", wForm);
		yield return request.Send();

		if ( GameManager.Instance.CheckWWError(request, Custom.DebugType.FirebaseInvite, false, true) ) {
			islemYapiliyor = false;

			StopCoroutine (DavetlerKabulOlmusMu());

			yield break;
		}

		ServerResponse formResponse = GameManager.Instance.GetServerResponseObj (request.downloadHandler.text);

		if (formResponse == null) {
			Custom.DebugLog("SUNUCUDAN CEVAP GELMEDi", Custom.DebugType.FirebaseInvite);

			islemYapiliyor = false;

			StopCoroutine (DavetlerKabulOlmusMu());

			yield break;
		}

		Dictionary<string, object> response = formResponse.data;

		if (!GameManager.Instance.CheckServerHandshake(ref formResponse, Custom.DebugType.FirebaseInvite)) {
			islemYapiliyor = false;

			StopCoroutine (DavetlerKabulOlmusMu());

			yield break;
		}

		object success_invites = null;
		List<string> puan_alacaklar = new List<string>();

		if (response.TryGetValue ("invites", out success_invites)) {
			puan_alacaklar = Json.decodeObject<List<string>> (success_invites);

			if (puan_alacaklar.Count == 0) {
				islemYapiliyor = false;

				yield break;
			}

			for (int i = 0; i < puan_alacaklar.Count; i++) {
				string inv	= puan_alacaklar[i];

				GameManager.Instance.RemoveInvite(inv);
			}

			GameManager.Instance.SaveLocalInvites();

			// The reward scales linearly with the number of ids the server confirmed.
			int puan = puan_alacaklar.Count * GameManager.Instance.coinsPerInvite;

			GameManager.Instance.UpdateMoney(puan, PriceType.Money, Operation.Add);

			// Bitir is passed as the popup callback and is what clears islemYapiliyor on this
			// path.
			PopUpMsg.Instance.Message("CONGRATULATIONS!", "You earn %rep_me0% coins from friends you invited.", Custom.ToCurrency(puan), Bitir, null, true, "Okay", null, false);
		} else {
			islemYapiliyor = false;
		}
	}

	void Bitir() {
		islemYapiliyor = false;
	}

	#endregion

	#region Kullaniciya Davetin Geldigi Bildiriliyor

	// davet tusune basinca buraya gir
    public void SendInvite() {
		Custom.DebugLog("DAVET GONDERILECEK", Custom.DebugType.FirebaseInvite);

        // Builds the dialog contents; DeepLinkUrl is the link delivered with the invitation.
        Invite options = new Invite() {
            TitleText = "Invite to Rally Racer EVO",
            MessageText = "Race with me on Rally Racer EVO!",
            CallToActionText = "Download for FREE",
            DeepLinkUrl = new Uri("http://rrdevo.example/davet/")
        };

		// The continuation runs on the main thread because HandleSentInvite shows UI and starts a
		// coroutine.
		FirebaseInvites.SendInviteAsync(options)
			.ContinueWithOnMainThread(task => HandleSentInvite(task));
    }

	/// <summary>
	/// Ignores results once the component is disabled. Cancelled and faulted are tested before
	/// IsCompleted because those tasks also report IsCompleted as true.
	/// </summary>
	void HandleSentInvite(Task<SendInviteResult> sendTask) {
		if (!this.enabled) {
			return;
		}

		if (sendTask.IsCanceled) {
			TopMsgUI.Instance.Message(TopMsgType.Error, "OPERATION CANCELLEd", "Invite operation cancelled.", null, true);

			Custom.DebugLog("DAVET iPTAL EDiLDi", Custom.DebugType.FirebaseInvite);
		} else if (sendTask.IsFaulted) {
			TopMsgUI.Instance.Message(TopMsgType.Error, "WARNING", "An unexpected error ocurred.", null, true);

			Custom.DebugLog("DAVET SIRASINDA HATA OLUSTU: " + sendTask.Exception.ToString(), Custom.DebugType.FirebaseInvite);

			UnityEngine.Debug.Log(sendTask.Exception.ToString());
		} else if (sendTask.IsCompleted) {
			List<string> idler = new List<string>(sendTask.Result.InvitationIds);

			int idAdet = idler.Count;

			Custom.DebugLog(idAdet + " KiSi DAVET EDiLDi", Custom.DebugType.FirebaseInvite);

			// Counts the returned ids already stored locally. With ids {a, b} and only a stored,
			// the count is 1 of 2, so the whole list, both ids, is sent. With no ids the count is
			// 0 of 0, so nothing is sent.
			int idVarsaSay = 0;

			foreach (string id in sendTask.Result.InvitationIds) {
				if (GameManager.Instance.invites.Contains(id)) {
					idVarsaSay++;
				}

				Custom.DebugLog("DAVET KODU: " + id, Custom.DebugType.FirebaseInvite);
			}

			if (idVarsaSay == idler.Count) {
				return;
			}

			StartCoroutine(SaveInviteServer(idler));
		}
	}

	/// <summary>
	/// Posts the invitation ids in the same signed-form format, passing true where
	/// DavetlerKabulOlmusMu passes false to CheckWWError. Only ids the server returns under
	/// invite_ids are added and saved, and the banner reports that count. Every failure branch
	/// leaves local invites unchanged.
	/// </summary>
	IEnumerator SaveInviteServer(List<string> invites) {
		ServerForm form = new ServerForm();
		form.AddField("client_id", GameManager.Instance.clientId);
		form.AddField("invites", invites);
		form.AddField("bundle", GameManager.Instance.bundle);
		form.AddField("v", GameManager.Instance.appVersion);

		WWWForm wForm = new WWWForm();
		wForm.AddField("data", form.GetForm());
		wForm.AddField("token", form.GetToken(GameManager.Instance.serverSignature));

		using UnityWebRequest request = UnityWebRequest.Post("http://rrdevo.example/Profile/invite_friends.php", wForm);
		yield return request.Send();

		if ( GameManager.Instance.CheckWWError(request, Custom.DebugType.FirebaseInvite, true, true) ) {
			StopCoroutine (SaveInviteServer(invites));

			yield break;
		}

		ServerResponse formResponse = GameManager.Instance.GetServerResponseObj (request.downloadHandler.text);

		if (formResponse == null) {
			Custom.DebugLog("SUNUCUDAN CEVAP GELMEDi", Custom.DebugType.FirebaseInvite);

			TopMsgUI.Instance.Message(TopMsgType.Error, "WARNING", "An unexpected error ocurred.", null, true);

			StopCoroutine (SaveInviteServer(invites));

			yield break;
		}

		Dictionary<string, object> response = formResponse.data;

		if (!GameManager.Instance.CheckServerHandshake(ref formResponse, Custom.DebugType.FirebaseInvite)) {
			StopCoroutine (SaveInviteServer(invites));

			yield break;
		}

		List<string> basarili_idler = new List<string>();

		object basarililar = null;

		if (response.TryGetValue ("invite_ids", out basarililar)) {
			basarili_idler = Json.decodeObject<List<string>> (basarililar);

			if (basarili_idler.Count > 0) {
				foreach (string bid in basarili_idler) {
					GameManager.Instance.AddInvite(bid);
				}

				GameManager.Instance.SaveLocalInvites();

				TopMsgUI.Instance.Message(TopMsgType.Info, "OKAY", "Your invitation has been sent to %rep_me0% friends successfuly", basarili_idler.Count.ToString(), true);
			}
		}
	}
	
	#endregion

	#region Davetiyeyi Kabul Etme
	/// <summary>
	/// Static, so it persists in memory for the whole session even if this component is recreated;
	/// the ES2 key keeps the same fact across launches.
	/// </summary>
	private static bool davetEdildim = false;

	/// <summary>
	/// True once a success report is recorded, either in memory or in ES2 storage.
	/// </summary>
	bool davetEdildimMi {
		get {
			return davetEdildim || ES2.Exists ("davetedildim");
		}
	}

	/// <summary>
	/// Ignores invitations after a report has succeeded, and ignores null or empty ids. The server
	/// report and the Firebase conversion start together. The conversion uses ContinueWith without
	/// the main-thread scheduler, so its handler only logs.
	/// </summary>
	void OnInviteReceived(object sender, InviteReceivedEventArgs e) {
		// davetiyemi kabul ettim
		if (davetEdildimMi) {
			return;
		}

		if (!String.IsNullOrEmpty(e.InvitationId)) {
			Custom.DebugLog("BiR DAVET ALDIN, DAVET ID: " + e.InvitationId, Custom.DebugType.FirebaseInvite);

			StartCoroutine(SendSuccessInvite(e.InvitationId));

			FirebaseInvites.ConvertInvitationAsync(e.InvitationId)
				.ContinueWith(task => HandleConversionResult(task));
		}
	}

	IEnumerator SendSuccessInvite(string invite_id) {
		// davetiyemi kabul ettim
		if (davetEdildimMi) {
			yield break;
		}

		ServerForm form = new ServerForm();
		form.AddField("client_id", GameManager.Instance.clientId);
		form.AddField("invite_id", invite_id);
		form.AddField("bundle", GameManager.Instance.bundle);
		form.AddField("v", GameManager.Instance.appVersion);

		WWWForm wForm = new WWWForm();
		wForm.AddField("data", form.GetForm());
		wForm.AddField("token", form.GetToken(GameManager.Instance.serverSignature));

		Utils.logObject(form);

		using UnityWebRequest request = UnityWebRequest.Post("http://rrdevo.example/Profile/invite_success.php", wForm);
		yield return request.Send();

		if ( GameManager.Instance.CheckWWError(request, Custom.DebugType.FirebaseInvite, true, true) ) {
			StopCoroutine (SendSuccessInvite(invite_id));

			yield break;
		}

		// Acceptance is recorded as soon as CheckWWError finds no error, before the body is
		// parsed, so the parsed response is only logged.
		davetEdildim = true;
		ES2.Save(true, "davetedildim");

		Custom.DebugLog("DAVET KABUL EDİLDİ VE SUNUCUDAN CEVAP GELDİ " + invite_id, Custom.DebugType.FirebaseInvite);

		ServerResponse formResponse = GameManager.Instance.GetServerResponseObj (request.downloadHandler.text);
		Utils.logObject(formResponse);
	}

	/// <summary>
	/// Logs only; the order of the checks matters because a faulted or cancelled task is also
	/// IsCompleted.
	/// </summary>
	void HandleConversionResult(Task convertTask) {
		if (convertTask.IsCanceled) {
			Custom.DebugLog("CONVERSATiON CANCELLED", Custom.DebugType.FirebaseInvite);
		} else if (convertTask.IsFaulted) {
			Custom.DebugLog("CONVERSATiON FAiLED " + convertTask.Exception.ToString(), Custom.DebugType.FirebaseInvite);
		} else if (convertTask.IsCompleted) {
			Custom.DebugLog("CONVERSATiON COMPLETED SUCCESSFULLY", Custom.DebugType.FirebaseInvite);
		}
	}

	/// <summary>
	/// Both remaining handlers only log.
	/// </summary>
	void OnInviteNotReceived(object sender, EventArgs e) {
		Custom.DebugLog("No Invite or Deep Link received on start up", Custom.DebugType.FirebaseInvite);
	}

	void OnErrorReceived(object sender, InviteErrorReceivedEventArgs e) {
		Custom.DebugLog("Error occurred received the invite:" + e.ErrorMessage, Custom.DebugType.FirebaseInvite);
	}
	#endregion
}
