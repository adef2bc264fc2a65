// Stand-in for Unity's engine (UnityEngine.MeshFilter, Mesh): a quad mesh's UVs, plain.
namespace UnityEngine
{
	public class Mesh : Object
	{
		public Vector2[] uv { get; set; } = { new Vector2(0f, 0f), new Vector2(1f, 0f), new Vector2(0f, 1f), new Vector2(1f, 1f) };
	}

	public class MeshFilter : Component
	{
		Mesh meshValue;
		public Mesh mesh { get { return meshValue ?? (meshValue = new Mesh()); } }
	}
}
