/// <summary>
/// Pot description: id, betting, ratio, and pots and path as raw ByteArrays.
/// </summary>
public class PotInforModel{
	public PotInforModel(){}
	public byte id{get;set;}
     public long betting{get;set;}
	public int ratio{get;set;}
	public Sfs2X.Util.ByteArray pots{get;set;}
	public Sfs2X.Util.ByteArray path{get;set;}
}
