using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Cuts the outline of a region (a simple polygon in the XY plane, either winding) into triangles
/// by ear clipping, so that GroundRegionView can build the region's mesh.
/// Triangulate returns vertex indices of the outline, three per triangle, wound like the outline.
/// </summary>
public class Triangulator
{
	protected Vector3[] pPoints;

	public Triangulator(Vector3[] zone)
	{
		this.pPoints = (zone == null) ? new Vector3[0] : zone;
	}

	public int[] Triangulate()
	{
		List<int> indices = new List<int>();

		int n = this.pPoints.Length;
		if (n < 3)
		{
			return indices.ToArray();
		}

		// Work on the outline counter-clockwise
		int[] v = new int[n];
		if (area() > 0)
		{
			for (int i = 0; i < n; i++)
			{
				v[i] = i;
			}
		}
		else
		{
			for (int i = 0; i < n; i++)
			{
				v[i] = (n - 1) - i;
			}
		}

		int nv = n;
		int count = 2 * nv;
		for (int i = nv - 1; nv > 2; )
		{
			// a polygon that is not simple would loop for ever: stop
			if ((count--) <= 0)
			{
				break;
			}

			int u = i;
			if (nv <= u)
			{
				u = 0;
			}
			i = u + 1;
			if (nv <= i)
			{
				i = 0;
			}
			int w = i + 1;
			if (nv <= w)
			{
				w = 0;
			}

			if (snip(u, i, w, nv, v))
			{
				indices.Add(v[u]);
				indices.Add(v[i]);
				indices.Add(v[w]);

				// remove the ear's tip from the outline
				for (int s = i, t = i + 1; t < nv; s++, t++)
				{
					v[s] = v[t];
				}
				nv--;
				count = 2 * nv;
			}
		}

		// The triangles were built counter-clockwise: give them back in the outline's winding
		if (area() < 0)
		{
			indices.Reverse();
		}

		return indices.ToArray();
	}

	/// <summary>
	/// Signed area of the outline: positive when counter-clockwise.
	/// </summary>
	protected float area()
	{
		int n = this.pPoints.Length;
		float a = 0.0f;
		for (int p = n - 1, q = 0; q < n; p = q++)
		{
			a += this.pPoints[p].x * this.pPoints[q].y - this.pPoints[q].x * this.pPoints[p].y;
		}
		return a * 0.5f;
	}

	/// <summary>
	/// True when the triangle u, v, w of the remaining outline is an ear: convex and holding no
	/// other point of the outline.
	/// </summary>
	protected bool snip(int u, int v, int w, int n, int[] indices)
	{
		Vector3 a = this.pPoints[indices[u]];
		Vector3 b = this.pPoints[indices[v]];
		Vector3 c = this.pPoints[indices[w]];

		if (Mathf.Epsilon > (((b.x - a.x) * (c.y - a.y)) - ((b.y - a.y) * (c.x - a.x))))
		{
			return false;
		}

		for (int p = 0; p < n; p++)
		{
			if ((p == u) || (p == v) || (p == w))
			{
				continue;
			}
			if (insideTriangle(a, b, c, this.pPoints[indices[p]]))
			{
				return false;
			}
		}
		return true;
	}

	protected static bool insideTriangle(Vector3 a, Vector3 b, Vector3 c, Vector3 p)
	{
		float abp = (b.x - a.x) * (p.y - a.y) - (b.y - a.y) * (p.x - a.x);
		float bcp = (c.x - b.x) * (p.y - b.y) - (c.y - b.y) * (p.x - b.x);
		float cap = (a.x - c.x) * (p.y - c.y) - (a.y - c.y) * (p.x - c.x);
		return (abp >= 0.0f) && (bcp >= 0.0f) && (cap >= 0.0f);
	}
}
