/// <summary>
/// XocDia table update: per-pot bets as potBetInfo, each listing userBetInfo entries with a
/// disabled flag, pot ratios in pot, seated and waiting players, banker, bet values, betting and
/// currency. RefreshXocDiaModel extends it with a state byte.
/// </summary>
public class UpdateGPXocDiaModel : ModelBase{
    public UpdateGPXocDiaModel(){}    
    public potBetInfo[] pots {get;set;}
	public PlayerModel[] waitingPlayers{get;set;}
	public PlayerModel[] players {get;set;}
	public long[] bettingValues{get;set;}
	public pot[] potInfo{get;set;}
	public PlayerModel banker{get;set;}
	public long betting {get;set;}
	public string currency{get;set;}
}
public class pot{
    public pot(){}
	public byte ratio{get;set;}
	public byte id{get;set;}
}
public class potBetInfo{
    public potBetInfo(){}
	public userBetInfo[] info{get;set;}
	public byte id{get;set;}
	public bool isDisabled{get;set;}
}
public class userBetInfo
{
    public userBetInfo(){}
	public string userName {get;set;}
	public long money {get;set;}
}
