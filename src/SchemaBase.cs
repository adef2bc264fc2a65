/// <summary>
/// スキーマのベースとなるクラス
/// </summary>
public abstract class SchemaBase 
{
	/// <summary>
	/// Must be unique within one table because it is the container's dictionary key.
	/// </summary>
	public abstract int GetKey ();
}
