/// <summary>
/// Holds one game result as plain values: victory points, win flag, scenario and nation names, turn
/// count, last turn date, human player count and a date string. The constructor copies each
/// argument unchanged.
/// </summary>
public struct Score {
    public int vp;
    public bool won;
    public string scenarioName;
    public string nationName;
    public uint turns;
    public string lastTurnDate;
    public uint humanPlayerCount;
    public string date;


    public Score( int vp, bool won, string scenarioName, string nationName, uint turns, string lastTurnDate, uint humanPlayerCount, string date ) {
        this.vp               = vp;
        this.won              = won;
        this.scenarioName     = scenarioName;
        this.nationName       = nationName;
        this.turns            = turns;
        this.lastTurnDate     = lastTurnDate;
        this.humanPlayerCount = humanPlayerCount;
        this.date             = date;
    }
}
