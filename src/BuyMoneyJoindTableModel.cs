/// <summary>
/// Action message carrying a user name and a minimum and maximum money amount.
/// </summary>
public class BuyMoneyJoindTableModel : ActionBase{
	public BuyMoneyJoindTableModel(){}

	public long minMoney{get;set;}
	public string userName{get;set;}
	public long maxMoney{get;set;}
}
