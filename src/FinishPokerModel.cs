/// <summary>
/// Poker finish action carrying AllData plus DataPokerModel.
/// </summary>
public class FinishPokerModel : ActionBase
{
	public FinishPokerModel (){}
	public AllData allData { get; set;}
	public DataPokerModel data{get;set;}
}
