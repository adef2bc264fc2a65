/*
 * A store product built from one StoreProductSchema row. It copies the display and quantity
 * fields, builds the IAP product definition with per-store ids, and picks the purchaser from the
 * schema type.
 */
using System;
using UnityEngine.Purchasing;

namespace Item
{
	/// <summary>
	/// 課金アイテム情報
	/// </summary>
    public class StoreProduct
    {
        public StoreProduct(StoreProductSchema schema)
        {
			this.Index = schema.Index;
			this.ItemCount = schema.Count;
			this.MaxPurchaseCount = schema.MaxCount;
			this.Name = schema.Name;
			this.Description = schema.Description;
			this.ImageName = schema.ImageName;
			this.Price = schema.Price;

            // The schema's type also decides the IAP product type passed to ProductInfo.
            var type = schema.Type.GetProductType();
            // Maps each platform-specific product id to its store name, so the purchase layer can
            // resolve the right id on GooglePlay or AppleAppStore.
            var ids = new IDs
            {
                {schema.GoogleId, "GooglePlay"},
                {schema.AppleId, "AppleAppStore"},
            };
			// ProductInfo.Id is what ItemDataManager uses as the dictionary key for this product.
			this.ProductInfo = new global::IAP.ProductInfo(schema.ProductId, type, ids);

			// The same schema.Type that chose the IAP product type also chooses which
			// IItemPurchaser grants the goods.
			this.Purchaser = StoreProductTypeExtensions.GetPurchaser(schema.Type, schema);
        }
		public int Index
		{
			get;
			private set;
		}
		/// <summary>
		/// 内容量。
		/// </summary>
		public int ItemCount
		{
			get;
			private set;
		}
		/// <summary>
		/// アイテムは何個まで購入可能か。
		/// </summary>
		public int MaxPurchaseCount
		{
			get;
			private set;
		}
		public string Name
		{
			get;
			private set;
		}
		public string Description
		{
			get;
			private set;
		}
		public global::IAP.ProductInfo ProductInfo
		{
			get;
			private set;
		}
		public Data.IItemPurchaser Purchaser
		{
			get;
			private set;
		}
		public string ImageName
		{
			get;
			private set;
		}
		public int Price
		{
			get;
			private set;
		}
    }
}
