// Stand-in for Unity's engine (UnityEngine.TextAnchor): where text sits in its box.
namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft
	}
}
