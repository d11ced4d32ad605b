/*
 * Cross-promotes other games. Hazir fetches a promo list from the server unless cektim is already
 * set, then shows a header button for the first game, or a message button when the list is empty
 * or the display quota is used up. The fetched list and settings live in static fields, so they
 * outlast instances and scene loads. The last display time and the automatic display count are
 * saved with ES2. The first game's banner loads on demand and opens from the header button, either
 * on a click or automatically when enabled if the interval and count allow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using UnityEngine.Networking;

using Prime31;

public class Oyunlarimiz : MonoBehaviour
{
    [SerializeField]
    OyunlarimizHeaderButon oyunlarimizButonUI;

    [SerializeField]
    OyunlarimizListe oyunlarimizBannerUI;

    [SerializeField]
    GameObject mesajButon;

    /// <summary>
    /// Set in Awake to the latest instance. The header and banner components reach this class
    /// through it.
    /// </summary>
    public static Oyunlarimiz Instance;

    /// <summary>
    /// Static, so Hazir does not repeat a fetch, even a failed one. interval, max_gosterim and
    /// otomatik_goster keep these defaults until the server sends values.
    /// </summary>
    public static bool cektim = false;
    static int interval = 120;
    static bool otomatik_goster = false;
    static int max_gosterim = 3;
    static List<BizimOyun> oyunListesi = new List<BizimOyun>();
    static int gosterim_sayisi = 0;

    const string listeyiGosterFunc = "ListeyiGoster";

    void Awake()
    {
        Instance = this;
    }
    /// <summary>
    /// True on first use, when either ES2 key is missing. Otherwise the saved time must pass the
    /// interval check and the saved count must be below max_gosterim.
    /// </summary>
    bool gosterebilirMİ
    {
        get
        {
            if (!ES2.Exists("oyunlarimiz") || !ES2.Exists("oyunGosterim"))
            {
                return true;
            }

            long lastTime = ES2.Load<long>("oyunlarimiz");
            return Custom.IsPassTime(lastTime, interval) && gosterimSayisiTamam;
        }
    }
    bool gosterimSayisiTamam
    {
        get
        {
            // Example: a saved count of 2 with a max of 3 allows one more show. After that show
            // the count is 3, and Hazir shows the message button instead.
            return kayitliGosterim < max_gosterim;
        }
    }
    // Nothing saved yet means no banner was shown automatically so far.
    int kayitliGosterim => ES2.Exists("oyunGosterim") ? ES2.Load<int>("oyunGosterim") : 0;
    //GOSTERILDIGINDE KAYDEDILIYOR
    void Gosterdim()
    {
        //SON GOSTERILENN ZAMANI BILDIR
        ES2.Save(Custom.UtcTimestampNow(), "oyunlarimiz");

        // The count rises only while otomatik_goster is on, for clicked and automatic shows alike,
        // and it starts from the saved value rather than the static field.
        if (otomatik_goster)
        {
            gosterim_sayisi = kayitliGosterim + 1;
            ES2.Save(gosterim_sayisi, "oyunGosterim");
        }
    }
    void Start()
    {
        //KAPAT
        oyunlarimizButonUI.gameObject.SetActive(false);
        oyunlarimizBannerUI.gameObject.SetActive(false);
    }
    public void Hazir()
    {
        if (cektim)
        {
            // A list fetched earlier whose quota is used up falls back to the message button.
            if (oyunListesi.Count != 0 && gosterimSayisiTamam)
            {
                OyunButonGoster();
            }
            else
            {
                MesajButonuGoster();
            }
        }
        else
        {
            StartCoroutine("OyunlariCek");
        }
    }
    void MesajButonuGoster()
    {
        oyunlarimizButonUI.gameObject.SetActive(false);
        mesajButon.SetActive(true);
    }
    void MesajButonuGizle()
    {
        mesajButon.SetActive(false);
    }

    IEnumerator OyunlariCek()
    {
        // Disable turns the component off, so a start after that returns at once.
        if (enabled == false) { yield break; }

        ServerForm form = new ServerForm();

        // The request carries the app version and bundle in a single data field, plus a token from
        // ServerForm.GetToken signed with the server signature.
        form.AddField("v", GameManager.Instance.appVersion);
        form.AddField("bundle", GameManager.Instance.bundle);

        
        WWWForm wwwForm = new WWWForm();

        //prepare form for post request            
        wwwForm.AddField("data", form.GetForm());

        //create token
        wwwForm.AddField("token", form.GetToken(GameManager.Instance.serverSignature));

        string url = "https://games.example/Ads/oyunlarimiz.php";

        UnityWebRequest request = UnityWebRequest.Post(url, wwwForm);
        yield return request.Send();

        // Set before the error checks, so a failed request also counts as fetched. Later Hazir
        // calls then show the message button instead of fetching again.
        cektim = true;

        if (GameManager.Instance.CheckWWError(request, Custom.DebugType.Oyunlarimiz, false))
        {
            MesajButonuGoster();
            StopCoroutine(OyunlariCek());
            yield break;
        }

        ServerResponse response = GameManager.Instance.GetServerResponseObj(request.downloadHandler.text);


        if (response == null)
        {
            MesajButonuGoster();
            Custom.DebugLog("OYUNLARiMiZ: SUNUCUDAN CEVAP GELMEDi", Custom.DebugType.None);
            StopCoroutine(OyunlariCek());
            yield break;
        }

        var data = response.data;
        object oyunlar;

        // Keys missing from the response keep their previous static values.
        if (data.TryGetValue("oyunlar", out oyunlar))
        {
            oyunListesi = Prime31.Json.decodeObject<List<BizimOyun>>(oyunlar);
        }

        object aralik;
        if (data.TryGetValue("interval", out aralik))
        {
            interval = Custom.ToInt32(aralik);
        }


        object mgosterim;
        if (data.TryGetValue("max_gosterim", out mgosterim))
        {
            max_gosterim = Custom.ToInt32(mgosterim);
        }

        object goster;
        if (data.TryGetValue("otomatik_goster", out goster))
        {
            // The cast throws unless the value is a boxed bool.
            otomatik_goster = (bool)goster;
        }

        //CHECKLE
        if (oyunListesi.Count > 0)
        {
            OyunButonGoster();
        }
        else
        {
           MesajButonuGoster();
        }
        yield return null;

    }
    void OyunButonGoster()
    {
        // Only the first game is used. Both callers reach this only with a non-empty list.
        BizimOyun oyun = oyunListesi[0];
        if (oyun.icon != null)
        {
            OyunButonAc(oyun);
            return;
        }

        // A null icon, including one cleared after a failed download, starts a new download on
        // each call.
        StartCoroutine(OyunIconYukle(oyun));        
    }
    //OYUN ICON
    IEnumerator OyunIconYukle(BizimOyun oyun)
    {
        oyun.icon_url = Custom.UrlDecode(oyun.icon_url);
        WWW www = new WWW(oyun.icon_url);
        yield return www;
        // The 4x4 texture is a placeholder; LoadImageIntoTexture resizes it to the downloaded
        // image. A failed download leaves no icon, so the button is not shown.
        oyun.icon = new Texture2D(4, 4, TextureFormat.ETC_RGB4, false);
        www.LoadImageIntoTexture(oyun.icon);

        //CHECKLE
        if (!string.IsNullOrEmpty(www.error))
        {
            oyun.icon = null;
            yield break;
        }

        OyunButonAc(oyun);
    }
    //GOSTER
    void OyunButonAc(BizimOyun oyun)
    {
        //AYARLA
        oyunlarimizButonUI.Ayarla(oyun);

        //GOSTER
        oyunlarimizButonUI.gameObject.SetActive(true);

        //MESAJ BUTONU GIZLE
        MesajButonuGizle();

    }
    //OYUN BANNER
    public IEnumerator OyunBannerYukle(BizimOyun oyun, bool hemen_goster = true)
    {
        oyun.banner_url = Custom.UrlDecode(oyun.banner_url);
        WWW www = new WWW(oyun.banner_url);
        yield return www;
        oyun.banner_img = new Texture2D(4, 4, TextureFormat.ETC_RGB4, false);
        www.LoadImageIntoTexture(oyun.banner_img);

        //CHECKLE
        if (!string.IsNullOrEmpty(www.error))
        {
            // Leaving banner_img null makes the next ListeyiGoster call retry the download.
            oyun.banner_img = null;
            yield break;
        }

        OyunBannerAc(oyun);
    }
    //GOSTER
    void OyunBannerAc(BizimOyun oyun)
    {
        // Cancelling here means a delayed ListeyiGoster queued by OtomatikGoster does not run
        // after this call.
        CancelInvoke(listeyiGosterFunc);

        if (!oyunlarimizButonUI.gameObject.activeInHierarchy)
        {
            return; //Oyunlarimiz butonu acik degilse, banner gosterme
        }

        //AYARLA
        oyunlarimizBannerUI.Ayarla(oyun);

        //GOSTER
        oyunlarimizBannerUI.gameObject.SetActive(true);

        //GOSTERIMI KAYDET
        Gosterdim();
    }

    public void ListeyiGoster()
    {
        // Throws on an empty list. OyunlarimizHeaderButon calls this inside try/catch.
        BizimOyun oyun = oyunListesi[0];
        if (oyun.banner_img != null)
        {
            OyunBannerAc(oyun);
            return;
        }

        StartCoroutine(OyunBannerYukle(oyun));

    }
    public void OtomatikGoster()
    {

        // Clears any earlier pending call, so repeated enables keep at most one queued.
        CancelInvoke(listeyiGosterFunc);

        if (otomatik_goster && gosterebilirMİ)
        {
            // If the banner is already loaded, the immediate call shows it and cancels this
            // invoke. If it still has to download, the invoke calls ListeyiGoster again after 0.3
            // s.
            Invoke(listeyiGosterFunc, 0.3f);
            ListeyiGoster();
        }
    }
    public void ListeAcildi()
    {
        // Called when the banner panel is enabled, so a banner enabled without a visible header
        // button closes itself.
        if (!oyunlarimizButonUI.gameObject.activeInHierarchy)
        {
            oyunlarimizBannerUI.gameObject.SetActive(false);
        }
    }
    public void Disable()
    {
        // Stopping by name only affects coroutines started by name, as Hazir starts OyunlariCek.
        StopCoroutine("OyunlariCek");
        // OyunlariCek checks enabled at its start, so later Hazir calls cannot fetch.
        enabled = false;
    }
}
