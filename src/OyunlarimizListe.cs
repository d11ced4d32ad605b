/*
 * Banner panel for the promoted game. On enable it lets Oyunlarimiz close it when the header
 * button is hidden. Ayarla shows the banner, and GoToUrl closes the panel before opening the
 * market link.
 */
using UnityEngine;

public class OyunlarimizListe : MonoBehaviour
{
    [SerializeField]
    UITexture bannerTexture;

    BizimOyun oyun;
    void OnEnable()
    {
        if (Oyunlarimiz.Instance == null) return ;
            try{

            //OYUNLARIMIZ NOTIFICATION KAPAT
            Oyunlarimiz.Instance.ListeAcildi();
        }
            catch { }
    }
    public void Ayarla(BizimOyun m_oyun)
    {
        this.oyun = m_oyun;

        //OYUN BANNER SPRITE AYARLA
        bannerTexture.mainTexture = oyun.banner_img;        
        // The banner is scaled to 1.2 times its pixel size, for example 300x100 becomes 360x120.
        bannerTexture.width = Mathf.RoundToInt(oyun.banner_img.width * 1.2f);
        bannerTexture.height = Mathf.RoundToInt(oyun.banner_img.height * 1.2f);
    }
    public void GoToUrl()
    {
        Kapat();

        //AGA GIT
        if (!string.IsNullOrEmpty(oyun.market_url))
        {
            Application.OpenURL(oyun.market_url);
        }
    }
    public void Kapat()
    {
        gameObject.SetActive(false);
    }
}
