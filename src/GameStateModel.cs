/// <summary>
/// Game state update: action, result, animation time, time, and dice as a raw ByteArray.
/// </summary>
public class GameStateModel
{
	public GameStateModel(){}
	public byte gameState{get;set;}
	public byte action{get;set;}
	public int result{ get; set; }
	public long timeForAnimation {get;set;}
	public long time{get;set;}
	public Sfs2X.Util.ByteArray dices{get;set;}
}
