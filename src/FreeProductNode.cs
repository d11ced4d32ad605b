/*
 * Store entry for a free reward. Set binds a server product to the node and shows its game money
 * amount. A click opens the product's link, removes the product from the store and, one second
 * later, adds its game money to the player's funds. The prized flag limits each node to one
 * payout, and the parent store UI then refreshes its free list.
 */
using UnityEngine;
using System.Collections;

public class FreeProductNode : MonoBehaviour {

    public FreeOperation type;

    [SerializeField]
    UILabel prize;

    bool prized;

    StoreUIManager m_storeUI;
    StoreUIManager storeUI
    {
        get
        {
            if (m_storeUI == null)
                m_storeUI = GetComponentInParent<StoreUIManager>();
            return m_storeUI;
        }
    }

    MarketBedava bedava = new MarketBedava();
    public void Set(MarketBedava _urun)
    {
        // Enum.Parse throws if enumTip is not the name of a FreeOperation value.
        FreeOperation op = (FreeOperation)System.Enum.Parse(typeof(FreeOperation), _urun.enumTip);
        // A node whose type does not match hides itself, but it still stores the product and fills
        // its label.
        if (op != type)
        {
            gameObject.SetActive(false);
        }

        this.bedava = _urun;
        prize.text = Custom.ToCurrency(bedava.oyunPara);
    }

    public void OnButtonClick()
    {
        

        Application.OpenURL(Custom.UrlDecode(bedava.clickUrl));
        StoreManager.Instance.RemoveFreeProduct(bedava);

        StartCoroutine(GivePrize());
          
    }

    IEnumerator GivePrize()
    {
        if (bedava == null || prized)
        {
            if(Delegates.OnFreeProductsRefreshed!=null)
                Delegates.OnFreeProductsRefreshed();
            yield break;
        }

        prized = true;

        yield return Yielders.Get(1f);
        GameManager.Instance.UpdateMoney(bedava.oyunPara, PriceType.Money, Operation.Add);

        if (storeUI)
        {
            storeUI.RefreshFreeProducts();
        }
    }
}
