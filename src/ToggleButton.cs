using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// Button that flips between two sprites on each press and raises onValueChanged on every real
/// change.
/// </summary>
public class ToggleButton : Selectable
{
	/// <summary>
	/// On画像
	/// </summary>
	[SerializeField]
	Sprite onImage;

	/// <summary>
	/// Off画像
	/// </summary>
	[SerializeField]
	Sprite offImage;

	[SerializeField]
	bool value;

	/// <summary>
	/// 差分検知通知
	/// </summary>
	public readonly UnityEvent onValueChanged = new UnityEvent();

	public bool Value
	{
		get
		{
			return value;
		}

		set
		{
			// Setting the same value does nothing, so listeners never fire for a no-op.
			if (this.value == value)
			{
				return;
			}

			this.value = value;
			OnValueChanged();
		}
	}

	protected override void Awake()
	{
		base.Awake();
		// Fires once at Awake so the sprite matches the serialized value; listeners added later
		// miss this call.
		OnValueChanged();
	}

	public override void OnPointerDown(PointerEventData eventData)
	{
		base.OnPointerDown(eventData);
		// Only a left press on an interactable button toggles it.
		if (!IsInteractable() || eventData.button != PointerEventData.InputButton.Left)
		{
			return;
		}
		// Toggles on press, not on release, so a drag that starts on the button still flips it.
		Value = !Value;
	}

	/// <summary>
	/// 値が変更された
	/// </summary>
	private void OnValueChanged()
	{
		onValueChanged.Invoke();

		if(image != null)
		{
			image.sprite = Value ? onImage : offImage;
		}
	}
}
