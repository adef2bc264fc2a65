/*
 * Holds one row of the skill table as read-only strings plus an index that must parse as an
 * integer; rows are keyed by Index, so it must be unique.
 */
using System.Collections.Generic;

/// <summary>
/// スキルの情報を保持するクラス
/// </summary>
public class SkillSchema : SchemaBase
{
	public int Index { get; private set; }
	public string SkillName { get; private set; }
    public string Url { get; private set; }
	public string Text { get; private set;}
    public string ImageName { get; private set;}
	
	public SkillSchema (Dictionary<string, string> dataRow)
	{
		Index = int.Parse (dataRow [ "index" ]);
		SkillName = dataRow["skill_name"];
        Url = dataRow["url"];
        Text = dataRow["text"];
		ImageName = dataRow ["image_name"];
	}

	public override int GetKey ()
	{
		return Index;
	}
}
