/// <summary>
/// Action message: a user's bet of money on one pot id.
/// </summary>
public class PlayerBettingModel : ActionBase{
	public PlayerBettingModel(){}
	public string userName{get;set;}
	public byte pot{get;set;}
	public long money{get;set;}
}
