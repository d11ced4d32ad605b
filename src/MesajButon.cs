/*
 * Drives a message button with a count badge. On enable it loads the ids of seen messages and
 * fetches the message list from the server; the static flag and list are shared by every instance,
 * so after one fetch succeeds all instances reuse the stored list. It then copies that list, may
 * append one local offer, drops seen messages and shows the count. Each click opens the first
 * message in a popup, records its id as seen and removes it. The popup buttons go through
 * PositiveAction and NegativeAction to the clicked message's url, reward and callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;

public class MesajButon : MonoBehaviour
{
	[Serializable]
	private class Mesaj
	{
		public string id;

		public string title;

		public string msg;

		public string url;

		public string positiveButtonTitle;

		public string negativeButtonTitle;

		public int odul;

		public Action positiveAction;

		public Action negativeAction;

		/// <summary>
		/// OnClick uses this to choose between a two-button popup wired to the actions and a popup
		/// with no buttons.
		/// </summary>
		public bool hasAction = true;
	}

	/// <summary>
	/// Cleared only after a response passes the error, null and handshake checks, so a failed fetch
	/// is retried on the next enable.
	/// </summary>
	private static bool sunucuyaBakalimMi = true;

	private static List<Mesaj> sunucuMesajlari = new List<Mesaj>();

	private Action positiveAction;

	private Action negativeAction;

	[SerializeField]
	private GameObject mesajSayisi;

	[SerializeField]
	private UILabel mesajSayiLabel;

	[SerializeField]
	private List<Mesaj> mesajlar = new List<Mesaj>();

	private Mesaj tiklananMesaj;

	private List<string> gorulduMesajlar = new List<string>();

	private const string rate_neg_msg = "RateNegativePopup";

	private bool mesajVar => mesajlar.Count != 0;

	/// <summary>
	/// Always false here, so in Diger the free-coin check decides whether an extra message is
	/// added.
	/// </summary>
	private bool askRate => false;

	/// <summary>
	/// True only when totalPlayed exceeds 15, fewer than two free products were used, and money is
	/// under 30000. A 'bedava' timestamp must also be absent, or Custom.IsPassTime(stored, 3600)
	/// must be true. Both free-coin answers store that timestamp, so after either answer the offer
	/// waits until that check passes again.
	/// </summary>
	private bool bedavaKazansinMi => GameManager.Instance.statics.totalPlayed > 15 && GameManager.Instance.usedFreeProducts.Count < 2 && GameManager.Instance.finance.money < 30000 && (!ES2.Exists("bedava") || Custom.IsPassTime(ES2.Load<long>("bedava"), 3600));

	private IEnumerator CheckMessages()
	{
		if (sunucuyaBakalimMi)
		{
			ServerForm form = new ServerForm();
			form.AddField("client_id", GameManager.Instance.profile.client_id);
			form.AddField("device_id", GameManager.Instance.profile.device_id);
			form.AddField("v", GameManager.Instance.appVersion);
			form.AddField("bundle", GameManager.Instance.bundle);
			WWWForm wwwForm = new WWWForm();
			wwwForm.AddField("data", form.GetForm());
			wwwForm.AddField("token", form.GetToken(GameManager.Instance.serverSignature));
			string url = "https://messages.example/Message/server_msg.php";
			UnityWebRequest request = UnityWebRequest.Post(url, wwwForm);
			yield return request.Send();
			// On any failure the coroutine ends before the copy below, so the badge stays hidden
			// from OnEnable and no local offer is added this time.
			if (GameManager.Instance.CheckWWError(request, Custom.DebugType.None))
			{
				yield break;
			}
			ServerResponse serverResponse = GameManager.Instance.GetServerResponseObj(request.downloadHandler.text);
			if (serverResponse == null)
			{
				Custom.DebugLog("SUNUCUDAN CEVAP GELMEDi");
				yield break;
			}
			Dictionary<string, object> response = serverResponse.data;
			if (!GameManager.Instance.CheckServerHandshake(ref serverResponse))
			{
				yield break;
			}
			object value = null;
			if (response.TryGetValue("msgs", out value))
			{
				// If msgs is missing, the earlier static list is kept, but the flag below is still
				// cleared.
				sunucuMesajlari = Prime31.Json.decodeObject<List<Mesaj>>(value);
			}
			sunucuyaBakalimMi = false;
		}
		// Works on a copy, so removing seen or clicked messages never changes the shared static
		// list.
		mesajlar = new List<Mesaj>(sunucuMesajlari);
		Diger();
		GorulduEle();
		mesajSayisi.SetActive(mesajVar);
		mesajSayiLabel.text = Custom.ToString(mesajlar.Count, false, false);
	}

	private void GorulduEle()
	{
		// Iterates a copy because removing from mesajlar inside its own foreach would break the
		// enumerator. Messages without an id, such as the local offer, are never filtered.
		List<Mesaj> list = new List<Mesaj>(mesajlar);
		foreach (Mesaj item in list)
		{
			if (!string.IsNullOrEmpty(item.id) && gorulduMesajlar.Contains(item.id))
			{
				mesajlar.Remove(item);
			}
		}
	}

	private void Diger()
	{
		if (askRate)
		{
			Mesaj item = new Mesaj
			{
				title = "RATE US".GetLocalizeStr(), 
				msg = "Do you enjoy the game?".GetLocalizeStr(GameManager.Instance.rateMoney.ToCurrency()), 
				url = "market://details?id=com.welbetra.rallyracerevo", 
				odul = GameManager.Instance.rateMoney, 
				positiveAction = RatePositiveAction, 
				negativeAction = RateNegativeAction, 
				positiveButtonTitle = "YES", 
				negativeButtonTitle = "NO", 
				hasAction = true
			};
			mesajlar.Add(item);
		}
		else if (bedavaKazansinMi)
		{
			Mesaj item = new Mesaj
			{
				title = "NEED COINS?".GetLocalizeStr(), 
				msg = "Would you like to earn free coins?".GetLocalizeStr(), 
				url = null, 
				odul = 0, 
				positiveAction = FreeCoinPositiveAction, 
				negativeAction = FreeCoinNegativeAction, 
				positiveButtonTitle = "YES", 
				negativeButtonTitle = "NO", 
				hasAction = true
			};
			mesajlar.Add(item);
		}
	}

	private void OnEnable()
	{
		mesajSayisi.SetActive(false);
		// Reset on every enable, so the list is rebuilt from the latest fetch; the badge stays
		// hidden until CheckMessages reaches its end.
		mesajlar = new List<Mesaj>();
		// The popup is given these fixed wrappers. They read tiklananMesaj only when pressed, so
		// they act on the message clicked last.
		positiveAction = PositiveAction;
		negativeAction = NegativeAction;
		if (ES2.Exists("Mesajlar"))
		{
			gorulduMesajlar = ES2.LoadList<string>("Mesajlar");
		}
		StartCoroutine(CheckMessages());
	}

	private void PositiveAction()
	{
		if (!string.IsNullOrEmpty(tiklananMesaj.url))
		{
			GoToUrl();
		}
		if (tiklananMesaj.odul > 0)
		{
			// Odullendir grants the reward after a 1 second wait.
			StartCoroutine(Odullendir(tiklananMesaj.odul));
		}
		if (tiklananMesaj.positiveAction != null)
		{
			tiklananMesaj.positiveAction();
		}
	}

	private void GoToUrl()
	{
		// The decoded form is written back onto the message before it is opened.
		tiklananMesaj.url = Custom.UrlDecode(tiklananMesaj.url);
		Application.OpenURL(tiklananMesaj.url);
	}

	private void NegativeAction()
	{
		if (tiklananMesaj.negativeAction != null)
		{
			tiklananMesaj.negativeAction();
		}
	}

	private IEnumerator Odullendir(int odul)
	{
		yield return new WaitForSeconds(1f);
		GameManager.Instance.UpdateMoney(odul);
	}

	private void OnClick()
	{
		if (!mesajVar)
		{
			tiklananMesaj = null;
			return;
		}
		// Messages are shown in list order, and each click uses up the first one.
		tiklananMesaj = mesajlar[0];
		if (tiklananMesaj.hasAction)
		{
			PopUpMsg.Instance.Message(tiklananMesaj.title, tiklananMesaj.msg, string.Empty, positiveAction, negativeAction, false, tiklananMesaj.positiveButtonTitle, tiklananMesaj.negativeButtonTitle, false);
		}
		else
		{
			PopUpMsg.Instance.MessageNoButton(tiklananMesaj.title, tiklananMesaj.msg, string.Empty, false);
		}
		// Only messages with an id are remembered. Messages without an id come back on the next
		// enable, if they are still in the list or their condition still holds.
		if (!string.IsNullOrEmpty(tiklananMesaj.id) && !gorulduMesajlar.Contains(tiklananMesaj.id))
		{
			gorulduMesajlar.Add(tiklananMesaj.id);
			ES2.Save(gorulduMesajlar, "Mesajlar");
		}
		mesajlar.RemoveAt(0);
		mesajSayiLabel.text = Custom.ToString(mesajlar.Count, false, false);
		if (!mesajVar)
		{
			mesajSayisi.SetActive(false);
		}
	}

	private void RatePositiveAction()
	{
		// Yes stores the current UTC timestamp plus 31536000 under 'rateus'; No stores the plain
		// timestamp.
		ES2.Save(Custom.UtcTimestampNow() + 31536000, "rateus");
	}

	private void RateNegativeAction()
	{
		// The thank-you popup opens 0.2 s later through Invoke by method name.
		Invoke(rate_neg_msg, 0.2f);
		ES2.Save(Custom.UtcTimestampNow(), "rateus");
	}

	private void RateNegativePopup()
	{
		PopUpMsg.Instance.MessageNoButton("THANK YOU!", "Thank you for your feedback.", string.Empty, true);
	}

	private void FreeCoinPositiveAction()
	{
		ES2.Save(Custom.UtcTimestampNow(), "bedava");
		MenuManager.Instance.GoToStoreFree();
	}

	private void FreeCoinNegativeAction()
	{
		ES2.Save(Custom.UtcTimestampNow(), "bedava");
	}
}
