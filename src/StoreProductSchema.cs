/*
 * Defines purchasable product kinds, a schema for each store product row, and extensions that
 * convert kinds to and from integers and pick a purchaser object per kind through a factory map. A
 * row's type column is parsed and cast to the enum, and GetPurchaser builds the matching purchaser
 * from the whole schema.
 */
using System.Collections.Generic;
using UnityEngine.Purchasing;
using System;

/// <summary>
/// 課金商品タイプ拡張メソッドクラス
/// </summary>
public static class StoreProductTypeExtensions
{
	// タイプ毎のConsumer処理のMap
	private static readonly Dictionary<StoreProductType, Func<StoreProductSchema,Item.Data.IItemPurchaser>> ConsumerSelectorMap = new Dictionary<StoreProductType, Func<StoreProductSchema,Item.Data.IItemPurchaser>>
	{
			{ StoreProductType.LifeRecovery, x => new Item.LifeRecoveryItemPurchaser(x) },
	{ StoreProductType.RiseMaxLife, x => new Item.RiseMaxLifeItemPurchaser(x) },
	{ StoreProductType.SkillLockon, x => new Item.SkillLockonItemPurchaser(x) },
	{ StoreProductType.SkillLockonBulkPurchasePack, x => new Item.SkillLockonItemBulkPurchaser(x) },
	};
	
	// StoreProductType → int
	public static int ToInt(this StoreProductType target)
	{
		return (int)target;
	}
	
	// int → StoreProductType
	public static StoreProductType ToStoreProductType(this int target)
	{
		// Casts without checking, so a type of 5 gives a value with no named member that
		// GetPurchaser cannot find.
		return (StoreProductType)target;
	}
	
	// タイプ別の購入処理クラスを取得
	public static Item.Data.IItemPurchaser GetPurchaser(this StoreProductType target, StoreProductSchema schema)
	{
		// All four named kinds have a factory; any other value throws KeyNotFoundException.
		return ConsumerSelectorMap [target] (schema);
	}

	public static ProductType GetProductType(this StoreProductType target)
	{
		// Ignores the kind and reports every product as consumable to Unity IAP.
		return ProductType.Consumable;
	}

}

/// <summary>
/// 課金商品タイプ(enum)を保持するクラス
/// </summary>
public enum StoreProductType
{
	LifeRecovery = 1, // 回復
	RiseMaxLife = 2, // 最大ライフ上昇
	SkillLockon = 3, // ロックオン
	SkillLockonBulkPurchasePack = 4, // ゴルフの木セットパック
}

/// <summary>
/// 課金商品の情報を保持するクラス
/// </summary>
public class StoreProductSchema : SchemaBase
{
	public int Index { get; private set; }
	public string Name { get; private set; }
	public string Description { get; private set; }
	public string ProductId { get; private set; }
	public string GoogleId { get; private set; }
	public string AppleId { get; private set; }
	public StoreProductType Type { get; private set; }
	public string Value { get; private set; }
	public int Count { get; private set; }
	public int MaxCount { get; private set; }
	public string ImageName { get; private set; }
	public int Price { get; private set; }

	public StoreProductSchema (Dictionary<string, string> dataRow)
	{
		Index = int.Parse (dataRow ["index"]);
		Name = dataRow[ "name" ];
		Description = dataRow [ "description" ];
		ProductId = dataRow [ "product_id" ];
		GoogleId = dataRow [ "google_id" ];
		AppleId = dataRow [ "apple_id" ];
		Type = int.Parse (dataRow ["type"]).ToStoreProductType ();
		Value = dataRow[ "value" ];
		// Count, MaxCount and Price must parse as integers, while ProductId, GoogleId and AppleId
		// stay as raw strings.
		Count = int.Parse (dataRow [ "count" ]);
		MaxCount = int.Parse (dataRow [ "max_count" ]);
		ImageName = dataRow [ "image_name" ];
		Price = int.Parse (dataRow [ "price" ]);
	}

	public override int GetKey ()
	{
		return Index;
	}
}
