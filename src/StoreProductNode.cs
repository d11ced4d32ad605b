/*
 * Fills a store row from a market product. If the product, its id or its price is missing, the row
 * hides and the parent grid repositions. Otherwise it wires the purchase button, shows the price,
 * a discount badge when the percentage is positive, a coin icon chosen by index, and the game
 * money amount.
 */
using UnityEngine;

public class StoreProductNode : MonoBehaviour
{

    [SerializeField]
    UILabel gameMoney;

    [SerializeField]
    UILabel storePrice;

    [SerializeField]
    UISprite moneyIcon;

    [SerializeField]
    GameObject discountObj;

    public MarketUrun urun;

    public void SetCoin(int ind, MarketUrun product)
    {
        urun = product;

        if (product == null || string.IsNullOrEmpty(product.urunId) || string.IsNullOrEmpty(product.marketFiyat))
        {
            gameObject.SetActive(false);
            GetComponentInParent<UIGrid>().Reposition();
            return;
        }

        GetComponentInChildren<StoreProductButton>().SetPurchaseButton(urun);

        storePrice.text = product.marketFiyat;

        discountObj.SetActive(product.iskontoYuzdesi > 0);

        if (discountObj.activeSelf)
        {
            discountObj.GetComponent<UILabel>().text = "%" + Custom.ToString(product.iskontoYuzdesi);

        }

        if (moneyIcon != null)
        {
            // Index 0 selects "CoinIcon1", index 1 selects "CoinIcon2", and so on.
            moneyIcon.spriteName = "CoinIcon" + (ind + 1);
        }
        // Only Money entries set the label. If several are present, the last one wins.
        for (int i = 0; i < product.varliklar.Count; i++)
        {
            MarketVarlik varlik = product.varliklar[i];
            switch (varlik.enumTip)
            {
                case PriceType.Money:
                    //Money
                    gameMoney.text = Custom.ToCurrency(varlik.oyunPara);
                    break;


            }
        }

    }
}
