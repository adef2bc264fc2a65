/*
 * Binds the store_product CSV to StoreProductSchema so the base container loads and keys every row
 * by Index at construction.
 */
using System.Collections.Generic;

/// <summary>
/// 課金商品スキーマのコンテナクラス
/// </summary>
public class StoreProductSchemaContainer : SchemaContainerBase<StoreProductSchema> 
{
	protected override string CsvFileName { get { return "store_product"; } }
	
	protected override StoreProductSchema CreateSchema (Dictionary<string, string> dataRow)
	{
		return new StoreProductSchema (dataRow);
	}
}
