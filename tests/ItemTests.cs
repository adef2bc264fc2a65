/*
 * Drives the item screen opened from main, covering the list of owned items and shop packs, using
 * life and lockon items, failed and paid purchases, and the return to main with its ad.
 * OpenItemScreen writes life and item counts into the save before pressing the item button.
 * PressRow opens a row's info dialog and Use carries it through the result dialog, so the tests
 * read the outcomes from SaveData, the dialog text and the printed output. Purchases fail unless
 * StoreTestHooks.PayNextPurchaseForTest is called first.
 */
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

namespace Tests
{
	public class ItemTests
	{
		/// <summary>Main as a returning player with that life (max 10), three life items and one of each lockon item; then the item button.</summary>
		static Main OpenItemScreen(int life)
		{
			Play.ToMain(true, null, 200);
			SaveData save = SaveData.Instance;
			save.playerData["life"] = life;
			save.itemData[1] = 3;
			save.itemData[2] = 1;
			save.itemData[3] = 1;
			// Two frames let the screen build its rows before the tests read them.
			Play.Run("click ItemButton", "frames 2");
			return Play.Find<Main>();
		}

		static Item.ItemListViewRow[] Rows(string view)
		{
			// GetComponentsInChildren skips inactive rows, so a pack that has been hidden is not
			// counted.
			return GameObject.Find(view).GetComponentsInChildren<Item.ItemListViewRow>();
		}

		/// <summary>Presses the row showing that name, as a finger on it would; the info dialog opens.</summary>
		static void PressRow(string name)
		{
			Object.FindObjectsOfType<Item.ItemListViewRow>().Single(r => r.Summary.Name == name).GetComponentInChildren<Button>().Press();
			Play.Frames(1);
		}

		/// <summary>Uses the item of that row and closes the result; returns the result's message.</summary>
		static string Use(string name)
		{
			PressRow(name);
			Play.Run("click UseButton", "frames 1");
			string message = Play.Find<Item.ItemResultDialog>().GetComponentInChildren<Text>().text;
			Play.Run("click ResultBackButton", "frames 1");
			return message;
		}

		[Fact]
		public void J9_ItemScreenListsUsesBuysNothingUnpaidAndReturnsToMain()
		{
			Main main = OpenItemScreen(9);
			Assert.True(main.isTaskPause());
			// Each row pairs an item name with its count, matching itemData 1 to 3 as set above.
			Assert.Equal(new[] { "体力回復 3", "狙い撃ち50% 1", "狙い撃ち100% 1" }, Rows("ItemView").Select(r => r.Summary.Name + " " + r.Summary.Count));
			Assert.Equal(4, Rows("ShopView").Length);

			Play.Run("click ShopTab", "frames 1");
			// The shop tab moves ShopView later in sibling order than ItemView, which draws it in
			// front.
			Assert.True(GameObject.Find("ShopView").transform.GetSiblingIndex() > GameObject.Find("ItemView").transform.GetSiblingIndex());
			Assert.Contains("[OpenURL] http://www.app-maker.example/policy/hajime/legal.html", Play.Output(() => Play.Run("click PolicyButton")));

			// At 9 of 10 lives a life item restores full life and uses up one item, so the count
			// goes from 3 to 2.
			Assert.Equal("体力が全回復したよ!", Use("体力回復"));
			Assert.Equal(2, SaveData.Instance.itemData[1]);
			Assert.Equal(10, SaveData.Instance.playerData["life"]);

			string output = Play.Output(() => { PressRow("体力回復パック"); Play.Run("click BuyButton", "frames 1"); });
			// Without the payment hook the purchase fails: the info dialog closes, the item counts
			// stay as they were and no product is recorded.
			Assert.Contains("OnPurchaseFailed: FAIL. Product: 'pack_life_1'", output);
			Assert.Null(Play.Find<Item.ItemInfoDialog>());
			Assert.Equal(2, SaveData.Instance.itemData[1]);
			Assert.False(SaveData.Instance.storeProductData.ContainsKey("pack_life_1"));

			Play.Find<AdfurikunController>().Set("returnItemToMain", 100);
			output = Play.Output(() => Play.Run("click ItemBackButton", "frames 120"));
			Assert.Contains("[Ad] interstitial 0 shown", output);
			Assert.Contains("[Sound] play bgm_Main", output);
			Assert.Null(Play.Find<ScreenItemUse>());
			Assert.False(main.isTaskPause());
		}

