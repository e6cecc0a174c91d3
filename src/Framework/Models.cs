public class ModelBase
{
    public ModelBase() { }
}

/// <summary>
/// A request or push: command and action say what it is, the public properties of a subclass
/// travel with them.
/// </summary>
public class ActionBase : ModelBase
{
    public ActionBase() { }
    public byte command { get; set; }
    public byte action { get; set; }
}

/// <summary>
/// Bet request: command 20 with action BET, for the logged-in user.
/// </summary>
public class PlayerBetXocDia : ActionBase
{
    public PlayerBetXocDia(long _money, byte _pot)
    {
        this.command = (byte)SupportedCommand.COMMAND_GAMEPLAY;
        this.action = (byte)ActionGPXocDia.BET;
        this.userName = Singleton<GameManager>.Instance.userInfo.username;
        this.money = _money;
        this.pot = _pot;
    }

    public string userName { get; set; }
    public long money { get; set; }
    public byte pot { get; set; }
}

/// <summary>
/// Banker request on one pot: command 20, cancelling the bets on it unless another action is
/// given.
/// </summary>
public class MasterCancelRequest : ActionBase
{
    public MasterCancelRequest(byte _pot, byte _action = (byte)ActionGPXocDia.MASTER_CANEL_BET)
    {
        this.command = (byte)SupportedCommand.COMMAND_GAMEPLAY;
        this.action = _action;
        this.pot = _pot;
    }

    public byte pot { get; set; }
}

/// <summary>
/// Asks the zone for the users in the lobby, to invite them.
/// </summary>
public class GetUserLobby : ActionBase
{
    public GetUserLobby()
    {
        this.command = (byte)SupportedCommand.COMMAND_GET_USER_LOBBY;
    }
}

public class MessageModel
{
    public MessageModel() { }
    public string msgid;
    public string from;
    public string to;
    public string subject;
    public string body;
    public System.DateTime created_time;
    public bool isRead;
}

public class HallRoomModel : ModelBase
{
    public HallRoomModel() { }
}

public class UiModel : ModelBase
{
    public UiModel() { }
    public UiItemModel[] UI { get; set; }
}

public class UiItemModel
{
    public UiItemModel() { }
    public string Name { get; set; }
    public string Source { get; set; }
}

public class Fields
{
    public class Cache
    {
        public const string IAP_CHECK_LIST = "IAP_CHECK_LIST";
    }
}
