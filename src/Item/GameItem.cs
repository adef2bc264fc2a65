/*
 * An in-game item built from one ItemSchema row. It copies the display fields and picks the
 * consumer that runs when the item is used.
 */
using System;

namespace Item
{
	/// <summary>
	/// ゲーム内のアイテム（課金アイテムではない）
	/// </summary>
    public class GameItem
    {
		public GameItem(ItemSchema schema)
		{
			this.Id = schema.Id;
			this.Name = schema.Name;
			this.Description = schema.Description;
			this.ImageName = schema.ImageName;
			// The consumer is chosen from schema.Type, and the full schema is passed along so the
			// consumer can read fields such as Id and Value.
			this.Consumer = ItemTypeExtensions.GetConsumer(schema.Type, schema);
		}

		public int Id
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
		public string ImageName
		{
			get;
			private set;
		}
		public Data.IItemConsumer Consumer
		{
			get;
			private set;
		}
    }
}
