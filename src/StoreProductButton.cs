/*
 * Binds one product to a button: setup registers it with the parent store screen and hides
 * unusable products; a click asks that screen to buy the stored id.
 */
using UnityEngine;

public class StoreProductButton : MonoBehaviour
{
    private StoreUIManager storeUI;
    private string productId;

    public void SetPurchaseButton(MarketUrun product)
    {
        storeUI = GetComponentInParent<StoreUIManager>();
        // Registration comes before the checks, so hidden buttons are registered too.
        storeUI.AddButton(GetComponent<UIButton>());
        if (product == null)
        {
            this.gameObject.SetActive(false);
            return;
        }
        else if (string.IsNullOrEmpty(product.urunId) || string.IsNullOrEmpty(product.marketFiyat))
        {
            this.gameObject.SetActive(false);
            GetComponentInParent<UIGrid>().Reposition();
            return;
        }
        productId = product.urunId;
    }
    
    void OnClick()
    {
        TopMsgUI.Instance.Hide();
        // storeUI is set only by SetPurchaseButton, which must run before any click.
        storeUI.Purchase(productId);
    }
}
