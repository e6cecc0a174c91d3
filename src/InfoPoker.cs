/// <summary>
/// A user name and money amount, the element type of Pots.info.
/// </summary>
public class InfoPoker {
	public InfoPoker () {}
	public string userName{ get; set;}
	public long money{ get; set; }
}
