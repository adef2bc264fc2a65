/*
 * Two lock-on purchasers. The single one grants Count copies of the item whose id is in Value. The
 * bulk one grants Value copies of every item whose schema type is SkillLockon. Both then record
 * one product purchase and save. The bulk purchaser keeps a static ItemSchemaContainer, created on
 * its first purchase and then shared by all instances.
 */
using System;
using System.Linq;
using Item.Data;

namespace Item
{
    public class SkillLockonItemPurchaser : IItemPurchaser
    {
        public SkillLockonItemPurchaser(StoreProductSchema schema)
        {
			this.itemName = schema.Name;
			this.itemId = int.Parse(schema.Value);
			this.count = schema.Count;
			this.productId = schema.ProductId;
        }
		readonly int count;
		readonly string itemName;
		readonly int itemId;
		readonly string productId;

		#region IItemPurchaser implementation

		public ItemPurchaseResult Purchase ()
		{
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

	/// <summary>
	/// 狙い撃ちアイテムをまとめて購入する。
	/// </summary>
    public class SkillLockonItemBulkPurchaser : IItemPurchaser
    {		
        public SkillLockonItemBulkPurchaser(StoreProductSchema schema)
        {
			this.itemName = schema.Name;
			// Unlike the single purchaser, Value here is the quantity given of each lock-on item,
			// not an item id.
			this.itemCount = int.Parse(schema.Value);
			this.productId = schema.ProductId;
        }
		readonly int itemCount;
		readonly string itemName;
		readonly string productId;
		static ItemSchemaContainer itemSchemaContainer;

		#region IItemPurchaser implementation

		public ItemPurchaseResult Purchase ()
		{
			// Created lazily on first purchase and then reused by every bulk purchaser instance.
			if (itemSchemaContainer == null)
			{
				itemSchemaContainer = new ItemSchemaContainer();
			}

			// The query is lazy and runs during the foreach below. For example, with Value 3 and
			// two SkillLockon schemas, each of the two items gains 3.
			var itemIds = itemSchemaContainer.Schemas
				.Where(x => x.Type == ItemType.SkillLockon)
				.Select(x => x.Id);

			foreach (var itemId in itemIds)
			{
				ItemUtility.AddItem(itemId, itemCount);
			}
			// One purchase is recorded per bulk buy, however many item types were granted.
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
