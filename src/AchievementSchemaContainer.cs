/*
 * Binds the achievement CSV to AchievementSchema so the base container loads and keys every row at
 * construction.
 */
using System.Collections.Generic;

/// <summary>
/// 実績スキーマのコンテナクラス
/// </summary>
public class AchievementSchemaContainer : SchemaContainerBase<AchievementSchema> 
{
	protected override string CsvFileName { get { return "achievement"; } }
	
	protected override AchievementSchema CreateSchema (Dictionary<string, string> dataRow)
	{
		return new AchievementSchema (dataRow);
	}
}
