/*
 * Shows one item's details in a dialog. In shop mode only the buy button is shown, otherwise only
 * the use button. Both buttons raise Next, and buy also turns on stopImage first. The back button
 * plays a sound, destroys the dialog and raises Closed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Item
{
	/// <summary>
	/// アイテム情報ダイアログを表示するコンポーネント。
	/// </summary>
	public class ItemInfoDialog : MonoBehaviour
	{
		/// <summary>
		/// Both events start with an empty handler, so raising them without subscribers never hits
		/// a null delegate.
		/// </summary>
		public event Action Next = () => { };
		public event Action Closed = () => { };

	    [SerializeField]
	    Text nameText;
	    [SerializeField]
	    Text descriptionText;
		[SerializeField]
		NumberTextImage countText;
		[SerializeField]
		Image image;

		[SerializeField]
		Button backButton;
		[SerializeField]
		Button useButton;
		[SerializeField]
		Button buyButton;
		[SerializeField]
		GameObject stopImage;
		[SerializeField]
	    Text money;

		void Awake()
		{
			this.useButton.onClick.AddListener(() => this.Next());
			this.buyButton.onClick.AddListener(this.BuyButyonClicked);
			this.backButton.onClick.AddListener(() => this.Close());
		}
	    
		/// <summary>
		/// データを設定。
		/// </summary>
		/// <param name="itemSet">Item.</param>
		/// <param name="isShop">ショップとして表示する場合は <c>true</c>。</param>
		public ItemInfoDialog Initialize(IItemDisplaySummary itemSet, bool isShop = true)
		{
			this.buyButton.gameObject.SetActive(isShop);
			this.useButton.gameObject.SetActive(!isShop);
			
			if (itemSet.HasPrice)
			{
				money.gameObject.SetActive(true);
				// The price is appended to the label's existing text rather than replacing it.
				money.text += itemSet.Price.ToString();
			}

			this.countText.Set(itemSet.Count);
			this.nameText.text = itemSet.Name;
			this.descriptionText.text = itemSet.Description;
			// Sprites load from the Resources folder by image name. A missing name leaves the
			// sprite null.
			this.image.sprite = Resources.Load<Sprite>("Image/51_ItemList/" + itemSet.ImageName);
			return this;
		}
	    /// <summary>
	    /// ダイアログを閉じる。
	    /// </summary>
	    public void Close()
	    {
			SoundManager.Instance.SEStart(SoundManager.SEID.Push2);
	        // Unity's Destroy takes effect at the end of the frame, so Closed handlers still run
	        // while this object exists.
	        Destroy(this.gameObject);
			this.Closed();
	    }

	    void BuyButyonClicked()
	    {
			this.stopImage.SetActive(true);
			this.Next();
	    }
	}
}
