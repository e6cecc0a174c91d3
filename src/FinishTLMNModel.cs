/// <summary>
/// Class model cho view
/// </summary>
public class FinishTLMNModel 
{
    public FinishTLMNModel(){}

	public string finishType{get;set;}
    public string thangTrangType{get;set;}
    /// <summary>
    /// Raw command byte, kept unconverted.
    /// </summary>
    public byte command{get; set;}
    public ResultTLMNModel result{get;set;}
    /// <summary>
    /// Array of names, kept alongside the single winner and loser strings below.
    /// </summary>
    public string[] winners{get;set;}
    public string winner{get;set;}
    public string loser{get;set;}
    public string gameType{get;set;}
    /// <summary>
    /// Uses the compact PlayerHandModel rather than PlayerModel.
    /// </summary>
    public PlayerHandModel lastPlayer{get;set;}
    public int time{get;set;}
    public string denBaoPlayer{get;set;}
	public Sfs2X.Util.ByteArray cards{get;set;}
}
