// Stand-in for Unity IAP (UnityEngine.Purchasing): a local Google Play store that knows the configured products and answers every purchase unpaid.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Purchasing
{
	public enum ProductType { Consumable }

	public enum PurchaseProcessingResult { Complete }

	public enum PurchaseFailureReason { PaymentDeclined }

	public enum InitializationFailureReason { }

	public static class GooglePlay
	{
		public const string Name = "GooglePlay";
	}

	/// <summary>Store-specific ids of one product, by store name.</summary>
	public class IDs : IEnumerable<KeyValuePair<string, string>>
	{
		readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, params string[] stores)
		{
			foreach (var store in stores) byStore[store] = id;
		}

		internal string IdFor(string store)
		{
			string id;
			return byStore.TryGetValue(store, out id) ? id : null;
		}

		public IEnumerator<KeyValuePair<string, string>> GetEnumerator() { return byStore.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public class ProductDefinition
	{
		public string id { get; private set; }
		public string storeSpecificId { get; private set; }

		public ProductDefinition(string id, string storeSpecificId)
		{
			this.id = id;
			this.storeSpecificId = storeSpecificId;
		}
	}

	public class Product
	{
		public ProductDefinition definition { get; private set; }
		public bool availableToPurchase { get; private set; }

		internal Product(ProductDefinition definition)
		{
			this.definition = definition;
			// Always true here. Unity IAP sets this from what the store reports about the product.
			availableToPurchase = true;
		}
	}

	public class ProductCollection
	{
		readonly List<Product> products;

		internal ProductCollection(List<Product> products) { this.products = products; }

		public Product WithID(string id)
		{
			return products.Find(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs
	{
		/// <summary>
		/// Unity IAP's PurchaseEventArgs carries purchasedProduct; this one carries nothing, so
		/// ProcessPurchase learns nothing about which product was bought.
		/// </summary>
		internal PurchaseEventArgs() { }
	}

	public interface IStoreListener
	{
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController
	{
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IStoreExtension { }

	public interface IAppleExtensions : IStoreExtension
	{
		void RestoreTransactions(Action<bool> callback);
	}

	public interface IExtensionProvider
	{
		T GetExtension<T>() where T : IStoreExtension;
	}

	public interface IStoreConfiguration { }

	public interface IGooglePlayConfiguration : IStoreConfiguration
	{
		void SetPublicKey(string key);
	}

	public class StandardPurchasingModule
	{
		// The stand-in's platform is Android, so the standard module serves the Google Play store.
		internal string StoreName { get { return GooglePlay.Name; } }

		public static StandardPurchasingModule Instance() { return new StandardPurchasingModule(); }
	}

	public class ConfigurationBuilder
	{
		class GooglePlayConfiguration : IGooglePlayConfiguration
		{
			/// <summary>
			/// The key is dropped here. Unity IAP hands it to its Google Play store.
			/// </summary>
			public void SetPublicKey(string key) { }
		}

		internal readonly StandardPurchasingModule Module;
		internal readonly List<ProductDefinition> Products = new List<ProductDefinition>();
		readonly GooglePlayConfiguration googlePlay = new GooglePlayConfiguration();

		ConfigurationBuilder(StandardPurchasingModule module) { Module = module; }

		public static ConfigurationBuilder Instance(StandardPurchasingModule module) { return new ConfigurationBuilder(module); }

		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs)
		{
			var storeId = storeIDs == null ? null : storeIDs.IdFor(Module.StoreName);
			Products.Add(new ProductDefinition(id, storeId ?? id));
			return this;
		}

		public T Configure<T>() where T : IStoreConfiguration
		{
			return (T)(object)googlePlay;
		}
	}

	public static class UnityPurchasing
	{
		/// <summary>Reports OnInitialized at once with a controller for the configured products.</summary>
		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder)
		{
			var products = builder.Products.ConvertAll(d => new Product(d));
			// Unity IAP reports back asynchronously, once the store answers, and may call
			// OnInitializeFailed. Here it never fails, and OnInitialized runs before Initialize
			// returns.
			listener.OnInitialized(new LocalStoreController(listener, new ProductCollection(products)), new LocalExtensionProvider());
		}
	}

	/// <summary>
	/// Tests only: nothing in the game, the host or the environment calls this. The next purchase
	/// is reported paid through ProcessPurchase instead of failing.
	/// </summary>
	public static class StoreTestHooks
	{
		internal static bool payNext;

		public static void PayNextPurchaseForTest() { payNext = true; }
	}

	class LocalStoreController : IStoreController
	{
		readonly IStoreListener listener;

		public ProductCollection products { get; private set; }

		internal LocalStoreController(IStoreListener listener, ProductCollection products)
		{
			this.listener = listener;
			this.products = products;
		}

		public void InitiatePurchase(Product product)
		{
			if (StoreTestHooks.payNext) {
				StoreTestHooks.payNext = false;
				Debug.Log("[IAP] purchase " + product.definition.id + ": paid");
				listener.ProcessPurchase(new PurchaseEventArgs());
				return;
			}
			Debug.Log("[IAP] purchase " + product.definition.id + ": unpaid");
			listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
		}
	}

	// The Google Play store offers none of the extensions the game asks for (Apple's restore).
	class LocalExtensionProvider : IExtensionProvider
	{
		public T GetExtension<T>() where T : IStoreExtension { return default(T); }
	}
}
