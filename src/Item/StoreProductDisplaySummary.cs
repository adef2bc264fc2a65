/*
 * Adapts a StoreProduct to IItemDisplaySummary for the shop. Count shows the product's content
 * amount (ItemCount), not how many the player owns. HasPrice is always true, so rows and dialogs
 * turn on and fill the price label.
 */
namespace Item
{
	/// <summary>
	/// 課金アイテム情報
	/// </summary>
    public class StoreProductDisplaySummary : IItemDisplaySummary
    {
		readonly StoreProduct product;
		public StoreProductDisplaySummary (StoreProduct product)
		{
			this.product = product;
		}

		#region IItemDisplaySummary implementation
		public int Count
		{
			get
			{
				return product.ItemCount;
			}
		}
		public string Name
		{
			get
			{
				return product.Name;
			}
		}
		public string Description
		{
			get
			{
				return product.Description;
			}
		}
		public object Data
		{
			get
			{
				// Exposes the StoreProduct, so a click handler can cast back to it and call its
				// Purchaser.
				return product;
			}
		}
		public string ImageName
		{
			get
			{
				return product.ImageName;
			}
		}
        public int Price
        {
            get
            {
                return product.Price;
            }
        }
        public bool HasPrice
        {
            get
            {
                return true;
            }
        }
	    #endregion
    }
}
