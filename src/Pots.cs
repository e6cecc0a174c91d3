/// <summary>
/// One pot: its money, winning money, winner and contributor names, done flag and per-user
/// InfoPoker entries.
/// </summary>
public class Pots
{
    public Pots()
    {
    }

	public long winningMoney{get;set;}
	public string[] winners{get;set;}
    public byte id{get;set;}
	public long money{get;set;}
	public string[] contributors{get;set;}
	public bool isDone{ get; set; }
	public InfoPoker[] info { get; set; }

}
