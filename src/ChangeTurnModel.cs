/// <summary>
/// Action message with the same AllData and DataPokerModel pair as ChageStateModel.
/// </summary>
public class ChangeTurnModel : ActionBase{
    public ChangeTurnModel(){}
	public AllData allData{get;set;}
	public DataPokerModel data{get;set;}
}
