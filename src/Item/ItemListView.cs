/*
 * Instantiates row prefabs under the content transform and keeps track of them, so Clear can
 * destroy every row it created.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Item
{
	/// <summary>
	/// アイテムリストビュー。
	/// </summary>
	[RequireComponent(typeof(ScrollRect))]
	public class ItemListView : MonoBehaviour
	{
		[SerializeField]
		RectTransform content;

		readonly List<ItemListViewRow> rows = new List<ItemListViewRow>();

		/// <summary>
		/// 行を追加する。
		/// </summary>
		public ItemListViewRow AddRow(ItemListViewRow rowPrefab, IItemDisplaySummary summary)
		{
			var row = Instantiate(rowPrefab).Initialize(summary);
			// Passing false keeps the prefab's local layout values instead of preserving its world
			// position under the new parent.
			row.transform.SetParent(this.content, false);
			this.rows.Add(row);
			return row;
		}

		/// <summary>
		/// 行をすべて削除する。
		/// </summary>
		public void Clear()
		{
			foreach (var i in this.rows)
			{
				Destroy(i.gameObject);
			}
			// The list is emptied so later AddRow calls start fresh and destroyed rows are not
			// destroyed again.
			this.rows.Clear();
		}
	}
}
