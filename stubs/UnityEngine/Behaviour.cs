// Stand-in for UnityEngine.Behaviour: a component that can be enabled or disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		internal bool pEnabled = true;

		public bool enabled
		{
			get { return pEnabled; }
			set
			{
				if (pEnabled == value)
					return;
				pEnabled = value;
				Engine.refresh(this);
			}
		}
	}
}
