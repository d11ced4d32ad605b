/*
 * Header button for the promoted game. Enabling it asks Oyunlarimiz to auto-show the banner, and a
 * click opens the banner. Ayarla sets the icon only when the game has a market link and a loaded
 * icon.
 */
using UnityEngine;

public class OyunlarimizHeaderButon : MonoBehaviour
{
    [SerializeField]
    UITexture butonTexture;

    BizimOyun oyun;

    void OnEnable()
    {
        OtomatikGoster();
    }

    public void Ayarla(BizimOyun bizimOyun)
    {
        oyun = bizimOyun;

        if (string.IsNullOrEmpty(bizimOyun.market_url) || bizimOyun.icon == null)
        {
            return;
        }
                
        //GOSTER
        butonTexture.mainTexture = bizimOyun.icon;

    }
    void OtomatikGoster()
    {
        try
        {
            Oyunlarimiz.Instance.OtomatikGoster();
        }
        catch { }
    }
    void OnClick()
    {
        try
        {
            Oyunlarimiz.Instance.ListeyiGoster();
        }
        catch { }
    }
}
