/*
 * Binds the item CSV to ItemSchema so the base container loads and keys each row by Id.
 */
using System.Collections.Generic;

/// <summary>
/// アイテムスキーマのコンテナクラス
/// </summary>
public class ItemSchemaContainer : SchemaContainerBase<ItemSchema> 
{
	protected override string CsvFileName { get { return "item"; } }
	
	protected override ItemSchema CreateSchema (Dictionary<string, string> dataRow)
	{
		return new ItemSchema (dataRow);
	}
}
