/// <summary>
/// Wraps the toPlayer PlayerHandModel of a turn message.
/// </summary>
public class TurnModel {
    public TurnModel(){}    

	public PlayerHandModel toPlayer{get;set;}
}
