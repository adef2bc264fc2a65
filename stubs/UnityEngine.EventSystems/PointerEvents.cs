// Stand-in for Unity's engine (UnityEngine.EventSystems): the pointer handler interfaces and the event data passed to them.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public interface IPointerEnterHandler : IEventSystemHandler { void OnPointerEnter(PointerEventData eventData); }

	public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }

	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }

	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }

	public class BaseEventData { }

	public class PointerEventData : BaseEventData
	{
		public enum InputButton { Left, Right, Middle }

		// The host's presses are left presses.
		public InputButton button;
	}
}
