/// <summary>
/// Generic game update: players, float timers, betting and its values, game type, string state,
/// currency, pots and raw cards.
/// </summary>
public class UpdateGameModel : ModelBase {
    public UpdateGameModel(){}

	public PlayerModel[] players { get; set; }
	public float time{get;set;}
	public float turnTime{get;set;}
	public int betting{get;set;}
	public long[] bettingValues{get;set;}
	public byte gameType{get;set;}
	public string gameState{get;set;}
	public string currency{get;set;}
    public Pots[] pots{get;set;}
	public Sfs2X.Util.ByteArray cards{get;set;}
}
