// Stand-in for UnityEngine.LayerMask: layer names to numbers. The built-in layers have their
// engine numbers; any other name gets the next free user layer (8 and up) the first time it is asked.
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		static readonly List<string> sLayers = new List<string> { "Default", "TransparentFX", "Ignore Raycast", null, "Water", "UI", null, null };

		public static int NameToLayer(string layerName)
		{
			int index = sLayers.IndexOf(layerName);
			if (index >= 0)
				return index;
			if (string.IsNullOrEmpty(layerName) || sLayers.Count >= 32)
				return -1;
			sLayers.Add(layerName);
			return sLayers.Count - 1;
		}
	}
}
