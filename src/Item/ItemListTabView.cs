/*
 * Pairs a tab button with an ItemListView. DisplayItems clears the list and adds one row per
 * summary, subscribing to each row's click. Tab and row clicks both play a sound and are re-raised
 * as TabClicked and RowClicked for the owner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Item
{
	/// <summary>
	/// アイテムリストの上に表示するタブ
	/// </summary>
    public class ItemListTabView : MonoBehaviour
    {
		public event Action TabClicked = () => { };
		public event Action<ItemListViewRow> RowClicked = _ => { };

        [SerializeField]
        Button tabButton;
		[SerializeField]
        ItemListView listView;
		[SerializeField]
        ItemListViewRow rowPrefab;

        void Awake()
        {
            this.tabButton.onClick.AddListener(this.OnTabButtonClicked);
        }
        /// <summary>
        /// アイテム一覧表示を更新する。
        /// </summary>
        /// <param name="itemSets">Items.</param>
        public void DisplayItems(IEnumerable<IItemDisplaySummary> itemSets)
        {
            // The old rows are destroyed before new ones are added, so the subscriptions made on
            // them go away with them.
            this.listView.Clear();
            foreach (var itemSet in itemSets)
            {
				var r = this.listView.AddRow(this.rowPrefab, itemSet);
				// The row passes itself along, so a RowClicked listener can read the clicked row's
				// Summary.
				r.Clicked += this.OnItemRowClicked;
            }
        }

        void OnTabButtonClicked()
        {
			SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
            this.TabClicked();
        }

		void OnItemRowClicked(ItemListViewRow row)
		{
			SoundManager.Instance.SEStart(SoundManager.SEID.Push1);
			this.RowClicked(row);
		}
    }
}
