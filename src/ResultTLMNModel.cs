/// <summary>
/// Class model
/// </summary>
public class ResultTLMNModel
{
    public ResultTLMNModel(){}

	public ActionResultTLMN[] actions{get;set;}
    public SummaryTLMN[] summary{get;set;}
}
/// <summary>
/// One result action from a source player to a target player, carrying its own nested summary
/// entries.
/// </summary>
public class ActionResultTLMN
{
    public ActionResultTLMN(){}
    public int numberCards{get;set;}
	public string description{get;set;}
	/// <summary>
	/// A string here, unlike the int moneyExchange in SummaryTLMN; parse it before doing
	/// arithmetic.
	/// </summary>
	public string moneyExchange{get;set;}
	public SummaryTLMN[] summary{get;set;}
    public int point{get;set;}
    public string targetPlayer{get;set;}
    public byte action{get;set;}
    public string sourcePlayer{get;set;}
}
/// <summary>
/// Per-player totals: points lost, summed points, money exchanged and the hand as raw bytes.
/// </summary>
public class SummaryTLMN
{
    public SummaryTLMN(){}

	public string userName{get;set;}
	public int pointLoss{get;set;}
	public int moneyExchange{get;set;}
	public int sumPoint{get;set;}
    public Sfs2X.Util.ByteArray hand{get;set;}
}
