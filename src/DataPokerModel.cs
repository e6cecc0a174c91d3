/// <summary>
/// Poker table snapshot: state byte, timer, betting bounds, pots, per-player results, currency, and
/// community cards and allowed actions as raw ByteArrays.
/// </summary>
public class DataPokerModel
{
	public DataPokerModel(){}
	public byte gameState{get;set;}
	public string userName{get;set;}
	public long time{get;set;}
	public long minBetting{get;set;}
	public long maxBetting{get;set;}
	public Pots[] pots{get;set;}
	public PlayerWinPoker[] players{get;set;}
	public string currency{get;set;}
	public Sfs2X.Util.ByteArray communityCards{get;set;}
	public Sfs2X.Util.ByteArray allowedActions{get;set;}
	public long betting{ get; set; }

}
