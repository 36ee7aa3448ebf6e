// Stand-in for Vectrosity's LineType (how a line's points are joined).
namespace Vectrosity
{
	public enum LineType
	{
		Continuous,
	}
}
