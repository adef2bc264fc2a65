/*
 * Wraps the UI Text on the same GameObject with guarded setters and a color fade. Awake caches the
 * Text and its starting color. Every setter returns quietly when the extension objects or the Text
 * are missing. LinearColor steps the cached color toward a target and applies it on each call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UnityFont : MonoBehaviourExt
{
	private Text	mText;
	/// <summary>
	/// Tracks the last color applied, so LinearColor always fades from where the text currently is.
	/// </summary>
	private Color	mSrcColor;

	public Text Text
	{
		get
		{
			return mText;
		}
	}

	// -------------------------------------------------------------
	// Message

	protected void Awake()
	{
		// Runs before the Text lookup, so the base setup happens first.
		base.Awake();

		mText = this.gameObject.GetComponent<Text>();
		mSrcColor = mText.color;
	}

	void Start()
	{
	}

	/// <summary>
	/// When this is true, the setters do nothing and GetColor returns black.
	/// </summary>
	private bool isNull()
	{
		if(gameObjectExt == null)
		{
			return true;
		}

		if(gameObjectExt.transformExt == null)
		{
			return true;
		}

		return false;
	}

	public void SetCanvas(string canvasName)
	{
		// GameObject.Find only finds active objects. With worldPositionStays set to false, the
		// local transform values are kept under the new parent.
		GameObject go = GameObject.Find(canvasName);
		this.gameObject.transform.SetParent(go.transform, false);
	}

	// -------------------------------------------------------------
	/// <summary>
	/// Sets the text.
	/// </summary>
	public void SetText(string str)
	{
		if(isNull())
		{
			return;
		}

		if(mText == null)
		{
			return;
		}

		mText.text = str;
	}

	/// <summary>
	/// Sets the color.
	/// </summary>
	public void SetColor(Color color)
	{
		if(isNull())
		{
			return;
		}

		if(mText == null)
		{
			return;
		}

		mText.color = color;
		mSrcColor = color;
	}

	/// <summary>
	/// Sets the alignment.
	/// </summary>
	public void SetAlignment(TextAnchor anchor)
	{
		if(isNull())
		{
			return;
		}

		if(mText == null)
		{
			return;
		}

		mText.alignment = anchor;
	}

	/// <summary>
	/// Gets the color.
	/// </summary>
	/// <returns>The color.</returns>
	public Color GetColor()
	{
		if(isNull())
		{
			return Color.black;
		}

		if(mText == null)
		{
			return Color.black;
		}

		return mText.color;
	}

	/// <summary>
	/// Sets the position.
	/// </summary>
	public void SetPos(float x, float y)
	{
		if(isNull())
		{
			return;
		}

		// Only world X and Y change; Z is kept.
		gameObjectExt.transformExt.SetPositionX(x);
		gameObjectExt.transformExt.SetPositionY(y);
	}


	/// <summary>
	/// Linears the color.
	/// </summary>
	/// <returns>The color.</returns>
	public bool LinearColor(ref Color target, float speed)
	{
		// mSrcColor is passed by ref, so whatever Util.LinearColor writes there is applied on both
		// paths; the return value is the helper's result.
		if(Util.LinearColor(ref target, ref mSrcColor, speed, 0.001f))
		{
			SetColor(mSrcColor);
			return true;
		}

		SetColor(mSrcColor);
		return false;
	}

	public void SetActive(bool value)
	{
		this.gameObject.SetActive(value);
	}
}
