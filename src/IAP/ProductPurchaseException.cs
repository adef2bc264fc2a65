/*
 * Exception thrown by ProductPurchaser when a call comes before initialization, a product cannot
 * be bought, or starting a purchase throws.
 */
using System;

namespace IAP
{
	/// <summary>
	/// 商品関連のエラー．このアプリで初期化前に購入をしようとした場合にも．
	/// 購入失敗についてのコールバックでのExceptionではこれを使わず失敗を表すInvalidOperationExceptionが渡される．
	/// </summary>
	public class ProductPurchaseException : Exception
	{
		public ProductPurchaseException(string message) : base(message)
		{
		}
		
		public ProductPurchaseException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
