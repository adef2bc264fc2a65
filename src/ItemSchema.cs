/*
 * Defines item kinds as an enum with integer conversions, and an item row schema whose type column
 * is parsed and cast to that enum. GetConsumer then picks a consumer object for a schema by its
 * type through a fixed factory map.
 */
using System.Collections.Generic;
using System;

/// <summary>
/// アイテムタイプ拡張メソッドクラス
/// </summary>
public static class ItemTypeExtensions
{
	// タイプ毎のConsumer処理のMap
	private static readonly Dictionary<ItemType, Func<ItemSchema,Item.Data.IItemConsumer>> ConsumerSelectorMap = new Dictionary<ItemType, Func<ItemSchema,Item.Data.IItemConsumer>>
	{
			{ ItemType.LifeRecovery, x => new Item.LifeRecoveryItemConsumer(x) },
			{ ItemType.SkillLockon, x => new Item.SkillLockonItemConsumer(x) },
	};
	
	// ItemType → int
	public static int ToInt(this ItemType target)
	{
		return (int)target;
	}
	
	// int → ItemType
	public static ItemType ToItemType(this int target)
	{
		// Casts without checking, so a CSV type of 2 yields an ItemType with no named member.
		return (ItemType)target;
	}
	
	/// <summary>
	/// タイプ別の処理実装クラスを取得
	/// </summary>
	public static Item.Data.IItemConsumer GetConsumer(this ItemType target, ItemSchema schema)
	{
		// Looks up the factory and calls it with the schema; only LifeRecovery and SkillLockon are
		// mapped, so any other value throws KeyNotFoundException.
		return ConsumerSelectorMap [target] (schema);
	}
}


/// <summary>
/// アイテム毎の情報(enum)を保持するクラス
/// </summary>
public enum ItemType
{
	LifeRecovery = 1, // 回復
	SkillLockon = 3, // ロックオン
}

public class ItemSchema : SchemaBase
{	 
	public int Id { get; private set; }
	public string Name { get; private set; }
	public string Description { get; private set; }
	public string ImageName { get; private set; }
	public ItemType Type { get; private set; }
	public string Value { get; private set;}
	public int Cnt { get; private set; }

	public ItemSchema (Dictionary<string, string> dataRow)
	{
		Id = int.Parse (dataRow ["id"]);
		Name = dataRow[ "name" ];
		Description = dataRow [ "description" ];
		ImageName = dataRow [ "image_name" ];
		Type = int.Parse (dataRow [ "type"]).ToItemType ();
		Value = dataRow [ "value" ];
		Cnt = int.Parse (dataRow [ "cnt" ]);
	}

	public override int GetKey ()
	{
		return Id;
	}
}
