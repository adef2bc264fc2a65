/*
 * Raises the maximum life by Value. It reads the saved "maxlife" (0 if absent), adds Value, and
 * writes the sum to Main's user data. It also adds Value to the current life, records the purchase
 * and saves.
 */
using Item.Data;

namespace Item
{
	/// <summary>
	/// 体力上限を増やす課金アイテム。
	/// </summary>
    public class RiseMaxLifeItemPurchaser : IItemPurchaser
    {
        public RiseMaxLifeItemPurchaser(StoreProductSchema schema)
        {
			value = int.Parse(schema.Value);
			productId = schema.ProductId;
        }
		readonly int value;
		readonly string productId;

		#region IItemPurchaser implementation

		public ItemPurchaseResult Purchase ()
		{
			var max = SaveData.Instance.playerData.GetValue("maxlife", 0);
			// For example, a saved max of 5 with Value 2 gives 7.
			max += value;

			//ユーザーデータを保存してScoreシーンに引き継ぎ。
			var manager = Main.Instance;
			// The new maximum goes into Main.Instance.mUserData rather than into
			// SaveData.Instance.playerData, which it was read from.
			manager.mUserData.playerData.Add("maxlife",max);

			manager.addPlayerLife(value);

			ItemUtility.AddStoreProduct(productId, 1);
			SaveData.Instance.Save();

			return new ItemPurchaseResult
			{
				Message = string.Format("体力上限が{0}上昇しました。", value),
			};
		}

		#endregion
    }
}