		[Fact]
		public void LifeItemAtMaxIsKeptAndALockonItemAimsTheNextGaugeOnce()
		{
			OpenItemScreen(10);
			// At full life the item is refused and kept, so the count stays at 3.
			Assert.Equal("体力は最大です", Use("体力回復"));
			Assert.Equal(3, SaveData.Instance.itemData[1]);

			Assert.Equal("必殺技を50%狙い撃ちします！", Use("狙い撃ち50%"));
			// Using the last 50% lockon item removes key 2 from the save instead of leaving a 0.
			Assert.False(SaveData.Instance.itemData.ContainsKey(2));
			// While a lockon is armed, the 100% item is refused and its count of 1 is kept.
			Assert.Equal("狙い撃ち中です！", Use("狙い撃ち100%"));
			Assert.Equal(1, SaveData.Instance.itemData[3]);

			// The tap starts an attack; the loop then waits up to 600 frames for the charge text
			// to appear.
			Play.Run("click ItemBackButton", "frames 200", "tap 621 500", "frames 2");
			BustUp bust = Play.Find<BustUp>();
			for (int i = 0; i < 600 && !bust.ChargeText.gameObject.activeInHierarchy; i++) Play.Frames(1);
			for (int i = 0; i < 300; i++)
			{
				Play.Frames(1);
				// With the 50% lockon armed, the charge power stays between 40 and 50 for 300
				// frames.
				Assert.InRange(bust.ChargePower, 40, 50);
			}
			Play.Run("tap 621 500", "frames 2");
			// The second tap releases the attack, after which no lockon rate remains, so it aims
			// only once.
			Assert.Null(bust.GetLockonRate());
		}

		[Theory]
		[InlineData("体力回復パック", "体力回復パックを購入しました。", "pack_life_1", 8, 1, 1, 9, 10, true)]
		[InlineData("体力上限アップ", "体力上限が5上昇しました。", "pack_maxlife_1", 3, 1, 1, 14, 15, true)]
		[InlineData("狙い撃ちパック", "狙い撃ちパックを購入しました。", "pack_lockon_1", 3, 6, 1, 9, 10, true)]
		[InlineData("狙い撃ちまとめ買い", "狙い撃ちまとめ買いを購入しました。", "pack_bulk_1", 3, 11, 11, 9, 10, false)]
		public void PaidPackGrantsWhatItsPurchaserSaysCountsThePurchaseAndHidesAtMaxCount(string pack, string message, string productId,
			int lifeItems, int lockon50, int lockon100, int life, int maxlife, bool stillListed)
		{
			OpenItemScreen(9);
			PressRow(pack);
			// Makes the next purchase succeed.
			StoreTestHooks.PayNextPurchaseForTest();
			string output = Play.Output(() => Play.Run("click BuyButton", "frames 1"));
			Assert.Equal(message, Play.Find<Item.ItemResultDialog>().GetComponentInChildren<Text>().text);
			Assert.Null(Play.Find<Item.ItemInfoDialog>());
			SaveData save = SaveData.Instance;
			// The counts start at 3, 1, 1. The life pack gives 5 life items (8). The maxlife pack
			// raises maxlife 10 to 15 and life 9 to 14. The lockon pack adds 5 to the 50% item
			// (6). The bulk pack adds 10 to each lockon item (11, 11).
			Assert.Equal(new[] { lifeItems, lockon50, lockon100 }, new[] { 1, 2, 3 }.Select(id => save.itemData[id]));
			Assert.Equal(life, save.playerData["life"]);
			Assert.Equal(maxlife, save.playerData["maxlife"]);
			Assert.Equal(1, save.storeProductData[productId]);
			// Only the bulk pack leaves the shop after a single purchase, since its recorded count
			// of 1 reaches its maximum.
			Assert.Equal(stillListed, Rows("ShopView").Any(r => r.Summary.Name == pack));
			Assert.Contains("sku=" + productId, output);
		}
	}
}
