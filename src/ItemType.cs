/// <summary>
/// Starts at 1; StoreProductType.LifeRecovery takes its value from here.
/// </summary>
public enum ItemType{
	LifeRecovery = 1,
	SkillLockon =2
}
