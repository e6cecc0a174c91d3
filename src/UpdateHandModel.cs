  /// <summary>
 /// model
 /// </summary>
public class UpdateHandModel : ModelBase {
    public UpdateHandModel(){}

	/// <summary>
	/// Per-player hand info using the compact PlayerHandModel.
	/// </summary>
	public PlayerHandModel[] players { get; set; }
    public int timeForAnimation{get;set;}
	public byte point{ get; set; }
	/// <summary>
	/// Raw card bytes; DataUpdateHandPoker repeats these four fields for poker.
	/// </summary>
	public Sfs2X.Util.ByteArray hand{get;set;}
}
