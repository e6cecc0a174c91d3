/// <summary>
/// Action message pairing table-wide AllData with a DataPokerModel payload.
/// </summary>
public class ChageStateModel : ActionBase{
	public ChageStateModel(){}
	public AllData allData{get;set;}
	public DataPokerModel data{get;set;}
}
