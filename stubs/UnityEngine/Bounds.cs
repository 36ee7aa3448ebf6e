// Stand-in for UnityEngine.Bounds: an axis-aligned box given by its center and size.
namespace UnityEngine
{
	/// <summary>
	/// Holds only center, min, max and Encapsulate(point) of Unity's Bounds; Unity's size, extents
	/// and Contains members are absent here.
	/// </summary>
	public struct Bounds
	{
		Vector3 pCenter;
		Vector3 pExtents;

		public Bounds(Vector3 center, Vector3 size)
		{
			pCenter = center;
			pExtents = size * 0.5f;
		}

		public Vector3 center
		{
			get { return pCenter; }
			set { pCenter = value; }
		}

		public Vector3 min
		{
			get { return pCenter - pExtents; }
		}

		public Vector3 max
		{
			get { return pCenter + pExtents; }
		}

		public void Encapsulate(Vector3 point)
		{
			Vector3 lo = min;
			Vector3 hi = max;
			lo = new Vector3(Mathf.Min(lo.x, point.x), Mathf.Min(lo.y, point.y), Mathf.Min(lo.z, point.z));
			hi = new Vector3(Mathf.Max(hi.x, point.x), Mathf.Max(hi.y, point.y), Mathf.Max(hi.z, point.z));
			pCenter = (lo + hi) * 0.5f;
			pExtents = (hi - lo) * 0.5f;
		}

		public override string ToString() { return "Center: " + pCenter + ", Extents: " + pExtents; }
	}
}
