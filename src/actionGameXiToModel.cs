/// <summary>
/// XiTo action with DataXiToModel and AllDataXiTo plus a user name and card byte; AllDataXiTo holds
/// players, call and total betting, a state byte and the current round.
/// </summary>
public class ActionGameXiToModel : ActionBase{
	public ActionGameXiToModel(){}
	public DataXiToModel data{get;set;}
	public AllDataXiTo allData{get;set;}
    public string userName{get;set;}
    public byte card{get;set;}

}
public class AllDataXiTo{
	public AllDataXiTo(){}
	public PlayerModel[] players{get;set;}
	public long callBetting{get;set;}
	public long totalBetting{get;set;}
	public byte gameState{get;set;}
    public byte currentRound{get;set;}
}
