// Stand-in for UnityEngine.Mesh and MeshFilter: the mesh keeps its vertices, uv and triangles,
// and computes its bounds; nothing is drawn.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] pVertices = new Vector3[0];

		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Bounds bounds { get; set; }

		/// <summary>Setting the vertices recalculates the bounds, as in the engine.</summary>
		public Vector3[] vertices
		{
			get { return pVertices; }
			set
			{
				pVertices = value ?? new Vector3[0];
				RecalculateBounds();
			}
		}

		public void RecalculateBounds()
		{
			if (pVertices.Length == 0)
			{
				bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Bounds b = new Bounds(pVertices[0], Vector3.zero);
			foreach (Vector3 v in pVertices)
				b.Encapsulate(v);
			bounds = b;
		}

		/// <summary>Nothing is lit: no normals are kept.</summary>
		public void RecalculateNormals()
		{
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh pMesh;

		public Mesh mesh
		{
			get
			{
				if (pMesh == null)
					pMesh = new Mesh();
				return pMesh;
			}
			set { pMesh = value; }
		}
	}
}
