// Stand-in for Unity's engine (UnityEngine.Camera): an orthographic view around the camera's position over the Screen; nothing is drawn.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		// Only orthographic projection is stood in for: the view is 2 x orthographicSize units high.
		public bool orthographic = true;
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;
		public RenderTexture targetTexture;

		public static Camera main
		{
			get
			{
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		// Screen pixels (origin bottom left, z = distance in front of the camera) to world units.
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(c.x + (position.x / Screen.width * 2f - 1f) * w, c.y + (position.y / Screen.height * 2f - 1f) * h, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			float h = orthographicSize, w = h * aspect;
			return new Vector3(((position.x - c.x) / w + 1f) / 2f * Screen.width, ((position.y - c.y) / h + 1f) / 2f * Screen.height, position.z - c.z);
		}

		// Nothing is drawn, so rendering leaves the target blank.
		public void Render() { }
	}
}
