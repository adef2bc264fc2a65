// Stand-in for Unity's engine (UnityEngine.Canvas): marks the root of a UI tree, which the scripts look up to parent views under.
namespace UnityEngine
{
	public sealed class Canvas : Behaviour { }
}
