/*
 * Shrinks a button by 0.1 on x and y while it is pressed, and restores the remembered scale on
 * release or pointer exit.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ButtonAnimatior : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler
{
	private Vector3? scale = null;

	public void OnPointerDown(PointerEventData eventData)
	{
		transform.localScale = scale.Value - new Vector3(0.1f, 0.1f, 0);
	}

	public void OnPointerExit(PointerEventData eventData)
	{
		transform.localScale = scale.Value;
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		transform.localScale = scale.Value;
	}

	void Start()
	{
		// ?? keeps a scale that Set gave before Start, so a popped-in cell restores to 1 rather
		// than its starting 0.5.
		scale = scale ?? transform.localScale;
	}

	public void Set()
	{
		scale = new Vector3(1.0f, 1.0f, 1.0f);
	}
}
