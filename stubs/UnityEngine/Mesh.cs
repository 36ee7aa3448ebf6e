// Stand-in for UnityEngine.Mesh and MeshFilter: the mesh keeps its vertices, uv and triangles,
// and computes its bounds and normals; nothing is drawn.
namespace UnityEngine
{
	public sealed class Mesh : Object
	{
		Vector3[] pVertices = new Vector3[0];

		public Vector2[] uv { get; set; } = new Vector2[0];
		public int[] triangles { get; set; } = new int[0];
		public Vector3[] normals { get; set; } = new Vector3[0];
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

		/// <summary>Each vertex normal is the normalized sum of the normals of the triangles using it.</summary>
		public void RecalculateNormals()
		{
			Vector3[] sums = new Vector3[pVertices.Length];
			int[] tris = triangles;
			for (int i = 0; i + 2 < tris.Length; i += 3)
			{
				Vector3 n = Vector3.Cross(pVertices[tris[i + 1]] - pVertices[tris[i]], pVertices[tris[i + 2]] - pVertices[tris[i]]);
				sums[tris[i]] += n;
				sums[tris[i + 1]] += n;
				sums[tris[i + 2]] += n;
			}
			for (int i = 0; i < sums.Length; i++)
				sums[i] = sums[i].normalized;
			normals = sums;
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
