/// <summary>
/// Phom results as parallel action and summary arrays with name lookups. Each lookup scans linearly
/// and returns the first exact, case-sensitive match; a miss gives null or AFP_None, and a null
/// array throws NullReferenceException.
/// </summary>
public class ResultsPhomModel
{
    public ResultsPhomModel(){}

	public ActionsResultPhomModel[] actions{get;set;}
	public SummaryResultPhomModel[] summary { get; set; }
  	public Sfs2X.Util.ByteArray GetHandWithUserName (string UserName)
	{
		foreach (SummaryResultPhomModel item in summary) {
			if (UserName == item.userName) {
				return item.hand;
			}
		}
		return null;
	}

	/// <summary>
	/// Matches sourcePlayer only, so a player who appears only as targetPlayer gets AFP_None.
	/// </summary>
	public ActionFinishPhom GetActionWithName (string Name)
	{
		foreach (ActionsResultPhomModel item in actions) {
			if (item.sourcePlayer == Name) {
				return item.GetActionFinish();
			}
		}
		return ActionFinishPhom.AFP_None;
	}

    /// <summary>
    /// Same sourcePlayer match as GetActionWithName, but returns the whole entry.
    /// </summary>
    public ActionsResultPhomModel GetActionWithUserName(string UserName){
        foreach (ActionsResultPhomModel item in actions)
        {
            if (UserName == item.sourcePlayer)
            {
                return item;
            }
        }
        return null;
    }
}
