// Stand-in for UnityEngine.Font: a dynamic font asset, named; nothing is rendered.
namespace UnityEngine
{
	public sealed class Font : Object
	{
	}
}
