// Stand-in for UnityEngine.Camera: holds its settings and maps world to screen points with a
// plain orthographic projection over the Screen size; draws nothing.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		float aspect
		{
			get { return (float)Screen.width / Screen.height; }
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = transform.InverseTransformPoint(position);
			float halfHeight = orthographicSize;
			float halfWidth = orthographicSize * aspect;
			return new Vector3(
				(local.x / halfWidth + 1f) * 0.5f * Screen.width,
				(local.y / halfHeight + 1f) * 0.5f * Screen.height,
				local.z);
		}
	}
}
