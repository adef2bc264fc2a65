/*
 * Consumes a skill lock-on item only when no lock-on rate is active. It sets the rate to Value
 * percent, removes one item and saves. If a rate is already active, nothing changes and only a
 * message is returned.
 */
using Item.Data;

namespace Item
{
    public class SkillLockonItemConsumer : IItemConsumer
    {
        public SkillLockonItemConsumer(ItemSchema schema)
        {
			this.itemId = schema.Id;
			this.value = int.Parse(schema.Value);
        }
		readonly int itemId;
		readonly int value;

        #region IItemConsumer implementation

		public ItemConsumeResult Excecute ()
		{
			var manager = BustUp.Instance;
			// A null rate means no lock-on is in effect. Any non-null rate blocks stacking a
			// second one.
			var rate = manager.GetLockonRate();

			//現在、狙い撃ちの効果がない
			if (rate == null)
			{
				// The rate is set before the item is removed, and the save follows, so both
				// changes are saved together.
				manager.SetLockonRate(this.value);
				ItemUtility.AddItem(itemId, -1);
				SaveData.Instance.Save();

			    return new ItemConsumeResult()
			    {
			        Message = string.Format ("必殺技を{0}%狙い撃ちします！", value),
			    };		    
			}
			//狙い撃ち効果が存在する
			else
			{
			    return new ItemConsumeResult()
			    {
			        Message = string.Format ("狙い撃ち中です！"),
			    };		    					
			}
		}

		#endregion
    }
}
