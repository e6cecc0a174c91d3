/// <summary>
/// One player's name and money exchange amount at game end.
/// </summary>
public class FinishPlayerModel
{
    public FinishPlayerModel(){}

	public string userName{get;set;}
	public long moneyExchange{get;set;}
}
