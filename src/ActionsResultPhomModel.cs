/// <summary>
/// Holds one result entry of a finished Phom game; GetActionFinish casts the integer action
/// straight to ActionFinishPhom without checking its range.
/// </summary>
public class ActionsResultPhomModel
{
	public ActionsResultPhomModel(){}

	public string description{get;set;}
	public long moneyExchange{get;set;}
	public int point{get;set;}
	public string targetPlayer{get;set;}
	public string sourcePlayer{get;set;}
	public int action{get;set;}
    public ActionFinishPhom GetActionFinish()
    {
        return (ActionFinishPhom)action;
    }
	public string  type{get;set;}
}
