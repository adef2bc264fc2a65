namespace Item.Data
{
	/// <summary>
	/// アイテムを購入する。
	/// </summary>
	public interface IItemPurchaser
	{
		ItemPurchaseResult Purchase();
	}
}
