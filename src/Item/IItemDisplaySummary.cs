/*
 * Getters only: nothing here sets an item's fields, and Data is typed as object, so a reader has
 * to cast it.
 */
namespace Item
{
	/// <summary>
	/// 一覧とダイアログに表示するアイテム情報
	/// </summary>
	public interface IItemDisplaySummary
	{
		int Count { get; }
		string Name { get; }
		string Description { get; }
		object Data { get; }
		string ImageName { get; }
		int Price { get; }
		bool HasPrice { get; }
	}
}
