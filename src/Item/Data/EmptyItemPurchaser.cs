/*
 * A placeholder purchaser that grants nothing and only returns a fixed message. The same file
 * defines ItemPurchaseResult, which carries a purchase outcome's message.
 */
using Item.Data;

namespace Item.Data
{
	/// <summary>
	/// 空のアイテム情報を返す。エラー時などに使用。
	/// </summary>
	public class EmptyItemPurchaser : IItemPurchaser
	{
		#region IItemPurchaser implementation

		public ItemPurchaseResult Purchase ()
		{
			// No SaveData change and no save call happen here, unlike the real purchasers.
			return new ItemPurchaseResult
			{
				Message = "空のアイテムを購入しました。",
			};
		}

		#endregion
	}

	/// <summary>
	/// アイテムを購入したあと。
	/// </summary>
    public class ItemPurchaseResult
    {
		public string Message
		{
			get;
			set;
		}
    }
}
