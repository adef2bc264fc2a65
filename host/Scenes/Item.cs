// The host's prefabs for the item screen: Screen/ScreenItem (owned items, shop, purchase) and ItemResultDialog (shared with the movie screens).
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;

namespace Host
{
	public static partial class Scenes
	{
		static partial void RegisterItemPrefabs()
		{
			Engine.RegisterPrefab("Prefabs/Screen/ScreenItem", ScreenItem);
			Engine.RegisterPrefab("Prefabs/ItemResultDialog", ItemResultDialogPrefab);
		}

		/// <summary>
		/// ScreenItemUse + ItemDataManager. The shop view comes first, so the item view (the later sibling) starts on top with the
		/// policy button hidden. Each view's tab button brings the other view up (ScreenItemUse.SwichView), so it is named after that one.
		/// </summary>
		static GameObject ScreenItem()
		{
			GameObject root = Canvas("ScreenItem");
			root.AddComponent<Item.ItemDataManager>();
			GameObject[] digits = Kit.Digits();
			Item.ItemListTabView shop = ItemTabView("ShopView", "ItemTab", root.transform, ItemRow("ShopRow", digits));
			Item.ItemListTabView items = ItemTabView("ItemView", "ShopTab", root.transform, ItemRow("ItemRow", digits));
			Button policy = ItemButton("PolicyButton", root.transform);
			policy.gameObject.SetActive(false);
			root.AddComponent<ScreenItemUse>()
				.Set("gameItemView", items)
				.Set("shopItemView", shop)
				.Set("itemInfoDialogPrefab", ItemInfoDialog(digits))
				.Set("itemResultDialogPrefab", Resources.Load<GameObject>("Prefabs/ItemResultDialog").GetComponent<Item.ItemResultDialog>())
				.Set("polisyButton", policy)
				.Set("backButton", ItemButton("ItemBackButton", root.transform))
				.Set("googlePlayPublicKey", "host-google-play-key");
			return root;
		}

		/// <summary>The dialog that shows an item's or pack's result message, with its back button.</summary>
		internal static GameObject ItemResultDialogPrefab()
		{
			GameObject root = Canvas("ItemResultDialog");
			root.AddComponent<DialogAnimator>();
			root.AddComponent<Item.ItemResultDialog>()
				.Set("text", Kit.Text("text", root.transform))
				.Set("backButton", ItemButton("ResultBackButton", root.transform));
			return root;
		}

		/// <summary>Name, text, count, image; use (items) or buy (packs) and back; the price text and the blocking image start hidden.</summary>
		static Item.ItemInfoDialog ItemInfoDialog(GameObject[] digits)
		{
			GameObject root = Canvas("ItemInfoDialog");
			root.AddComponent<DialogAnimator>();
			GameObject stop = Kit.Obj("stopImage", root, typeof(RectTransform), typeof(Image));
			stop.SetActive(false);
			return root.AddComponent<Item.ItemInfoDialog>()
				.Set("nameText", Kit.Text("nameText", root.transform))
				.Set("descriptionText", Kit.Text("descriptionText", root.transform))
				.Set("countText", Kit.Number("countText", root.transform, 999, digits))
				.Set("image", Kit.Obj("image", root, typeof(RectTransform), typeof(Image)).GetComponent<Image>())
				.Set("backButton", ItemButton("InfoBackButton", root.transform))
				.Set("useButton", ItemButton("UseButton", root.transform))
				.Set("buyButton", ItemButton("BuyButton", root.transform))
				.Set("stopImage", stop)
				.Set("money", Money(root.transform));
		}

		/// <summary>A tab: its button and an ItemListView (ScrollRect, content) that rows of the row prefab fill.</summary>
		static Item.ItemListTabView ItemTabView(string name, string tabName, Transform parent, Item.ItemListViewRow row)
		{
			GameObject view = Kit.Obj(name, parent, typeof(RectTransform), typeof(Image));
			GameObject list = Kit.Obj("listView", view, typeof(RectTransform), typeof(ScrollRect), typeof(Item.ItemListView));
			list.GetComponent<Item.ItemListView>().Set("content", Kit.Obj("content", list, typeof(RectTransform)).GetComponent<RectTransform>());
			return view.AddComponent<Item.ItemListTabView>()
				.Set("tabButton", ItemButton(tabName, view.transform))
				.Set("listView", list.GetComponent<Item.ItemListView>())
				.Set("rowPrefab", row);
		}

		/// <summary>A list row: its button (NAME + "Button"), count digits, name, description, icon and the hidden price text.</summary>
		static Item.ItemListViewRow ItemRow(string name, GameObject[] digits)
		{
			GameObject row = Kit.Obj(name, (Transform)null, typeof(RectTransform), typeof(Image));
			return row.AddComponent<Item.ItemListViewRow>()
				.Set("button", Kit.Button(name + "Button", row.transform))
				.Set("countText", Kit.Number("countText", row.transform, 999, digits))
				.Set("nameText", Kit.Text("nameText", row.transform))
				.Set("descriptionText", Kit.Text("descriptionText", row.transform))
				.Set("icon", Kit.Obj("icon", row, typeof(RectTransform), typeof(Image)).GetComponent<Image>())
				.Set("money", Money(row.transform));
		}

		static Text Money(Transform parent)
		{
			Text money = Kit.Text("money", parent, "¥");
			money.gameObject.SetActive(false);
			return money;
		}

		static Button ItemButton(string name, Transform parent)
		{
			Button button = Kit.Button(name, parent);
			button.gameObject.AddComponent<ButtonAnimatior>();
			return button;
		}
	}
}
