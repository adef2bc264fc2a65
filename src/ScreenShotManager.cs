/*
 * Returns a PNG of what the assigned camera renders at screen size, by rendering it into a
 * temporary RenderTexture and reading that back into a Texture2D.
 */
using UnityEngine;

/// <summary>
///   SNSに渡す画像のスクショを取るスクリプト
/// </summary>
public class ScreenShotManager : MonoBehaviour {
	
	[SerializeField] private Camera      camera;
	
	public static ScreenShotManager Instance = null;
	void Awake()
	{
		Instance = this;
	}

	/// <summary>
	///   PNGbyte型で画面のスクショを返す
	/// </summary>
	public byte[] ScreenShot()
	{
		var mainRt = new RenderTexture(Screen.width, Screen.height, 24);
		var preRt  = RenderTexture.active;
		var preCameraRt = camera.targetTexture;

		camera.targetTexture = mainRt;
		camera.Render();
		camera.targetTexture = preCameraRt;

		RenderTexture.active = mainRt;
		var tex = new Texture2D(Screen.width, Screen.height, TextureFormat.ARGB32, false);
		// ReadPixels copies from RenderTexture.active, so mainRt is made active first and the
		// previous texture is restored afterwards.
		tex.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, true);
		
		RenderTexture.active = preRt;
		Destroy(mainRt);

		var png = tex.EncodeToPNG();
		Destroy(tex);

		return png;
	}
}
