/*
 * A placeholder consumer that changes nothing and only returns a fixed message. The same file
 * defines ItemConsumeResult, which carries a consume outcome's message back to the caller.
 */
using Item.Data;

namespace Item.Data
{
	/// <summary>
	/// 空のアイテム情報を返す。エラー時などに使用。
	/// </summary>
	public class EmptyItemConsumer : IItemConsumer
	{
		#region IItemConsumer implementation

		/// <summary>
		/// 使用を実行します。
		/// </summary>
		public ItemConsumeResult Excecute()
		{
			// No item count or save data is touched. The result is just the message.
			return new ItemConsumeResult
			{
				Message = "空のアイテムを使用しました。",
			};
		}
		#endregion
	}

	/// <summary>
	/// アイテムを使用した結果。
	/// </summary>
    public class ItemConsumeResult
    {
		public string Message
		{
			get;
			set;
		}
    }
}
