/*
 * Wraps Unity IAP as its store listener. Initialize registers the products with a configuration
 * builder and starts UnityPurchasing. When the store reports success, OnInitialized keeps the
 * controller and extension provider and sets the flag that Purchase and RestorePurchases check
 * first. Purchase only starts a transaction: the outcome arrives later through ProcessPurchase,
 * which hands it to PurchaseProcessHandler, or through OnPurchaseFailed. Failures and restore
 * results are reported through the events and the Logger delegate.
 */
using System;
using UnityEngine;
using UnityEngine.Purchasing;

namespace IAP
{
	/// <summary>
	/// 課金の管理．
	/// </summary>
	/// <remarks>
	/// リストア処理対応済み．
	/// PC(iOS、Android以外)で動かすと消耗型製品だと警告みたいなのが出るけど，アプリに組み込んで動く分には別に問題ない．
	/// </remarks>
	public class ProductPurchaser : IStoreListener
	{
		/// <summary>
		/// 購入を適用するメソッド．ここに指定されたメソッドで商品ごとにアイテムなどを付与する．
		/// </summary>
		public Func<PurchaseEventArgs, PurchaseProcessingResult> PurchaseProcessHandler;
		
		/// <summary>
		/// Each event starts with an empty handler, so raising it needs no null check even when
		/// nothing has subscribed.
		/// </summary>
		public event Action Initialized = () => { };
		public event Action<Product, PurchaseFailureReason> PurchaseFailed = (a, b) => { };
		public event Action<InitializationFailureReason> InitializeFailed = (a) => { };
		public event Action<bool> RestoreFinished = (a) => { };
		
		private Action<string> logger = (a) => { };
		
		private IStoreController storeController;
		private IExtensionProvider extensionProvider;
		private bool isInitialized;
		
		private bool hasInitializeCalled;
		
		/// <summary>
		/// この課金機能に入ってくるログを処理するメソッド．
		/// </summary>
		public Action<string> Logger
		{
			get { return logger; }
			// Assigning null installs a no-op, so Logger can always be invoked.
			set { logger = value ?? ((a) => { }); }
		}
		
		/// <summary>
		/// Unity IAPに正常に初期化できているかどうか．
		/// </summary>
		public bool IsInitialized
		{
			get { return isInitialized; }
		}
		
		/// <summary>
		/// ネットワークに接続できるかどうか．
		/// </summary>
		private static bool HasNetworkConnection
		{
			get { return Application.internetReachability != NetworkReachability.NotReachable; }
		}
		
		/// <summary>
		/// 課金の機能の初期化．
		/// </summary>
		/// <param name="products">購入可能な商品のリスト．</param>
		/// <param name="googlePlayPublicKey">
		/// Android版のアプリでも課金機能を使う場合，google playの「ライセンスキー」でコンソールから取れるbase64の文字列．
		/// (または，Android版のSDKキー(RSA公開鍵) (ver IABUtil/1.0)の文字列)
		/// iOSでは不要なので任意．デフォルトはnull．
		/// </param>
		public void Initialize(ProductInfo[] products, string googlePlayPublicKey = null)
		{
			//ここの処理で2度初期化することを防ぐ
			if (hasInitializeCalled)
				return;
			// The flag is set before UnityPurchasing.Initialize and is never reset, so a second
			// call returns at once even if the first initialization later fails.
			hasInitializeCalled = true;
			
			var module = StandardPurchasingModule.Instance();
			var builder = ConfigurationBuilder.Instance(module);
			
			foreach (var product in products) {
				// Each product is registered under its own Id, and StoreIds maps it to the
				// store-specific identifiers.
				builder.AddProduct(product.Id, product.Type, product.StoreIds);
			}
			
			// A Google Play public key is configured only when one is given; null or empty skips
			// it.
			if (!string.IsNullOrEmpty(googlePlayPublicKey)) {
				builder.Configure<IGooglePlayConfiguration>().SetPublicKey(googlePlayPublicKey);
			}
			
			UnityPurchasing.Initialize(this, builder);
		}
		
		/// <summary>
		/// 商品IDの商品を購入予約する．有効な商品は先に登録したものからのみ．
		/// ここの動作では購入処理は完了しない．
		/// このメソッドを実行した後結果はコールバックで返ってくるので，
		/// 課金処理をするならコールバック(PurchaseProcessHandler)で行わなければならない．
		/// </summary>
		/// <param name="productId">購入する商品のID．</param>
		public void Purchase(string productId)
		{
			//初期化できていないと購入処理を実行できない
			if (!IsInitialized) {
				throw new ProductPurchaseException("BuyProductID FAIL. Not initialized.");
			}
			
			// WithID returns null for an id that was not passed to Initialize, and that case is
			// caught by the check below.
			var product = storeController.products.WithID(productId);
			
			//取得したproductが存在しない，あるいは取得したproductが購入可能じゃない場合
			if (product == null || !product.availableToPurchase) {
				throw new ProductPurchaseException("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
			}
			
			try {
				// This call returns before the purchase completes; any exception it throws is
				// wrapped, and the original is kept as the inner exception.
				storeController.InitiatePurchase(product);
			} catch (Exception e) {
				throw new ProductPurchaseException("BuyProductID: FAIL. Exception during purchase.", e);
			}
		}
		
		/// <summary>
		/// 購入済みの消耗型以外の購入済みリストを取得する．onRestoreが返ってきて，
		/// IStoreListenerが返す情報が使えるようになったら使える．
		/// </summary>
		public void RestorePurchases()
		{
			if (!IsInitialized) {
				throw new ProductPurchaseException("RestorePurchases FAIL. Not initialized.");
			}
			
			// Only the iOS and macOS players restore through the Apple extension, whose callback
			// raises RestoreFinished with its result; every other platform logs and raises
			// RestoreFinished(false) immediately.
			if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.OSXPlayer) {
				Logger("RestorePurchases started ...");
				var appleExtensions = extensionProvider.GetExtension<IAppleExtensions>();
				appleExtensions.RestoreTransactions(result => {
					Logger("RestorePurchases continuing: " + result + ". If no further messages, no purchases available to restore.");
					RestoreFinished(result);
				});
			} else {
				Logger("RestorePurchases FAIL. Not supported on this platform. Current = " + Application.platform);
				RestoreFinished(false);
			}
		}
		
		void IStoreListener.OnInitialized(IStoreController controller, IExtensionProvider extensions)
		{
			Logger("OnInitialized: PASS");
			storeController = controller;
			extensionProvider = extensions;
			// isInitialized is set only here, so Purchase and RestorePurchases keep throwing until
			// the store has reported success.
			isInitialized = true;
			Initialized();
		}
		
		void IStoreListener.OnInitializeFailed(InitializationFailureReason error)
		{
			Logger("OnInitializeFailed InitializationFailureReason:" + error);
			InitializeFailed(error);
		}
		
		PurchaseProcessingResult IStoreListener.ProcessPurchase(PurchaseEventArgs args)
		{
			// null check
			if (PurchaseProcessHandler == null) {
				// With no handler assigned, the purchase is reported as Complete, so Unity IAP
				// treats it as finished without granting anything.
				return PurchaseProcessingResult.Complete;
			}
			
			// 購入を適用
			return PurchaseProcessHandler(args);
		}
		
		void IStoreListener.OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
		{
			Logger(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
			PurchaseFailed(product, failureReason);
		}
	}
}
