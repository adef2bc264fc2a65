/*
 * Item screen with two tabs: items the player owns and can use, and store products to buy. Awake
 * wires the tab, row and button events. Start sets up the product store once and fills both lists,
 * and every use or purchase refills them so counts and limits stay current. Each row opens an info
 * dialog whose Next event either consumes the item or runs a purchase, then shows a result dialog.
 * Leaving the screen may first wait for an interstitial ad before returning to the main game.
 */
using System.Linq;
using PseudoRx;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class ScreenItemUse : MonoBehaviourExt {
    [SerializeField]
    Item.ItemListTabView gameItemView;
    [SerializeField]
    Item.ItemListTabView shopItemView;
    [SerializeField]
    Item.ItemInfoDialog itemInfoDialogPrefab;
    [SerializeField]
    Item.ItemResultDialog itemResultDialogPrefab;
    [SerializeField]
    Button polisyButton;
    [SerializeField]
    Button backButton;
    [SerializeField]
    string googlePlayPublicKey;

    Main main;
    Item.ItemDataManager itemDataManager;

    void Awake() {
        base.Awake();
        itemDataManager = GetComponent<Item.ItemDataManager>();
        main = FindObjectOfType<Main>();

        gameItemView.TabClicked += () => SwichView(true);
        shopItemView.TabClicked += () => SwichView(false);

        gameItemView.RowClicked += OnGameItemRowClicked;
        shopItemView.RowClicked += OnShopItemRowClicked;

        polisyButton.onClick.AddListener(PolisyOpen);
        backButton.onClick.AddListener(OnBackButtonClicked);

        GoogleAnalyticsAgent.Instance.LogScreen(GoogleAnalyticsAgent.LogScreenType.Item);
    }

    void Start() {
        SoundManager.Instance.BGMChange(SoundManager.BGMID.Item);

        // Initializes the product store only if it is not already initialized, using every
        // configured product and the public key.
        if (!ProductStore.Instance.IsInitialized) {
            var productInfos = itemDataManager.StoreProducts.Select(x => x.ProductInfo).ToArray();
            ProductStore.Instance.Initialize(productInfos, googlePlayPublicKey);
        }
        RefreshViews();
    }
    // ゲームアイテムとショップアイテムのタブに表示するものを更新する
    void RefreshViews() {
        gameItemView.DisplayItems(GenerateGameItemDisplaySummaries());
        shopItemView.DisplayItems(GenerateStoreProductDisplaySummaries());
    }

    /// <summary>
    /// ゲームアイテムの行がクリックされた時
    /// </summary>
    void OnGameItemRowClicked(Item.ItemListViewRow row) {
    #pragma warning disable 0219
        var summary = row.Summary;
        // The false argument opens the dialog in non-shop mode, unlike the true passed for store
        // rows.
        var dialog = Instantiate(itemInfoDialogPrefab).Initialize(summary, false);
        dialog.Next += () => {
            SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
            var gameItem = summary.Data as Item.GameItem;
            var result = gameItem.Consumer.Excecute();
            // Refreshes after consuming so counts update, and an item used up drops out of the
            // owned list.
            RefreshViews();
            var resultDialog = Instantiate(itemResultDialogPrefab).Initialize(result.Message);
            // The info dialog stays open behind the result and closes only when the result dialog
            // is closed.
            resultDialog.Closed += () => {
                dialog.Close();
            };
        };
    }
    /// <summary>
    /// ショップのアイテムの行がクリックされた時
    /// </summary>
    void OnShopItemRowClicked(Item.ItemListViewRow row) {
		#pragma warning disable 0219
        var dialog = Instantiate(itemInfoDialogPrefab).Initialize(row.Summary, true);
        dialog.Next += () => {
            SoundManager.Instance.SEStart(SoundManager.SEID.Push1);

            // 購入
            var storeProduct = row.Summary.Data as Item.StoreProduct;
            
            ProductStore.Instance
                .Purchase(storeProduct.ProductInfo.Id)
                .Do(context => {
                    // Runs only on a successful purchase. It grants the product, refreshes so a
                    // product at its limit disappears, then marks the purchase Complete.
                    var message = storeProduct.Purchaser.Purchase().Message;
                    RefreshViews();
                    var resultDialog = Instantiate(itemResultDialogPrefab).Initialize(message);
                    context.Result = PurchaseProcessingResult.Complete;
                    dialog.Close();
                    GoogleAnalyticsAgent.Instance.LogProduct(storeProduct);
                })
                .Catch<PurchaseContext, PurchaseException>(ex => {
                    Debug.Log(ex.Message);
                    dialog.Close();
                })
                .Run();
        };
    }
    // 所持しているアイテムのみ表示回して返す
    Item.IItemDisplaySummary[] GenerateGameItemDisplaySummaries() {
        // Lists only items that have an entry in the saved item data. Items without one map to
        // null and are filtered out below.
        return itemDataManager.Items.Select(item => {
            var items = SaveData.Instance.itemData;
            if (items.TryGetValue(item.Id, out int cnt)) { // Dictionaryは直接参照しない方がいい
                return new Item.ItemDisplaySummary(item, cnt);
            }
            return null;
        }).Where(x => x != null).ToArray();
    }
    // 数制限に達していないものを全て返す
    Item.IItemDisplaySummary[] GenerateStoreProductDisplaySummaries() {
        return itemDataManager.StoreProducts
            .Where(product => {
                int count = SaveData.Instance.storeProductData.GetValue(product.ProductInfo.Id);
                // A MaxPurchaseCount of 0 means unlimited. Otherwise a product with limit 1
                // already bought once is hidden.
                return product.MaxPurchaseCount == 0 || count < product.MaxPurchaseCount;
            })
            .Select(product => new Item.StoreProductDisplaySummary(product))
            .ToArray();
    }
    void SwichView(bool isShop) {
        var gameItemViewSiblingIndex = gameItemView.transform.GetSiblingIndex();
        var shopItemViewSiblingIndex = shopItemView.transform.GetSiblingIndex();

        // Reuses the two tabs' current indices, so other siblings keep their positions.
        var small = (gameItemViewSiblingIndex > shopItemViewSiblingIndex) ? shopItemViewSiblingIndex : gameItemViewSiblingIndex;
        var big = (gameItemViewSiblingIndex > shopItemViewSiblingIndex) ? gameItemViewSiblingIndex : shopItemViewSiblingIndex;

        // Gives the selected tab the larger index so it comes later in the hierarchy and draws
        // above the other. For example, with indices 2 and 3, the shop view gets 3 when isShop is
        // true.
        gameItemView.transform.SetSiblingIndex(isShop ? small : big);
        shopItemView.transform.SetSiblingIndex(isShop ? big : small);
        // The policy button is only visible on the shop tab.
        polisyButton.gameObject.SetActive(isShop);
    }
    /// <summary>
    /// 戻るボタンが押下された時
    /// </summary>
    void OnBackButtonClicked() {
        SoundManager.Instance.SEStart(SoundManager.SEID.Push2);
        TaskClear();
        // In the editor the ad step is skipped and the screen closes immediately.
        if (Application.isEditor) {
            Close();
            return;
        }
        // 広告=============
        TaskExcutor.AddTask(taskWaitForeAD, false);
        // ==================
    }
    void Close() {
        TaskClear();
        gameObjectExt.Destory();
        main.onClickReturnGameFromItemMain();
    }
    // ポリシーページ
    void PolisyOpen() {
        SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
        URLManager.Open("http://www.app-maker.example/policy/hajime/legal.html");
    }
    // 広告終わるまでとめる
    bool taskWaitForeAD(TaskParam param) {
        // Shows the ad only on the task's first run. Later runs just poll whether it has finished.
        if (param.mProceedCount == 0) {
            AdfurikunController.Instance.ShowAdfurikunIntersAd(AdfurikunController.FrequencyType.ReturnItemToMain);
        }
        // Closes the screen once the ad is over and returns false. Otherwise it returns true while
        // the ad is still running.
        if (AdfurikunController.Instance.IsOverAdInters()) {
            Close();
            return false;
        }
        return true;
    }
}
