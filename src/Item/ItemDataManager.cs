/*
 * Loads the item CSV and the store product CSV once in Awake and keeps them in two dictionaries.
 * Game items are keyed by item id and store products by ProductInfo.Id. Lookups index the
 * dictionaries directly, and any load or parse failure is rethrown as InvalidItemDataException.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using Item;
using Item.Data;
using UnityEngine;
using UnityEngine.Purchasing;

namespace Item
{
	/// <summary>
	/// アイテムデータを読み込み、管理する
	/// </summary>
	public class ItemDataManager : MonoBehaviour
	{		
		readonly Dictionary<int, GameItem> itemDic = new Dictionary<int, GameItem>();
		readonly Dictionary<string, StoreProduct> productDic = new Dictionary<string, StoreProduct>();

		/// <summary>
		/// アイテムの一覧
		/// </summary>
		public IEnumerable<GameItem> Items
		{
			get
			{
				return this.itemDic.Values;
			}
		}

		/// <summary>
		/// 課金アイテムの一覧
		/// </summary>
		public IEnumerable<StoreProduct> StoreProducts
		{
			get
			{
				return this.productDic.Values;
			}
		}
		/// <summary>
		/// アイテムを取得する。
		/// </summary>
		/// <param name="itemId">Item identifier.</param>
		public GameItem GetItem(int itemId)
		{
			// The Dictionary indexer throws KeyNotFoundException for an id that was never loaded.
			// It does not return null.
			return this.itemDic[itemId];
		}
		/// <summary>
		/// 課金アイテムを取得する。
		/// </summary>
		/// <param name="productId">Product identifier.</param>
		public StoreProduct GetProduct(string productId)
		{
			return this.productDic[productId];
		}

		/// <summary>
		/// Awake this instance.
		/// </summary>
		void Awake()
		{
		    foreach (var i in LoadGameItems())
				{
					// Dictionary.Add throws on a duplicate key, so item ids must be unique across
					// the CSV rows.
					this.itemDic.Add(i.Id, i);
				}

			foreach (var i in LoadStoreProducts())
			{
				// Keyed by the same id passed to IAP.ProductInfo, which GetProduct expects as its
				// argument.
				this.productDic.Add(i.ProductInfo.Id, i);
			}
		}

		GameItem[] LoadGameItems()
		{
			try
			{
				// ToArray forces the lazy Select to run inside the try. Errors from building
				// schemas, consumers or purchasers are therefore caught and wrapped here instead
				// of surfacing later during enumeration.
				return new CsvLoader("item")
					.GetAllData()
					.Select(x => new GameItem(new ItemSchema(x)))
					.ToArray();
			}
			catch (Exception e)
			{
				throw new InvalidItemDataException("アイテムデータが不正です。", e);
			}
		}
		StoreProduct[] LoadStoreProducts()
		{
			try
			{
				return new CsvLoader("store_product")
					.GetAllData()
					.Select(x => new StoreProduct(new StoreProductSchema(x)))
					.ToArray();
			}
			catch (Exception e)
			{
				throw new InvalidItemDataException("課金アイテムデータが不正です。", e);
			}
		}
	}

	/// <summary>
	/// アイテムデータが不正であることを示す例外。
	/// </summary>
	public class InvalidItemDataException : Exception
	{
		/// <summary>
		/// Keeps the original exception as the inner exception, so the exact cause of the bad row
		/// stays available.
		/// </summary>
		public InvalidItemDataException(string message, Exception innerException)
			:base(message, innerException)
		{

		}
	}
}
