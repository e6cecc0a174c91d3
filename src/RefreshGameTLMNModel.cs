/// <summary>
/// TLMN refresh snapshot: string gameState, players, toPlayer, timers, betting, and hand and trash
/// as raw ByteArrays, with no state parser.
/// </summary>
public class RefreshGameTLMNModel
{
    public RefreshGameTLMNModel(){}    

    public string gameState{get;set;}
	public PlayerModel[] players{get;set;}
	public PlayerModel toPlayer{get;set;}
	public int time{get;set;}
	public bool newTurn{get;set;}
	public int turnTime{get;set;}
	public int betting{get;set;}
	public Sfs2X.Util.ByteArray hand{get;set;}
	public Sfs2X.Util.ByteArray trash{get;set;}
}
