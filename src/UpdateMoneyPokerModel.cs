/// <summary>
/// Action message carrying a user name, currency and money amount.
/// </summary>
public class UpdateMoneyPokerModel : ActionBase{
    public UpdateMoneyPokerModel(){}
	public string userName{get;set;}
	public string currency{get;set;}
	public long money{get;set;}
}
