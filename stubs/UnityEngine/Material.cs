// Stand-in for UnityEngine.Material: a set of named colours ("_Color" is `color`); draws nothing.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Material : Object
	{
		Dictionary<string, Color> pColors = new Dictionary<string, Color>();

		public Material()
		{
			name = "Default-Material";
		}

		public Material(Material source)
		{
			name = source.name;
			pColors = new Dictionary<string, Color>(source.pColors);
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		/// <summary>The colour set under that name; white when never set.</summary>
		public Color GetColor(string propertyName)
		{
			Color c;
			return pColors.TryGetValue(propertyName, out c) ? c : Color.white;
		}

		public void SetColor(string propertyName, Color color)
		{
			pColors[propertyName] = color;
		}

		internal override Object cloneAsset()
		{
			Material copy = new Material(this);
			copy.name = name + "(Clone)";
			return copy;
		}
	}
}
