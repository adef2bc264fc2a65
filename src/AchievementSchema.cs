/*
 * Holds one row of the achievement table as read-only values; index and achievement_id must parse
 * as integers or construction throws.
 */
using System.Collections.Generic;

/// <summary>
/// 実績の情報を保持するクラス
/// </summary>
public class AchievementSchema : SchemaBase
{

	public int Index { get; private set; }
	public int AchievementId {get; private set;}
	public string AchievementName { get; private set;}
	public string Text { get; private set;}
	public string ImageName { get; private set;}
	 
	public AchievementSchema (Dictionary<string, string> dataRow)
	{
		Index = int.Parse (dataRow ["index"]);
		AchievementId = int.Parse(dataRow ["achievement_id"]);
        AchievementName = dataRow [ "achievement_name" ];
		Text = dataRow [ "text" ];
		ImageName = dataRow [ "image_name" ];
	}

	/// <summary>
	/// Rows are keyed by Index rather than AchievementId, so Index must be unique across the table.
	/// </summary>
	public override int GetKey ()
	{
		return Index;
	}
}
