/// <summary>
/// TaiXiu finish message: per-currency player results split into XU and IP, a time, and dice and
/// winning pots as raw ByteArrays.
/// </summary>
public class FinishTaiXiuModel : ModelBase{
    public FinishTaiXiuModel(){}    
    public FinishPlayerTaiXiuModel player{get;set;}
	public long time {get;set;}
	public Sfs2X.Util.ByteArray dices{get;set;}
	public Sfs2X.Util.ByteArray potWin{get;set;}
}
public class FinishPlayerTaiXiuModel
{
    public FinishPlayerTaiXiuModel()
    {
    }

	public FinishPlayerModel XU{get;set;}
	public FinishPlayerModel IP{get;set;}
}
