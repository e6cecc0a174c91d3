/// <summary>
/// One player's poker result: money exchange, best flag, cards and best cards as ByteArrays, hand
/// type string and point.
/// </summary>
public class PlayerWinPoker{
    public PlayerWinPoker(){}
    public string userName{get;set;}
	public long moneyExchange{get;set;}
	public bool isBest{get;set;}
	public Sfs2X.Util.ByteArray cards{get;set;}
	public Sfs2X.Util.ByteArray bestCards{get;set;}
	public string typeCards{ get; set; }
	public byte point{ get; set; }
}
