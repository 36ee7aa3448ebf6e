/// <summary>
/// Kind of a link from a region to another:
/// AdjacentGround: two ground regions sharing a border (armies march);
/// AdjacentSeaGround: a coast, between a ground region and a sea;
/// UnadjacentGroundOtherContinent: two ports joined by sea (armies sail with a navy);
/// MoveConnection / AttackConnection: the arrow of a move order of this season.
/// regions.json stores the name ("connectionType").
/// </summary>
public enum RegionConnectionType
{
	Undefined = 0,
	AdjacentGround,
	AdjacentSeaGround,
	UnadjacentGroundOtherContinent,
	MoveConnection,
	AttackConnection
}
