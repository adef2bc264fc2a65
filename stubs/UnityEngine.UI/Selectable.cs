// Stand-in for Unity's engine (UnityEngine.UI.Selectable, Button): interactable UI elements and their pointer handlers.
// Press() is the stand-in's way of the EventSystem delivering a finger's press and release on the object.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler
	{
		[SerializeField] private bool m_Interactable = true;
		[SerializeField] private Graphic m_TargetGraphic;

		public bool interactable { get { return m_Interactable; } set { m_Interactable = value; } }

		public Graphic targetGraphic { get { return m_TargetGraphic; } set { m_TargetGraphic = value; } }

		public Image image { get { return m_TargetGraphic as Image; } }

		protected override void Awake()
		{
			if (m_TargetGraphic == null)
				m_TargetGraphic = GetComponent<Graphic>();
		}

		public virtual bool IsInteractable() { return m_Interactable; }

		// The stand-in draws no selection states, so the pointer handlers have nothing to change; scripts override them.
		public virtual void OnPointerDown(PointerEventData eventData) { }

		public virtual void OnPointerUp(PointerEventData eventData) { }

		public virtual void OnPointerEnter(PointerEventData eventData) { }

		public virtual void OnPointerExit(PointerEventData eventData) { }

		/// <summary>
		/// A touch pressed and released on this object, as the EventSystem delivers it: pointer enter, down, up, click, exit,
		/// each to every active and enabled handler on this object. A Button's click runs onClick when it is interactable.
		/// A handler that throws is logged and the others still run, as in Unity.
		/// </summary>
		public void Press()
		{
			GameObject target = gameObject;
			PointerEventData data = new PointerEventData();
			Send<IPointerEnterHandler>(target, h => h.OnPointerEnter(data));
			Send<IPointerDownHandler>(target, h => h.OnPointerDown(data));
			Send<IPointerUpHandler>(target, h => h.OnPointerUp(data));
			Send<IPointerClickHandler>(target, h => h.OnPointerClick(data));
			Send<IPointerExitHandler>(target, h => h.OnPointerExit(data));
		}

		static void Send<T>(GameObject target, Action<T> call)
		{
			foreach (T handler in target.GetComponents<T>())
			{
				Behaviour behaviour = handler as Behaviour;
				if ((object)behaviour != null && !behaviour.isActiveAndEnabled)
					continue;
				try
				{
					call(handler);
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}
	}

	public class Button : Selectable, IPointerClickHandler
	{
		[Serializable]
		public class ButtonClickedEvent : UnityEvent { }

		[SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

		public ButtonClickedEvent onClick { get { return m_OnClick; } }

		public virtual void OnPointerClick(PointerEventData eventData)
		{
			if (isActiveAndEnabled && IsInteractable())
				m_OnClick.Invoke();
		}
	}
}
