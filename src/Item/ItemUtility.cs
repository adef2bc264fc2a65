/*
 * Adjusts owned counts in SaveData's item and store-product dictionaries. These helpers do not
 * save; callers call SaveData.Instance.Save afterwards.
 */
using System;
using System.Collections.Generic;

namespace Item
{
	/// <summary>
	/// UnityEngine.Object.Instanciate で動かないユーティリティメソッドを集める。
	/// </summary>
    public static class ItemUtility
    {
		/// <summary>
		/// アイテム数を増やす。
		/// </summary>
		public static void AddItem(int itemId, int amount)
		{
			AddAmountToData(SaveData.Instance.itemData, itemId, amount);
		}

		/// <summary>
		/// 購入したものの数を増やす。
		/// </summary>
		public static void AddStoreProduct(string productId, int amount)
		{
			AddAmountToData(SaveData.Instance.storeProductData, productId, amount);
		}
		/// <summary>
		/// A missing key starts from 0, and any total of 0 or less removes the key. For example, a
		/// count of 1 plus -1 gives 0, so the entry is removed. A missing key plus -1 is added and
		/// then removed again.
		/// </summary>
		private static void AddAmountToData<TKey>(Dictionary<TKey,int> data, TKey key, int amount)
		{
			var old = 0;
			if (!data.TryGetValue(key, out old))
			{
				data.Add(key, 0);
			}
			old += amount;

			if (old <= 0) {
				data.Remove (key);
					} else {
				data [key] = old;
					}
		}
	}
}
