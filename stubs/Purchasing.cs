// Stand-in for Unity IAP (UnityEngine.Purchasing), the billing service: there is no store here. It
// sets up the products it is given and answers every purchase unpaid, unless a test's own call has
// set payNextPurchase.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Purchasing {
	public enum ProductType { Consumable }
	public enum PurchaseProcessingResult { Complete }
	public enum PurchaseFailureReason { PaymentDeclined }
	public enum InitializationFailureReason { NoProductsAvailable }

	public interface IStoreListener {
		void OnInitialized(IStoreController controller, IExtensionProvider extensions);
		void OnInitializeFailed(InitializationFailureReason error);
		PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e);
		void OnPurchaseFailed(Product i, PurchaseFailureReason p);
	}

	public interface IStoreController {
		ProductCollection products { get; }
		void InitiatePurchase(Product product);
	}

	public interface IExtensionProvider {
		T GetExtension<T>();
	}

	public interface IAppleExtensions {
		void RestoreTransactions(Action<bool> callback);
	}

	public class ProductDefinition {
		public string id, storeSpecificId;
	}

	public class Product {
		public ProductDefinition definition;
		public bool availableToPurchase;
	}

	public class ProductCollection {
		internal readonly List<Product> all = new List<Product>();

		public Product WithID(string id){
			return all.FirstOrDefault(p => p.definition.id == id);
		}
	}

	public class PurchaseEventArgs {
		public Product purchasedProduct { get; internal set; }
	}

	/// <summary>
	/// The store ids of a product, by store name.
	/// </summary>
	public class IDs : IEnumerable {
		internal readonly Dictionary<string, string> byStore = new Dictionary<string, string>();

		public void Add(string id, string store){
			byStore[store] = id;
		}

		public IEnumerator GetEnumerator(){
			return byStore.GetEnumerator();
		}
	}

	public class StandardPurchasingModule {
		public static StandardPurchasingModule Instance(){
			return new StandardPurchasingModule();
		}
	}

	public class ConfigurationBuilder {
		internal readonly ProductCollection products = new ProductCollection();

		public static ConfigurationBuilder Instance(StandardPurchasingModule module){
			return new ConfigurationBuilder();
		}

		/// <summary>
		/// The store here is Google Play's, so a product's store id is its "GooglePlay" id.
		/// </summary>
		public ConfigurationBuilder AddProduct(string id, ProductType type, IDs storeIDs){
			string storeId;
			products.all.Add(new Product {
				definition = new ProductDefinition { id = id, storeSpecificId = storeIDs.byStore.TryGetValue("GooglePlay", out storeId) ? storeId : id },
				availableToPurchase = true
			});
			return this;
		}
	}

	public static class UnityPurchasing {
		/// <summary>
		/// Only a test sets this: the next purchase is paid. Nothing else pays.
		/// </summary>
		public static bool payNextPurchase;

		public static void Initialize(IStoreListener listener, ConfigurationBuilder builder){
			listener.OnInitialized(new Store { listener = listener, products = builder.products }, new Store());
		}

		class Store : IStoreController, IExtensionProvider {
			internal IStoreListener listener;
			public ProductCollection products { get; internal set; }

			public void InitiatePurchase(Product product){
				if (payNextPurchase){
					payNextPurchase = false;
					listener.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = product });
				} else {
					listener.OnPurchaseFailed(product, PurchaseFailureReason.PaymentDeclined);
				}
			}

			public T GetExtension<T>(){
				return default(T);
			}
		}
	}
}
