// Stand-in for Vectrosity's EndCap (which ends of a line get a cap texture).
namespace Vectrosity
{
	public enum EndCap
	{
		Front,
		Both,
	}
}
