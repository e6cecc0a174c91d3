/// <summary>
/// XiTo table snapshot shaped like DataPokerModel, adding money bounds, a current money value, the
/// current betting, a round number byte and a game type byte; community cards and allowed actions
/// arrive as raw ByteArrays.
/// </summary>
public class DataXiToModel
{
    public DataXiToModel(){}    
    public byte gameState{get;set;}
    public string userName{get;set;}
    public long time{get;set;}    	
	public PlayerWinPoker[] players{get;set;}
	public string currency{get;set;}
	public long betting{get;set;}
	public long minMoney{get;set;}
	public long maxMoney{get;set;}
	public long money{get;set;}
	public long currentBetting { get; set;} //lastBetting
    public byte number{get;set;} //vong hien thoi
    public byte gameType{get;set;} //xito / manh binh
	public Sfs2X.Util.ByteArray communityCards{get;set;}
	public Sfs2X.Util.ByteArray allowedActions{ get; set;}
}
