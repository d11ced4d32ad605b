/*
 * Runs in-app purchasing. It fetches a product catalog from the game server, registers those
 * products with Unity IAP, and validates purchases locally and on the server before adding in-game
 * currency. GetProducts starts GetProductsWWW, which fills products, freeProducts and newGames
 * from the server response and then calls Initialize. Initialize registers each product as
 * consumable and starts Unity IAP; OnInitialized fills in localized prices and titles, while
 * OnInitializeFailed refetches up to a failure limit. PurchaseProduct records processingProductId
 * and starts the store purchase. ProcessPurchase checks the receipt and extracts its json and
 * signature, and RemoteValidate credits the currency once the server's reply matches.
 */
using System.Collections;
using System.Collections.Generic;

using System;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.Purchasing.Security;

using Prime31;

public class StoreManager : MonoBehaviour, IStoreListener
{
	/// <summary>
	/// True only once IAP has initialized and the product list is non-empty.
	/// </summary>
	public bool reklamlarCekilmis
	{
		get
		{
			return IsInitialized() && (products.Count != 0);
		}
	}

	#region Singleton
	/// <summary>
	/// Set by the first instance in Awake.
	/// </summary>
	public static StoreManager Instance;
	#endregion Singleton
	private IStoreController controller;
	private IExtensionProvider extensions;
	/// <summary>
	/// Holds the id of the purchase in progress. ProcessPurchase ignores purchases whose definition
	/// id differs from it, and PurchaseFinished clears it.
	/// </summary>
	private string processingProductId = string.Empty;

	/// <summary>
	/// Counts initialization failures. It is reset to 0 only when the failure limit is reached.
	/// </summary>
	int getProductCalls = 0;

	public List<MarketUrun> products = new List<MarketUrun>();
	public List<MarketBedava> freeProducts = new List<MarketBedava>();
	/// <summary>
	/// Maps each product id to its catalog entry. Initialize rebuilds it, and OnInitialized writes
	/// localized price and title into these same entries.
	/// </summary>
	public Dictionary<string, MarketUrun> skusById = new Dictionary<string, MarketUrun>();
	public List<YeniOyun> newGames = new List<YeniOyun>();

	/// <summary>
	/// Set by GetProducts while a fetch or IAP initialization is under way.
	/// </summary>
	public bool urunCekiyorum;

	/// <summary>
	/// Both references are assigned only in OnInitialized.
	/// </summary>
	private bool IsInitialized()
	{
		return (controller != null) && (extensions != null);
	}

