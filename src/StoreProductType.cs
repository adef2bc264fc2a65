using UnityEngine;

/*
 * ストアに並んでイル商品
 */
public enum StoreProductType : int
{
	/// <summary>
	/// Only LifeRecovery shares its value with ItemType; SkillLockon is 3 here but 2 there.
	/// </summary>
	LifeRecovery = (int)ItemType.LifeRecovery,
	RiseMaxLife = 2,
	SkillLockon = 3,
	SkillLockonBulkPurchasePack = 4,
}
