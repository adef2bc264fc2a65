/*
 * Grants count copies of the item whose id is stored in the schema's Value column. It also records
 * one purchase of the product and saves.
 */
using Item.Data;

namespace Item
{
	/// <summary>
	/// 残機増やす課金アイテム。
	/// </summary>
    public class LifeRecoveryItemPurchaser : IItemPurchaser
    {
        public LifeRecoveryItemPurchaser(StoreProductSchema schema)
        {
			this.itemName = schema.Name;
			// Value here is an item id, not an amount. Count supplies how many of that item are
			// granted.
			this.itemId = int.Parse(schema.Value);
			this.count = schema.Count;
			this.productId = schema.ProductId;
        }
		readonly int itemId;
		readonly int count;
		readonly string itemName;
		readonly string productId;

		#region IItemPurchaser implementation

		public ItemPurchaseResult Purchase ()
		{
			// The item grant, the purchase record and the save all happen together, so both counts
			// are saved at once.
			ItemUtility.AddItem(itemId, count);
			ItemUtility.AddStoreProduct(productId, 1);
			SaveData.Instance.Save();

			return new ItemPurchaseResult
			{
				Message = string.Format("{0}を購入しました。", this.itemName),
			};
		}

		#endregion
    }
}
