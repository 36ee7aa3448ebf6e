// Stand-in for UnityEngine.Renderer and MeshRenderer: hold their material and shadow settings;
// draw nothing. As in the engine, `material` gives this renderer its own copy of the shared one.
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Renderer : Component
	{
		Material pMaterial;
		bool pOwnMaterial;

		public bool receiveShadows { get; set; } = true;
		public ShadowCastingMode shadowCastingMode { get; set; } = ShadowCastingMode.On;

		public Material material
		{
			get
			{
				if (!pOwnMaterial)
				{
					pMaterial = pMaterial == null ? new Material() : new Material(pMaterial);
					pOwnMaterial = true;
				}
				return pMaterial;
			}
			set
			{
				pMaterial = value;
				pOwnMaterial = true;
			}
		}

		internal override void onCloned()
		{
			pOwnMaterial = false;
		}
	}

	public class MeshRenderer : Renderer
	{
	}
}
