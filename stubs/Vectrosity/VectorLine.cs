// Stand-in for Vectrosity's VectorLine (a line-drawing renderer): a line keeps its points, width and
// end cap, and owns a vectorObject (a GameObject with a renderer) as the library does. Nothing is
// drawn.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public class VectorLine
	{
		#region Static state
		static int pVectorLayer3D = 0;
		static HashSet<string> pEndCaps = new HashSet<string>();

		public static int vectorLayer3D
		{
			get { return pVectorLayer3D; }
			set { pVectorLayer3D = value; }
		}

		public static void SetCamera3D(Camera camera)
		{
		}

		public static void SetEndCap(string name, EndCap capType, Material material, float offset, params Texture2D[] textures)
		{
			if (string.IsNullOrEmpty(name))
			{
				Debug.LogError("VectorLine.SetEndCap: the end cap needs a name");
				return;
			}
			pEndCaps.Add(name);
		}

		public static void RemoveEndCap(string name)
		{
			if (name == null || !pEndCaps.Remove(name))
			{
				Debug.LogError("VectorLine.RemoveEndCap: no end cap named " + name);
			}
		}

		public static void Destroy(ref VectorLine line)
		{
			if (line == null)
			{
				return;
			}
			if (line.pVectorObject != null)
			{
				Object.Destroy(line.pVectorObject);
			}
			line.pVectorObject = null;
			line = null;
		}
		#endregion

		#region Line state
		string pName;
		Vector3[] pPoints;
		float pLineWidth;
		GameObject pVectorObject;
		Transform pDrawTransform;
		string pEndCap;
		bool pCollider;
		bool pContinuousTexture;
		float pMaxWeldDistance;

		public VectorLine(string lineName, Vector3[] linePoints, Material lineMaterial, float width, LineType lineType, Joins joins)
			: this(lineName, linePoints, null, lineMaterial, width, lineType, joins)
		{
		}

		public VectorLine(string lineName, Vector3[] linePoints, Color[] colors, Material lineMaterial, float width, LineType lineType, Joins joins)
		{
			pName = lineName;
			pPoints = linePoints ?? new Vector3[0];
			pLineWidth = width;
			pMaxWeldDistance = width * 2f;

			pVectorObject = new GameObject(lineName);
			pVectorObject.AddComponent<MeshFilter>();
			pVectorObject.AddComponent<MeshRenderer>();
		}

		public GameObject vectorObject
		{
			get { return pVectorObject; }
		}

		public float lineWidth
		{
			get { return pLineWidth; }
			set { pLineWidth = value; }
		}

		public float maxWeldDistance
		{
			get { return pMaxWeldDistance; }
			set { pMaxWeldDistance = value; }
		}

		public bool continuousTexture
		{
			get { return pContinuousTexture; }
			set { pContinuousTexture = value; }
		}

		public bool collider
		{
			get { return pCollider; }
			set { pCollider = value; }
		}

		public Transform drawTransform
		{
			get { return pDrawTransform; }
			set { pDrawTransform = value; }
		}

		/// <summary>
		/// The name of an end cap registered with SetEndCap; an unknown name is refused.
		/// </summary>
		public string endCap
		{
			get { return pEndCap; }
			set
			{
				if (!string.IsNullOrEmpty(value) && !pEndCaps.Contains(value))
				{
					Debug.LogError("VectorLine " + pName + ": no end cap named " + value);
					return;
				}
				pEndCap = value;
			}
		}
		#endregion

		#region Drawing
		/// <summary>
		/// Nothing is drawn.
		/// </summary>
		public void Draw3D()
		{
		}

		public void StopDrawing3DAuto()
		{
		}
		#endregion

		#region Point builders
		/// <summary>
		/// Fills the line's points with a Catmull-Rom spline passing through splinePoints, spread
		/// evenly over the existing points (the first and last points are the ends of the spline).
		/// </summary>
		public void MakeSpline(Vector3[] splinePoints)
		{
			if (splinePoints == null || splinePoints.Length < 2)
			{
				Debug.LogError("VectorLine.MakeSpline: at least two spline points are needed");
				return;
			}
			int count = pPoints.Length;
			if (count < 2)
			{
				Debug.LogError("VectorLine.MakeSpline: the line " + pName + " needs at least two points");
				return;
			}
			int sections = splinePoints.Length - 1;
			for (int i = 0; i < count; i++)
			{
				float t = (float)i / (count - 1) * sections;
				int section = Mathf.Min((int)t, sections - 1);
				float u = t - section;
				Vector3 p0 = splinePoints[Mathf.Max(section - 1, 0)];
				Vector3 p1 = splinePoints[section];
				Vector3 p2 = splinePoints[section + 1];
				Vector3 p3 = splinePoints[Mathf.Min(section + 2, sections)];
				pPoints[i] = catmullRom(p0, p1, p2, p3, u);
			}
		}

		static Vector3 catmullRom(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
		{
			float t2 = t * t;
			float t3 = t2 * t;
			return 0.5f * ((2f * p1) + (p2 - p0) * t + (2f * p0 - 5f * p1 + 4f * p2 - p3) * t2 + (3f * p1 - p0 - 3f * p2 + p3) * t3);
		}

		/// <summary>
		/// Replaces the line's points with the edges of the mesh's triangles, two points per edge,
		/// each shared edge once.
		/// </summary>
		public void MakeWireframe(Mesh mesh)
		{
			if (mesh == null)
			{
				Debug.LogError("VectorLine.MakeWireframe: no mesh");
				return;
			}
			Vector3[] vertices = mesh.vertices;
			int[] triangles = mesh.triangles;
			if (vertices == null || triangles == null)
			{
				return;
			}
			HashSet<long> seen = new HashSet<long>();
			List<Vector3> edges = new List<Vector3>();
			for (int i = 0; i + 2 < triangles.Length; i += 3)
			{
				for (int k = 0; k < 3; k++)
				{
					int a = triangles[i + k];
					int b = triangles[i + (k + 1) % 3];
					long key = a < b ? ((long)a << 32) | (uint)b : ((long)b << 32) | (uint)a;
					if (seen.Add(key))
					{
						edges.Add(vertices[a]);
						edges.Add(vertices[b]);
					}
				}
			}
			pPoints = edges.ToArray();
		}
		#endregion
	}
}
