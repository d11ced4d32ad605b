using UnityEngine;
using System.Collections;

public class NewGameButton : MonoBehaviour
{

    bool prized;

    YeniOyun ad = new YeniOyun();
    public void Set(YeniOyun _ad)
    {
        ad = _ad;

    }

    void OnClick()
    {
        // An ad without a URL is only removed from the list and gives no reward.
        if (ad != null && string.IsNullOrEmpty(ad.oyunUrl))
        {
            StoreManager.Instance.RemoveNewGameAd(ad);
            return;
        }

        StoreManager.Instance.RemoveNewGameAd(ad);

        Application.OpenURL(Custom.UrlDecode(ad.oyunUrl));
        
        StartCoroutine(GivePrize());
    }

    IEnumerator GivePrize()
    {
        if (prized)
        {
            yield break;
        }
        // The flag is set before the 2 second wait, so clicks during the wait start no second payout.
        prized = true;
        yield return Yielders.Get(2f);
        GameManager.Instance.UpdateMoney(ad.oyunPara, PriceType.Money, Operation.Add);

    }
}
