/*
 * Shows a single result message. The back button destroys the dialog and then raises Closed.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Item
{
	/// <summary>
	/// アイテム使用結果ダイアログ
	/// </summary>
	public class ItemResultDialog : MonoBehaviour
	{
		public event Action Closed = () => { };

	    [SerializeField]
	    Text text;
		[SerializeField]
		Button backButton;
		
		void Awake()
		{
			this.backButton.onClick.AddListener(() => this.Close());
		}
	    
	    /// <summary>
	    /// データを設定。
	    /// </summary>
	    /// <param name="message">Message.</param>
		public ItemResultDialog Initialize(string message)
	    {
		    this.text.text = message;
		    return this;
	    }

	    /// <summary>
	    /// ダイアログを閉じる。
	    /// </summary>
	    public void Close()
	    {
	        // Destroy is deferred to the end of the frame, so Closed listeners run before the
	        // object is gone.
	        Destroy(this.gameObject);
			this.Closed();
	    }
	}
}
