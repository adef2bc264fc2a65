/*
 * A single list row. Initialize fills the text, count and icon from an IItemDisplaySummary and
 * keeps that summary. A button click raises Clicked with the row itself. The price label is turned
 * on and filled only for summaries that have a price.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Item
{
	/// <summary>
	/// アイテムリストビューの項目。
	/// </summary>
    public class ItemListViewRow : MonoBehaviour
    {
        public event Action<ItemListViewRow> Clicked = _ => { };

        [SerializeField]
        Button button;
        [SerializeField]
        NumberTextImage countText;
        [SerializeField]
        Text nameText;
        [SerializeField]
        Text descriptionText;
		[SerializeField]
		Image icon;
		[SerializeField]
		Text money;

        public IItemDisplaySummary Summary
        {
            get;
            private set;
        }
        void Awake()
        {
            // The row passes itself, so one handler can serve every row and still tell which one
            // was clicked.
            this.button.onClick.AddListener(() => this.Clicked(this));
        }

        /// <summary>
        /// データを設定。
        /// </summary>
        public ItemListViewRow Initialize(IItemDisplaySummary summary)
        {
            this.Summary = summary;

            if (summary.HasPrice)
            {
                money.gameObject.SetActive(true);
                // As in ItemInfoDialog, the price is appended to the label's existing text.
                money.text += summary.Price.ToString();
            }

			// Uses the same Resources folder as the info dialog. An unknown image name gives a
			// null sprite.
			this.icon.sprite = Resources.Load<Sprite>("Image/51_ItemList/"+summary.ImageName);

			this.countText.Set(this.Summary.Count);
            this.nameText.text = this.Summary.Name;
            this.descriptionText.text = this.Summary.Description;
            return this;
        }
    }
}
