/// <summary>
/// Horizontal alignment values from zero: RIGHT 0, LEFT 1, CENTER 2.
/// </summary>
public enum TextAlign{
	RIGHT = 0,
	LEFT,
	CENTER,
}
