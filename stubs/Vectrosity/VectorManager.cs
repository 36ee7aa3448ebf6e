// Stand-in for Vectrosity's VectorManager: only the draw mode switch the callers set.
namespace Vectrosity
{
	public static class VectorManager
	{
		public static bool useDraw3D = false;
	}
}
