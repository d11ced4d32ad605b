using System.Collections.Generic;

using UnityEngine;

/// <summary>
/// The store window: shows StoreManager's coin packs, free offers and new games. It refreshes when
/// it opens and when StoreManager's lists change while it is open. The product buttons are turned
/// off while a purchase runs and back on when it finishes.
/// </summary>
public class StoreUIManager : MonoBehaviour
{
	[SerializeField]
	private GameObject content;

	[SerializeField]
	private UIGrid productGrid;

	[SerializeField]
	private GameObject productPrefab;

	/// <summary>
	/// Holds one FreeProductNode for each FreeOperation.
	/// </summary>
	[SerializeField]
	private UIGrid freeGrid;

	[SerializeField]
	private UIGrid newGameGrid;

	[SerializeField]
	private GameObject newGamePrefab;

	private List<UIButton> buttons = new List<UIButton>();

	void OnEnable()
	{
		Delegates.OnPurchaseFinished += OnPurchaseFinished;
		Delegates.OnFreeProductsRefreshed += RefreshFreeProducts;
		Refresh();
	}

	void OnDisable()
	{
		Delegates.OnPurchaseFinished -= OnPurchaseFinished;
		Delegates.OnFreeProductsRefreshed -= RefreshFreeProducts;
	}

	public void Refresh()
	{
		RefreshProducts();
		RefreshFreeProducts();
		RefreshNewGames();
	}

	/// <summary>
	/// One node per product, in the store's order; the node hides a product without a store price.
	/// </summary>
	void RefreshProducts()
	{
		buttons = new List<UIButton>();
		Custom.ClearNodes(productGrid.transform);

		List<MarketUrun> products = StoreManager.Instance.products;
		for (int i = 0; i < products.Count; i++)
		{
			GameObject go = Custom.CreateObject(productPrefab, productGrid.transform);
			go.GetComponent<StoreProductNode>().SetCoin(i, products[i]);
		}
		productGrid.repositionNow = true;
	}

	/// <summary>
	/// Each node shows the first offer of its type that the player has not used yet, and is hidden
	/// when there is none.
	/// </summary>
	public void RefreshFreeProducts()
	{
		FreeProductNode[] nodes = freeGrid.GetComponentsInChildren<FreeProductNode>(true);
		for (int i = 0; i < nodes.Length; i++)
		{
			MarketBedava free = FindFreeProduct(nodes[i].type);
			nodes[i].gameObject.SetActive(free != null);
			if (free != null)
			{
				nodes[i].Set(free);
			}
		}
		freeGrid.repositionNow = true;
	}

	MarketBedava FindFreeProduct(FreeOperation type)
	{
		List<MarketBedava> frees = StoreManager.Instance.freeProducts;
		for (int i = 0; i < frees.Count; i++)
		{
			if ((FreeOperation)System.Enum.Parse(typeof(FreeOperation), frees[i].enumTip) == type && GameManager.Instance.CanUseFreeProduct(frees[i]))
			{
				return frees[i];
			}
		}
		return null;
	}

	void RefreshNewGames()
	{
		Custom.ClearNodes(newGameGrid.transform);

		List<YeniOyun> newGames = StoreManager.Instance.newGames;
		for (int i = 0; i < newGames.Count; i++)
		{
			GameObject go = Custom.CreateObject(newGamePrefab, newGameGrid.transform);
			go.GetComponent<NewGameButton>().Set(newGames[i]);
		}
		newGameGrid.repositionNow = true;
	}

	public void AddButton(UIButton button)
	{
		buttons.Add(button);
	}

	public void Purchase(string productId)
	{
		SetButtons(false);
		if (Delegates.OnSomethingLoading != null)
		{
			Delegates.OnSomethingLoading(true, "Please wait...", string.Empty, 1f, true, 5f);
		}
		StoreManager.Instance.PurchaseProduct(productId);
	}

	void OnPurchaseFinished(PurchaseState state)
	{
		SetButtons(true);
		if (state == PurchaseState.Successful)
		{
			TopMsgUI.Instance.Message(TopMsgType.Info, "OKAY", "Purchase completed.");
		}
		else if (state == PurchaseState.Failed)
		{
			TopMsgUI.Instance.Message(TopMsgType.Error, "WARNING", "Purchase failed.");
		}
	}

	void SetButtons(bool isEnabled)
	{
		for (int i = 0; i < buttons.Count; i++)
		{
			buttons[i].isEnabled = isEnabled;
		}
	}

	/// <summary>
	/// Springs the store's content sideways until the free offers are in view.
	/// </summary>
	public void GoToFrees()
	{
		SpringPosition.Begin(content, new Vector3(-freeGrid.transform.localPosition.x, content.transform.localPosition.y, 0), 8f);
	}
}
