// Stand-in for Unity's engine (UnityEngine.UI.ScrollRect, LayoutGroup, GridLayoutGroup): components the scripts require on
// their objects; the stand-in does no layout or scrolling.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class ScrollRect : UIBehaviour { }

	public abstract class LayoutGroup : UIBehaviour { }

	public class GridLayoutGroup : LayoutGroup { }
}
