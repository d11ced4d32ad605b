// Stand-in of the Unity engine's in-app purchasing (UnityEngine.Purchasing, Unity IAP): a billing
// stand-in. It knows a small catalogue of coin packs (StandStore.catalogue) and answers unpaid: every
// purchase fails as declined (PurchaseFailureReason.PaymentDeclined). Only test code may set
// StandStore.Paid, which makes purchases go through to ProcessPurchase with a receipt.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing
{
	public enum ProductType
	{
		Consumable = 0
	}

	public enum InitializationFailureReason
	{
		NoProductsAvailable = 1
	}

	public enum PurchaseFailureReason
	{
		ProductUnavailable = 2,
		UserCancelled = 4,
		PaymentDeclined = 5
	}

	public enum PurchaseProcessingResult
	{
		Complete = 0
	}

	// The billing stand-in's switches and catalogue.
	public static partial class StandStore
	{
		// false: every purchase fails as declined. Only test code sets it to true.
		public static bool Paid;

		// The products the store knows: id -> (localized title, localized price).
		public static readonly Dictionary<string, KeyValuePair<string, string>> catalogue = new Dictionary<string, KeyValuePair<string, string>>
		{
			{ "coins_small", new KeyValuePair<string, string>("Small Coin Pack", "$0.99") },
			{ "coins_medium", new KeyValuePair<string, string>("Medium Coin Pack", "$4.99") },
			{ "coins_large", new KeyValuePair<string, string>("Large Coin Pack", "$9.99") }
		};

		static int transactions;

		internal static string NextTransactionId() { return "GPA.0000-0000-0000-" + (++transactions).ToString("00000"); }
	}

	public partial class ProductDefinition
	{
		// The store-specific id is the id.
		public ProductDefinition(string id, ProductType type)
		{
			this.id = id;
			storeSpecificId = id;
		}

		public string id { get; private set; }
		public string storeSpecificId { get; private set; }

		public override bool Equals(object obj) { ProductDefinition o = obj as ProductDefinition; return o != null && o.id == id; }
		public override int GetHashCode() { return id.GetHashCode(); }
	}

	public partial class ProductMetadata
	{
		public string localizedPriceString { get; internal set; } = "";
		public string localizedTitle { get; internal set; } = "";
	}

	public partial class Product
	{
		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			metadata = new ProductMetadata();
			KeyValuePair<string, string> known;
			if (StandStore.catalogue.TryGetValue(definition.storeSpecificId, out known))
			{
				availableToPurchase = true;
				metadata.localizedTitle = known.Key;
				metadata.localizedPriceString = known.Value;
			}
		}

		public ProductDefinition definition { get; private set; }
		public ProductMetadata metadata { get; private set; }
		public bool availableToPurchase { get; private set; }
		public string receipt { get; internal set; }
		public bool hasReceipt { get { return !string.IsNullOrEmpty(receipt); } }

		public override string ToString() { return definition.id; }
	}

	public partial class ProductCollection
	{
		internal readonly List<Product> list = new List<Product>();

		public Product[] all { get { return list.ToArray(); } }

		public Product WithStoreSpecificID(string id) { return list.FirstOrDefault(p => p.definition.storeSpecificId == id); }
	}

	public partial class PurchaseEventArgs
	{
		internal PurchaseEventArgs(Product purchasedProduct) { this.purchasedProduct = purchasedProduct; }

		public Product purchasedProduct { get; private set; }
	}

	public partial interface IExtensionProvider
	{
	}

	public partial interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
		void ConfirmPendingPurchase(Product product);
		void FetchAdditionalProducts(HashSet<ProductDefinition> additionalProducts, Action successCallback, Action<InitializationFailureReason> failCallback);
	}

	public partial interface IStoreListener
	{
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
	}

	public partial class StandardPurchasingModule
	{
		static readonly StandardPurchasingModule instance = new StandardPurchasingModule();

		public static StandardPurchasingModule Instance() { return instance; }
	}

	public partial class ConfigurationBuilder
	{
		ConfigurationBuilder() { }

		public HashSet<ProductDefinition> products { get; } = new HashSet<ProductDefinition>();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(); }

		public ConfigurationBuilder AddProduct(string id, ProductType type)
		{
			products.Add(new ProductDefinition(id, type));
			return this;
		}
	}

	public static partial class UnityPurchasing
	{
		// Answers at once: OnInitialized with the products added, or NoProductsAvailable when the store
		// knows none of them.
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			StandInStoreController controller = new StandInStoreController(listener);
			foreach (ProductDefinition definition in builder.products)
				controller.products.list.Add(new Product(definition));
			if (!controller.products.list.Any(p => p.availableToPurchase))
				listener.OnInitializeFailed(InitializationFailureReason.NoProductsAvailable);
			else
				listener.OnInitialized(controller, new StandInExtensionProvider());
		}
	}

	sealed partial class StandInExtensionProvider : IExtensionProvider
	{
	}

	sealed partial class StandInStoreController : IStoreController
	{
		readonly IStoreListener listener;

		public StandInStoreController(IStoreListener listener)
		{
			this.listener = listener;
			products = new ProductCollection();
		}

		public ProductCollection products { get; private set; }

		public void InitiatePurchase(Product product)
		{
			if (product == null || !product.availableToPurchase)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.ProductUnavailable);
				return;
			}
			if (!StandStore.Paid)
			{
				listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				return;
			}
			product.receipt = Receipt(StandStore.NextTransactionId());
			listener.ProcessPurchase(new PurchaseEventArgs(product));
		}

		// Unity IAP's receipt shape; its payload carries no signed purchase data.
		static string Receipt(string transactionId)
		{
			return "{\"Store\":\"GooglePlay\",\"TransactionID\":\"" + transactionId + "\",\"Payload\":\"\"}";
		}

		public void ConfirmPendingPurchase(Product product)
		{
			if (product != null) product.receipt = null;
		}

		public void FetchAdditionalProducts(HashSet<ProductDefinition> additionalProducts, Action successCallback, Action<InitializationFailureReason> failCallback)
		{
			foreach (ProductDefinition definition in additionalProducts)
				if (!products.list.Any(p => p.definition.Equals(definition))) products.list.Add(new Product(definition));
			successCallback();
		}
	}
}

namespace UnityEngine.Purchasing.Security
{
	public partial class IAPSecurityException : Exception
	{
	}

	public partial class InvalidSignatureException : IAPSecurityException
	{
	}

	public partial interface IPurchaseReceipt
	{
	}

	// Never made here: the validator accepts no receipt.
	public partial class GooglePlayReceipt : IPurchaseReceipt
	{
		public string productID { get; private set; }
		public string transactionID { get; private set; }
		public string purchaseToken { get; private set; }
	}

	// The receipt validator: a stand-in receipt carries no valid signature, so validation fails as it
	// does for an invalid receipt.
	public partial class CrossPlatformValidator
	{
		public CrossPlatformValidator(byte[] googlePublicKey, byte[] appleRootCert, string appBundleId) { }

		public IPurchaseReceipt[] Validate(string unityIAPReceipt)
		{
			throw new InvalidSignatureException();
		}
	}

	// The key data Unity IAP generates into the project ("obfuscated" keys); none here.
	public partial class GooglePlayTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}

	public partial class AppleTangle
	{
		public static byte[] Data() { return new byte[0]; }
	}
}
