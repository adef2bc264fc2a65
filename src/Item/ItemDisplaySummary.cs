/*
 * Adapts an owned GameItem to IItemDisplaySummary for the list rows and info dialog. The count
 * comes from the caller and can be changed afterwards. Price is always 0 and HasPrice always
 * false, so the views leave the price label hidden.
 */
namespace Item
{
	/// <summary>
	/// アイテム情報（課金アイテムではない）
	/// </summary>
    public class ItemDisplaySummary : IItemDisplaySummary
    {
		readonly GameItem item;
		public ItemDisplaySummary (GameItem item, int count)
		{
			this.item = item;
			this.Count = count;
		}

		#region IItemDisplaySummary implementation
		public int Count
		{
			get;
			set;
		}
		public string Name
		{
			get
			{
				return item.Name;
			}
		}
		public string Description
		{
			get
			{
				return item.Description;
			}
		}
		/// <summary>
		/// Exposes the wrapped GameItem, so a click handler can cast back to it to reach the item's
		/// Consumer.
		/// </summary>
		public object Data
		{
			get
			{
				return item;
			}
		}
		public string ImageName
		{
			get
			{
				return item.ImageName;
			}
		}
		public int Price
		{
		    get
		    {
		        return 0;
		    }
		}
		public bool HasPrice
		{
            get
            {
                return false;
            }
        }
	    #endregion
    }
}
