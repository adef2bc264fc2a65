/*
 * Consumes a life recovery item. It is spent only when Main.Instance.addPlayerLife reports
 * success.
 */
using Item.Data;

namespace Item
{
	/// <summary>
	/// 残機を増やすアイテム。
	/// </summary>
    public class LifeRecoveryItemConsumer : IItemConsumer
    {
        public LifeRecoveryItemConsumer(ItemSchema schema)
        {
			this.itemId = schema.Id;
			// int.Parse throws FormatException if Value is not a number.
			this.value = int.Parse(schema.Value);
        }
		readonly int itemId;
		readonly int value;

		#region IItemConsumer implementation

		public ItemConsumeResult Excecute ()
		{
			var isFull = Main.Instance.addPlayerLife(value);
			var message = isFull
				? string.Format("体力が全回復したよ!")
				: string.Format("体力は最大です");

			// When addPlayerLife returns false, the item count and save data are left unchanged
			// and only the message is returned.
			if (isFull)
			{
				ItemUtility.AddItem(itemId, -1);
				SaveData.Instance.Save();
			}

			return new ItemConsumeResult {
				Message = message,
			};
		}

		#endregion
    }
}
