namespace Item.Data
{
	/// <summary>
	/// アイテムを使用する。
	/// </summary>
	public interface IItemConsumer
	{
		ItemConsumeResult Excecute();
	}
}
