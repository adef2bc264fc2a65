using System;
using UnityEngine.Purchasing;

namespace IAP
{
	/// <summary>
	/// 商品情報
	/// </summary>
	public class ProductInfo
	{
		/// <param name="id">商品ID（独自）．</param>
		/// <param name="type">商品の種別．</param>
		/// <param name="storeIds">ショップごとのIDのマップ．</param>
		public ProductInfo(string id, ProductType type, IDs storeIds)
		{
			// Id is the app's own key and is what Purchase takes; StoreIds maps it to the ID for
			// each store.
			Id = id;
			Type = type;
			StoreIds = storeIds;
		}
		
		/// <summary>
		/// 商品ID（独自）
		/// </summary>
		public string Id { get; private set; }
		
		/// <summary>
		/// 商品の種別
		/// </summary>
		public ProductType Type { get; private set; }
		
		/// <summary>
		/// ショップごとのIDのマップ．
		/// </summary>
		public IDs StoreIds { get; private set; }
	}
}
