/// <summary>
/// Phom refresh snapshot that keeps gameState as a string; GetPhomState accepts both digit codes
/// and word forms and maps them to PhomGameState, starting from PGS_NONE.
/// </summary>
public class RefreshGamePhomModel
{
    public RefreshGamePhomModel(){}
	public string gameState {get;set;}
	public PlayerPhomModel[] players{get;set;}
	public PlayerModel toPlayer{get;set;}
	public int time{get;set;}
	public bool newTurn{get;set;}
	public int turnTime{get;set;}
	public int betting{get;set;}
	public Sfs2X.Util.ByteArray hand{get;set;}
	public Sfs2X.Util.ByteArray trash{get;set;}

    public PhomGameState GetPhomState()
    {
        PhomGameState state = PhomGameState.PGS_NONE;
        // Matching is exact and case-sensitive: "finish" gives PGS_FINISH but "Finish" stays
        // PGS_NONE, "3" has no word alias, and a null gameState throws NullReferenceException on
        // ToString.
        switch (this.gameState.ToString())
        {
            case "1":
            case "waitingForPlayer":
                state = PhomGameState.PGS_WAIT_FOR_PLAYER;
                break;
            case "2":
            case "waitingDealing":
                state = PhomGameState.PGS_WAIT_FOR_DEALING;
                break;
            case "3":
                state = PhomGameState.PGS_DEALING;
                break;
            // Code "4" is listed but leaves the PGS_NONE default, as in
            // AllDataPhomModel.GetGameState.
            case "4":

                break;
            case "5":
            case "playing":
                state = PhomGameState.PGS_PLAYING;
                break;
            case "6":
            case "finalizing":
                state = PhomGameState.PGS_FINALIZING;
                break;
            case "7":
            case "finish":
                state = PhomGameState.PGS_FINISH;

                break;
            default:
                break;

        }
        return state;
    }
}
