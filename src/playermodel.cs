/// <summary>
/// Player-related messages and records: an in-game text message with display and message type
/// bytes, a player-joined wrapper, the compact PlayerHandModel, and the full PlayerModel that TLMN,
/// poker, XiTo and XocDia payloads all share.
/// </summary>
public class MessageInGameModel : ModelBase{
    public MessageInGameModel(){}    
    public string content{get;set;}
    public byte display_type{get;set;}
    public byte message_type{get;set;}
}
public class PlayerAddModel : ModelBase{
    public PlayerAddModel(){}    
    /// <summary>
    /// Uses the shared PlayerModel, while PlayerPhomAddModel wraps the Phom player type.
    /// </summary>
    public PlayerModel player{get;set;}
}
public class PlayerHandModel
{
    public PlayerHandModel(){}

	public string userName{get;set;}
	/// <summary>
	/// State and slot stay raw bytes here, with no enum conversion like PlayerPhomModel.GetState.
	/// </summary>
	public byte state{get;set;}
	public byte slot{get;set;}
	public int handSize{get;set;}
	public long money{get;set;}
    //TLMN
    public byte type{get;set;}
}
public class PlayerModel {
    public PlayerModel(){}
    public string userName{get;set;}
    public byte state{get;set;}
    public byte slot{get;set;}
    public long money{get;set;}
    public bool isMaster{get;set;}
    public bool isBanker{get;set;}
    /// <summary>
    /// An int here, where PlayerPhomModel stores handSize as a byte.
    /// </summary>
    public int handSize{get;set;}
	public int slotIndex{get;set;}
    public string avatar{get;set;}
	public bool isBaoSam { get; set;}

    public string displayName{get; set;} //Hiển thị tên người chơi
    public byte type{get;set;}

    //Number for game Poker
    public long minBetting{get;set;}
    public long maxBetting{get;set;}
    public byte lastAction{get;set;}
    public byte lastActionRound{get;set;}//Xito
    /// <summary>
    /// These three fields arrive as raw ByteArrays and are kept unconverted in this model.
    /// </summary>
    public Sfs2X.Util.ByteArray cards{get;set;}
    public Sfs2X.Util.ByteArray publicCards{get;set;}
    public Sfs2X.Util.ByteArray allowedActions{get; set;}
}