	/// <summary>
	/// A second instance destroys its own GameObject, so only the first survives scene loads.
	/// </summary>
	private void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		else
		{
			Instance = this;
			DontDestroyOnLoad(gameObject);
			return;
		}
	}

	/// <summary>
	/// A fetch starts only when the list is empty or IAP is not initialized; otherwise the flag is
	/// cleared at once.
	/// </summary>
	public void GetProducts()
	{
		urunCekiyorum = true;
		if (products == null || products.Count == 0 || !IsInitialized())
		{
			StartCoroutine(GetProductsWWW());
		}
		else
		{
			urunCekiyorum = false;
		}
	}

	void RefreshStoreFunc()
	{
		RefreshStore();
	}

	/// <summary>
	/// Looks up StoreUIManager on each call and does nothing if none exists in the scene.
	/// </summary>
	void RefreshStore(bool success = true)
	{
		StoreUIManager storeUI = FindObjectOfType<StoreUIManager>();
		if (storeUI != null)
			storeUI.Refresh();
	}

	/// <summary>
	/// Posts the app version and bundle with a token signed by the server signature. A transport
	/// error, empty body, server error or failed handshake ends the coroutine with the flag cleared
	/// and the lists untouched.
	/// </summary>
	IEnumerator GetProductsWWW()
	{
		ServerForm form = new ServerForm();
		form.AddField("v", GameManager.Instance.appVersion);
		form.AddField("bundle", GameManager.Instance.bundle);

		WWWForm wform = new WWWForm();
		wform.AddField("data", form.GetForm());
		wform.AddField("token", form.GetToken(GameManager.Instance.serverSignature));

		UnityEngine.Networking.UnityWebRequest request = UnityEngine.Networking.UnityWebRequest.Post("https://game-server.example/Market/market_products.php", wform);
		yield return request.Send();
		if (GameManager.Instance.CheckWWError(request, Custom.DebugType.GetIAPProducts))
		{
			urunCekiyorum = false;
			this.StopCoroutine(GetProductsWWW());
			yield break;
		}

		if (String.IsNullOrEmpty(request.downloadHandler.text))
		{
			urunCekiyorum = false;
			StopCoroutine(GetProductsWWW());
			yield break;
		}

		if(GameManager.Instance.CheckServerError(request.downloadHandler.text, Custom.DebugType.GetIAPProducts, true))
		{
			urunCekiyorum = false;
			StopCoroutine(GetProductsWWW());
			yield break;
		}

		ServerResponse serverResponse = GameManager.Instance.GetServerResponseObj(request.downloadHandler.text);

		Dictionary<string, object> response = serverResponse.data;
		
		if (!GameManager.Instance.CheckServerHandshake(ref serverResponse, Custom.DebugType.GetIAPProducts))
		{
			urunCekiyorum = false;
			StopCoroutine(GetProductsWWW());
			yield break;
		}

		// products is cleared before decoding. A response without "urunler" therefore leads
		// Initialize into the empty-catalog path, while freeProducts and newGames keep their old
		// values when their keys are missing.
		products = new List<MarketUrun>();

		object server_products = null;

		if (response.TryGetValue("urunler", out server_products))
		{
			products = Json.decodeObject<List<MarketUrun>>(server_products);
		}

		object server_frees = null;

		if (response.TryGetValue("bedavalar", out server_frees))
		{
			freeProducts = Json.decodeObject<List<MarketBedava>>(server_frees);
		}

		object server_newGames = null;

		if (response.TryGetValue("oyunlarimiz", out server_newGames))
		{
			newGames = Json.decodeObject<List<YeniOyun>>(server_newGames);
		}
		
		// One frame is yielded after Initialize before the banner downloads begin.
		Initialize();

		yield return null;

		if (newGames.Count > 0)
		{
			StartCoroutine(LoadGameImages());
		}
	}

	/// <summary>
	/// Downloads the banners one at a time, each from its URL-decoded path. LoadImageIntoTexture
	/// resizes the 4x4 placeholder texture to fit the downloaded image, and the using declaration
	/// disposes each WWW at the end of its iteration.
	/// </summary>
	IEnumerator LoadGameImages()
	{
		for (int x = 0; x < newGames.Count; x++)
		{
			YeniOyun oyun = newGames[x];
			oyun.resimYolu = Custom.UrlDecode(oyun.resimYolu);
			using WWW www = new WWW(oyun.resimYolu);
			yield return www;

			oyun.banner = new Texture2D(4, 4, TextureFormat.ETC_RGB4, false);
			www.LoadImageIntoTexture(oyun.banner);
		}
	}

	/// <summary>
	/// An empty catalog drops the IAP references, so IsInitialized becomes false and the next
	/// GetProducts fetches again. If IAP is already initialized, the fetched list is cleared and
	/// IAP is not started again.
	/// </summary>
	private void Initialize()
	{
		if (products == null || products.Count == 0)
		{
			urunCekiyorum = false;
			RefreshStore(false);
			controller = null;
			extensions = null;
			return;
		}

		if (IsInitialized())
		{
			products = new List<MarketUrun>();
			urunCekiyorum = false;
			return;
		}

		// Create a builder, first passing in a suite of Unity provided stores.
		var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// When a catalog id repeats, only its first entry is kept in the map.
		skusById = new Dictionary<string, MarketUrun>();

		for (int x = 0; x < products.Count; x++)
		{
			MarketUrun urun = products[x];
			// Add a product to sell / restore by way of its identifier, associating the general identifier
			// with its store-specific identifiers.
			builder.AddProduct(urun.urunId, ProductType.Consumable);
			if(!skusById.ContainsKey(urun.urunId))
			{
			skusById.Add(urun.urunId, urun);
			}
		}

		// Initialization is asynchronous; its result arrives in OnInitialized or
		// OnInitializeFailed.
		UnityEngine.Purchasing.UnityPurchasing.Initialize(this, builder);
	}

	/// <summary>
	/// Once at least one store product matches a catalog id, products holds every skusById entry,
	/// matched or not, in dictionary order and with enumTip parsed. If nothing matches, products
	/// keeps the list decoded from the server.
	/// </summary>
	public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
	{
		Custom.DebugLog("Unity IAP OnInitialized()", Custom.DebugType.IAP);
		// Purchasing has succeeded initializing. Collect our Purchasing references.
		this.controller = controller;
		this.extensions = extensions;
		
		Product[] prodList = this.controller.products.all;

		if (prodList == null || prodList.Length == 0)
		{
			products = new List<MarketUrun>();
			RefreshStore(false);
			return;
		}


		for (int x = 0; x < prodList.Length; x++)
		{
			Product product = prodList[x];
			
			if (product.hasReceipt)
			{
				// Transactions that already carry a receipt are confirmed here, and this path adds
				// no currency.
				controller.ConfirmPendingPurchase(product);
			}

			Custom.DebugLog(String.Format("Product Id: {0} available: {1} hasReceipt: {2}", product.definition.storeSpecificId, product.availableToPurchase, product.hasReceipt), Custom.DebugType.IAP);

			if (skusById.ContainsKey(product.definition.storeSpecificId))
			{
				skusById[product.definition.storeSpecificId].marketFiyat = product.metadata.localizedPriceString;
				skusById[product.definition.storeSpecificId].isim = product.metadata.localizedTitle;
				products = new List<MarketUrun>();

				foreach (KeyValuePair<string, MarketUrun> kvp in skusById)
				{
					for (int v = 0; v < kvp.Value.varliklar.Count; v++)
					{
						MarketVarlik varlik = kvp.Value.varliklar[v];
						// Enum.Parse is case-sensitive and throws for any tip string that is not a
						// member name, so the server's type strings must match PriceType and
						// UrunTipi exactly.
						varlik.enumTip = (PriceType)Enum.Parse(typeof(PriceType), varlik.tip);
					}

					kvp.Value.enumTip = (UrunTipi)Enum.Parse(typeof(UrunTipi), kvp.Value.tip);

					products.Add(kvp.Value);
				}
			}
		}
		urunCekiyorum = false;
		RefreshStore();
	}

	/// <summary>
	/// Each failure refetches the catalog until the counter reaches 3. Counts 1 and 2 retry; count
	/// 3 resets the counter to 0, refreshes the UI as failed and clears the fetching flag.
	/// </summary>
	public void OnInitializeFailed(InitializationFailureReason error)
	{
		Custom.DebugLog(String.Format("Unity IAP OnInitializeFailed() : {0} ", error), Custom.DebugType.IAP);
		products = new List<MarketUrun>();
		getProductCalls += 1;
		Custom.DebugLog("ÜRÜN ÇEKME DENEMESİ NO : " + getProductCalls, Custom.DebugType.IAP);
		if (getProductCalls < 3)
		{
			if (products.Count > 0)
			{
				Initialize();
			}
			else
			{
				StartCoroutine(GetProductsWWW());
			}
		}
		else
		{
			getProductCalls = 0;
			RefreshStore(false);
			urunCekiyorum = false;
		}
	}


	//////SATIN AL
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs purchaseDetails)
	{
		//* Receives the user's response to the purchase request.
		//* Your script must indicate if the purchase was successful or should be retried later.
		if (string.Equals(purchaseDetails.purchasedProduct.definition.id, this.processingProductId, StringComparison.Ordinal))
		{
			// A purchase for any other product, including one arriving while no purchase is in
			// progress, adds nothing and is still returned as Complete.
			bool validPurchase = true;

			Custom.DebugLog(string.Format("Unity IAP ProcessPurchase() SATIN ALMA BASARILI {0} ", this.processingProductId), Custom.DebugType.IAP);

			// Validate throws IAPSecurityException when the receipt fails the check against the
			// Google Play and Apple data. That exception marks the purchase invalid, so it is
			// never sent to the server.
			var validator = new CrossPlatformValidator(GooglePlayTangle.Data(),
						AppleTangle.Data(), Application.identifier);

			try
			{
                // On Apple stores, receipts contain multiple products.
                IPurchaseReceipt[] receipts = validator.Validate(purchaseDetails.purchasedProduct.receipt);
				
                Custom.DebugLog("Receipt is valid. Contents:", Custom.DebugType.IAP);
                foreach (IPurchaseReceipt receipt in receipts)
				{
					GooglePlayReceipt google = receipt as GooglePlayReceipt;
                    if (null != google)
                    {
                        Custom.DebugLog(String.Format("Product id: {0} \n Transaction ID: {1}", google.productID, google.transactionID), Custom.DebugType.None);
						Custom.DebugLog(String.Format("purchaseToken: {0}", google.purchaseToken), Custom.DebugType.None);
                    }
                }
			}
			catch (IAPSecurityException)
            {
		        Custom.DebugLog("RECEIPT HATALI, LOCAL VERIFICATION GERCEKLESMEDi, receipt: " + purchaseDetails.purchasedProduct.receipt, Custom.DebugType.IAP);
		        validPurchase = false;
            }

			string signature = string.Empty;
			string json = string.Empty;

			if (validPurchase)
			{
				// The receipt is a JSON string whose Payload field is itself a JSON string. For
				// Google Play, that payload carries the json and signature strings the server
				// needs.
				Dictionary<string, object> receiptObj = Json.decodeObject<Dictionary<string, object>>(Json.decode(purchaseDetails.purchasedProduct.receipt));

				if (receiptObj != null)
				{
					object payload_obj = null;

					if (receiptObj.TryGetValue("Payload", out payload_obj))
					{
						Dictionary<string, object> payload = Json.decodeObject<Dictionary<string, object>>(Json.decode((string)payload_obj));

						if (payload != null)
						{
							object json_obj = null;

							if (payload.TryGetValue("json", out json_obj))
							{
								json = (string)json_obj;
							}
							else
							{
								Custom.DebugLog("Receipt json alinamadi.", Custom.DebugType.IAP);
							}

							object signature_obj = null;

							if (payload.TryGetValue("signature", out signature_obj))
							{
								signature = (string)signature_obj;
							}
							else
							{
								Custom.DebugLog("Signature alinamadi.", Custom.DebugType.IAP);
							}
						}
						else
						{
							Custom.DebugLog("PayloadObj = null.", Custom.DebugType.IAP);
						}
					}
					else
					{
						Custom.DebugLog("Payload alinamadi.", Custom.DebugType.IAP);
					}
				}
				else
				{
					Custom.DebugLog("Receipt cozulemedi, sunucuya gondermicez.", Custom.DebugType.IAP);
				}
			}

			// json and signature must both be non-empty; otherwise the purchase is reported as
			// failed.
			bool serverReady = ((!string.IsNullOrEmpty(json) && !string.IsNullOrEmpty(signature)) ? true : false);

			if (validPurchase && serverReady)
			{
				Custom.DebugLog("LOCAL VALiDATE TAMAM, SUNUCUYA GIDECEK BiLGiLER TAMAM..", Custom.DebugType.IAP);
				//Sunucuya gönder, receipt validation yap
				StartCoroutine(RemoteValidate(json, signature, purchaseDetails.purchasedProduct));
			}
			else
			{
				PurchaseFinished(null, PurchaseState.Failed, false);
			}
		}

		// Complete tells Unity IAP the transaction is finished even while RemoteValidate is still
		// running, so adding the currency depends entirely on that coroutine.
		return PurchaseProcessingResult.Complete;
	}

	/// <summary>
	/// Clears processingProductId, notifies purchase listeners and hides the loading overlay. Of
	/// the two optional parameters, only a log line depends on addToQueque.
	/// </summary>
	private void PurchaseFinished(string receipt, PurchaseState _state, bool addToQueque = false)
	{
		processingProductId = string.Empty;
		if(Delegates.OnPurchaseFinished != null)
		{
			Delegates.OnPurchaseFinished(_state);
		}
		if (Delegates.OnSomethingLoading != null)
		{
			Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1f, true, 5);
		}
		
		if(addToQueque)
		{
			Custom.DebugLog("SATIS KUYRUGA EKLENDI", Custom.DebugType.IAP);
		}
	}

	/// <summary>
	/// receipt is the json string taken from the Google payload, and it is decoded so it can be
	/// sent alongside the signature. A transport error or empty body finishes with addToQueque set
	/// to true; each later failure passes false.
	/// </summary>
	IEnumerator RemoteValidate(string receipt, string signature, Product product)
	{
		Custom.DebugLog("RECEIPT SUNUCUYA GONDERILECEK", Custom.DebugType.IAP);

		Delegates.OnSomethingLoading(true, "Updating funds...", string.Empty, 0.9f, true, 2f);

		Dictionary<string, object> receiptObj = Json.decode<Dictionary<string, object>>(receipt);

		ServerForm form = new ServerForm();
		form.AddField("receipt", receiptObj);
		form.AddField("sign", signature);
		form.AddField("v", GameManager.Instance.appVersion);
		form.AddField("bundle", GameManager.Instance.bundle);

		WWWForm wform = new WWWForm();
        wform.AddField("data", form.GetForm());
        wform.AddField("token", form.GetToken(GameManager.Instance.serverSignature));

        UnityEngine.Networking.UnityWebRequest request = UnityEngine.Networking.UnityWebRequest.Post("https://game-server.example/Market/google_purchase_validation.php", wform);
        yield return request.Send();
        if(GameManager.Instance.CheckWWError(request, Custom.DebugType.IAP, false, true))
        {
        	PurchaseFinished(receipt, PurchaseState.Failed, true);
            this.StopCoroutine(RemoteValidate(receipt, signature, product));
			yield break;
        }
        if (String.IsNullOrEmpty(request.downloadHandler.text))
        {
        	PurchaseFinished(receipt, PurchaseState.Failed, true);
			StopCoroutine(RemoteValidate(receipt, signature, product));
			yield break;
		}

		if(GameManager.Instance.CheckServerError(request.downloadHandler.text, Custom.DebugType.GetIAPProducts, false))
		{
			PurchaseFinished(null, PurchaseState.Failed, false);
			StopCoroutine(RemoteValidate(receipt, signature, product));
			yield break;
		}
		
		ServerResponse serverResponse = GameManager.Instance.GetServerResponseObj(request.downloadHandler.text);
		if(serverResponse == null)
		{
			Custom.DebugLog("SUNUCUDAN GELEN CEVAP OKUNAMADI", Custom.DebugType.IAP);
			PurchaseFinished(null, PurchaseState.Failed, false);
			StopCoroutine(RemoteValidate(receipt, signature, product));
			yield break;
		}

		Dictionary<string, object> response = serverResponse.data;
		
		if (!GameManager.Instance.CheckServerHandshake(ref serverResponse, Custom.DebugType.IAP))
		{
			PurchaseFinished(null, PurchaseState.Failed, false);
			StopCoroutine(RemoteValidate(receipt, signature, product));
			yield break;
		}

		Utils.logObject(response);
		
		if(!response.ContainsKey("product_id") || !response.ContainsKey("order_id")) 
		{
			Custom.DebugLog("SUNUCUDAN DONEN DEGERLER EKSiK", Custom.DebugType.IAP);
			PurchaseFinished(null, PurchaseState.Failed, false);
			StopCoroutine(RemoteValidate(receipt, signature, product));
			yield break;
		}

		// The server must echo the requested product id and the receipt's orderId exactly. A reply
		// naming the right product but another order fails here.
		if(!response["product_id"].Equals(processingProductId) || !response["order_id"].Equals((string)receiptObj["orderId"]))
		{
			Custom.DebugLog("DEGERLER ESLESMEDi", Custom.DebugType.IAP);
			PurchaseFinished(null, PurchaseState.Failed, false);
			StopCoroutine(RemoteValidate(receipt, signature, product));
			yield break;
		}

		// processingProductId still holds the id set by PurchaseProduct, because PurchaseFinished
		// has not run yet.
		if (!skusById.ContainsKey(processingProductId))
		{
			Custom.DebugLog("URUN LOKAL LiSTEDE BULUNAMADI", Custom.DebugType.IAP);
			PurchaseFinished(null, PurchaseState.Failed, false);
			this.StopCoroutine(RemoteValidate(receipt, signature, product));
			yield break;
		}

		Custom.DebugLog("SATIS SORUNSUZ GERCEKLESTi", Custom.DebugType.IAP);

		MarketUrun urun = skusById[processingProductId];

		// Each asset of the product adds its oyunPara amount in its own currency type, so a
		// product with two assets makes two UpdateMoney calls.
		for (int x = 0; x < urun.varliklar.Count; x++)
		{
			MarketVarlik varlik = urun.varliklar[x];
			GameManager.Instance.UpdateMoney(varlik.oyunPara, varlik.enumTip, Operation.Add);
		}

		// Kredileri arttýr, yedir
		PurchaseFinished(null, PurchaseState.Successful);
	}

	void FetchSuccessCallback()
	{
	}

	void FetchFailedCallback(InitializationFailureReason reason)
	{
	}

    /// <summary>
    /// Confirms the failed product and requests its definition again, with callbacks that do
    /// nothing. It then hides the overlay and reports Cancelled for a user cancellation or Failed
    /// for any other reason.
    /// </summary>
    public void OnPurchaseFailed(Product product, PurchaseFailureReason error)
    {
        // A product purchase attempt did not succeed. Check failureReason for more detail. Consider sharing 
        // this reason with the user to guide their troubleshooting actions.
        controller.ConfirmPendingPurchase(product);
        controller.FetchAdditionalProducts(new HashSet<ProductDefinition>() { product.definition }, () => FetchSuccessCallback(), (reason) => FetchFailedCallback(reason));
		if(Delegates.OnSomethingLoading != null)
		{
			Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1f, true, 5);
		}
		if(Delegates.OnPurchaseFinished != null)
        Delegates.OnPurchaseFinished((error == PurchaseFailureReason.UserCancelled) ? PurchaseState.Cancelled : PurchaseState.Failed);
        Custom.DebugLog("Unity IAP OnPurchaseFailed() : product: " + product + ", PurchaseFailureReason: " + error, Custom.DebugType.IAP);
    }

    /// <summary>
    /// Without initialized IAP, this hides the overlay and shows a connection warning instead of
    /// buying.
    /// </summary>
    public void PurchaseProduct(string productId)
    {
        if (!IsInitialized())
		{
			if (Delegates.OnSomethingLoading != null)
			{
				Delegates.OnSomethingLoading(false, string.Empty, string.Empty, 1f, true, 5);
			}
            TopMsgUI.Instance.Message(TopMsgType.Error, "WARNING", "Please check your internet connection.", null, true);
            return;
		}

		processingProductId = productId;

		// The lookup trims the id, but processingProductId keeps the untrimmed string that
		// ProcessPurchase compares against. If the product is missing or unavailable, nothing
		// further happens and processingProductId stays set.
		Product product = controller.products.WithStoreSpecificID(processingProductId.Trim());


		if (product != null && product.availableToPurchase)
		{
			controller.InitiatePurchase(product);
		}
	}

	/// <summary>
	/// Removes the first entry equal to the given ad, if any.
	/// </summary>
	public void RemoveNewGameAd(YeniOyun _ad)
	{
		if(newGames.Contains(_ad))
		{
			newGames.Remove(_ad);
		}
	}

	/// <summary>
	/// Matches by enumTip, so the first free product of the same type is removed even when it is a
	/// different object. The passed object is then recorded locally. If nothing matches, nothing
	/// changes.
	/// </summary>
	public void RemoveFreeProduct(MarketBedava free)
	{
		int _index = -1;

		for(int x=0; x< freeProducts.Count; x++)
		{
			if(freeProducts[x].enumTip == free.enumTip)
			{
				_index = x;
				break;
			}
		}

		if(_index != -1)
		{
			freeProducts.RemoveAt(_index);
			GameManager.Instance.AddLocalFreeProduct(free);
		}
	}
}
