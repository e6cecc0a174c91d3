/// <summary>
/// Poker action message nesting per-action Data and table-wide AllData. Data holds money bounds,
/// current and total amounts, pots, time and a text message; AllData holds pots, total betting,
/// players and community cards as raw bytes.
/// </summary>
public class ActionGamePokerModel : ActionBase
{
	public ActionGamePokerModel ()
	{
		
	}
	public Data data{get;set;}
	public AllData allData{get;set;}
}
public class Data
{
	public Data(){}
	public long minMoney{get;set;}
	public string userName{get;set;}
	public long maxMoney{get;set;}
	public long money{get;set;}
	public Pots[] pots{get;set;}
	public long currentBetting{get;set;}
	public long time{get;set;}
	public long totalMoney{get;set;}
	public string msg{get;set;}
}
public class AllData{
	public AllData(){}
	public Pots[] pots{get;set;}
	public long totalBetting{get;set;}
	public PlayerModel[] players{get;set;}	 
	public Sfs2X.Util.ByteArray communityCards{get;set;}
}
