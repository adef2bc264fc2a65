// Stand-in for Unity's engine (UnityEngine.UI.Graphic, MaskableGraphic, Image, Text): the drawn UI elements and the values
// the scripts set on them (nothing is drawn; the host's `show` reads them).
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		[SerializeField] private Color m_Color = Color.white;

		public virtual Color color { get { return m_Color; } set { m_Color = value; } }
	}

	public abstract class MaskableGraphic : Graphic { }

	public class Image : MaskableGraphic
	{
		[SerializeField] private Sprite m_Sprite;

		public Sprite sprite { get { return m_Sprite; } set { m_Sprite = value; } }
	}

	public class Text : MaskableGraphic
	{
		[SerializeField] private string m_Text = string.Empty;
		[SerializeField] private TextAnchor m_Alignment = TextAnchor.UpperLeft;

		public virtual string text { get { return m_Text; } set { m_Text = value ?? string.Empty; } }

		public TextAnchor alignment { get { return m_Alignment; } set { m_Alignment = value; } }
	}
}
