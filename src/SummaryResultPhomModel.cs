/// <summary>
/// Per-player Phom summary: points, rank, money exchange, display name and hand, read by
/// ResultsPhomModel.GetHandWithUserName.
/// </summary>
public class SummaryResultPhomModel
{
    public SummaryResultPhomModel(){}

	public string userName{get;set;}
	public int pointLoss{get;set;}
	public int rank{get;set;}
	public long moneyExchange{get;set;}
	public int sumPoint{get;set;}
    public string displayName{get; set;}
    public int point{get; set;}
	public Sfs2X.Util.ByteArray hand{get;set;}
}
