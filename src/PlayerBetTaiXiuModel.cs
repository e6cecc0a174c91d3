/// <summary>
/// Incoming bet update for one user's pot, money and currency, with pot totals both as a flat
/// PotsTaiXiuModel array and split by currency in PotsList.
/// </summary>
public class PlayerBetTaiXiuModel : ModelBase{
    public PlayerBetTaiXiuModel(){}    
	public PotsTaiXiuModel[] pots{get;set;}
	public byte action{get; set;}
	public byte pot{get;set;}
	public string userName{get;set;}
	public long money{get;set;}
	public string currency{get;set;}
	public PotsList potsList{get;set;}
}
public class PotsTaiXiuModel
{
    public PotsTaiXiuModel(){}

	public string currency{get;set;}
	public byte pot{get;set;}
	public int size{get;set;}
	public long money{get;set;}
}
