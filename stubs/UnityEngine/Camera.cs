// Stand-in for UnityEngine.Camera: holds its settings and maps world to screen points with a
// plain orthographic projection over the Screen size; draws nothing. Camera.main is an object
// named "Main Camera", created when first asked for.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public bool orthographic { get; set; } = true;

		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.sceneObjects())
				{
					if (go.name == "Main Camera" && go.activeInHierarchy)
					{
						Camera camera = go.GetComponent<Camera>();
						if (camera != null && camera.enabled)
							return camera;
					}
				}
				GameObject created = new GameObject("Main Camera");
				created.tag = "MainCamera";
				return created.AddComponent<Camera>();
			}
		}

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
