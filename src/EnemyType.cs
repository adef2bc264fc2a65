/// <summary>
/// Enemy kinds numbered from zero: NORMAL 0, ITEM 1, RAREITEM 2.
/// </summary>
public enum EnemyType{
	NORMAL = 0,
	ITEM,
	RAREITEM,
}
