/*
 * Binds the skill CSV to SkillSchema so the base container loads and keys every row on
 * construction.
 */
using System.Collections.Generic;

/// <summary>
/// スキルスキーマのコンテナクラス
/// </summary>
public class SkillSchemaContainer : SchemaContainerBase<SkillSchema> 
{
	protected override string CsvFileName { get { return "skill"; } }
	
	protected override SkillSchema CreateSchema (Dictionary<string, string> dataRow)
	{
		return new SkillSchema (dataRow);
	}
}
