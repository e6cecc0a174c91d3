/// <summary>
/// TaiXiu table update: pots both as one array and split by XU and IP in PotsList, bet values per
/// currency in BettingValue, pot info, a state byte and timers including idleTime.
/// </summary>
public class UpdateGameTaiXiuModel : ModelBase{
    public UpdateGameTaiXiuModel(){}    
    public PotsTaiXiuModel[] pots{get;set;}
	public BettingValue bettingValues{get;set;}
	public PotInforModel[] potInfo{get;set;}
	public byte gameState{get;set;}
	public long time{get;set;}
	public PotsList potsList{get;set;}
	public long idleTime{get;set;}
}
public class PotsList
{
    public PotsList(){}    
	public PotsTaiXiuModel[] XU{get;set;}
	public PotsTaiXiuModel[] IP{get;set;}
}
public class BettingValue
{
    public BettingValue(){}   
	public long[] XU{get;set;}
	public long[] IP{get;set;}
}
