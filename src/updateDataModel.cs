/// <summary>
/// Poker data update pairing AllData, named alldata, with DataPokerModel.
/// </summary>
public class UpdateDataModel : ActionBase{
	public UpdateDataModel(){}
	public AllData alldata{get;set;}
	public DataPokerModel data{get;set;}
}
