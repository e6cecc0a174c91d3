/// <summary>
/// model
/// </summary>
public class UpdateHandModelPoker : ModelBase {
    public UpdateHandModelPoker(){}

	/// <summary>
	/// Holds the same four fields as UpdateHandModel, nested under data beside table-wide AllData.
	/// </summary>
	public DataUpdateHandPoker data { get; set; }
    public AllData allData { get; set; }
}
public class DataUpdateHandPoker
{
    public DataUpdateHandPoker()
    {
    }

	public PlayerHandModel[] players{get;set;}
	public int timeForAnimation{get;set;}
	public byte point{ get; set; }
	public Sfs2X.Util.ByteArray hand{get;set;}
}
