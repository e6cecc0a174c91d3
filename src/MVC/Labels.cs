/// <summary>
/// Mailbox notifications.
/// </summary>
public class NotificationID
{
    /// <summary>
    /// Ids travel through Gate.sendNotification as uint, and a mediator reacts when its list holds
    /// the same value, so values must not repeat across these groups.
    /// </summary>
    public const uint GET_ONGOING_MESSAGE = 200;
    public const uint SHOW_ALLONMESSAGE = 201;
    public const uint SEND_MESSAGE = 202;
    public const uint ON_SEND_MESSAGE_RESPONSE = 203;
    public const uint GET_MESSAGE_DETAIL = 204;
    public const uint SHOW_MESSAGE_CONTENT = 205;
    public const uint GET_SENT_MESSAGE = 206;
    public const uint SHOW_ALLOUTMESSAGE = 207;
    /// <summary>
    /// These two are written in hex and lie outside the 200–207 run above.
    /// </summary>
    public const uint SHOW_MESSAGE_CONTENT1 = 0x166;
    public const uint DELETE_MESSAGE = 0x167;
}

/// <summary>
/// Each group below keeps its own hundred (1000s, 1100s, 1200s, 1300s), which keeps its ids apart
/// from the other groups and from the mailbox ones.
/// </summary>
public enum RoomNotificationLabel : uint
{
    ON_START_GAME = 1000,
    GAME_CONFIG = 1001,
    NEXT_TURN = 1002,
    ON_CHANGE_ROOM_BEGIN = 1003,
    CHANGE_VALUE_CHIP = 1004,
    UPDATE_POT_INFO = 1005,
    ON_SELECT_CHIP = 1006,
    ON_PLAYER_BETTING = 1007,
    ON_PLAYER_BETTING_CANCEL = 1008,
    ON_PLAYER_CANCEL_BETTING = 1009,
    ON_PLAYER_REBET = 1010,
    ON_USER_DOUBLE_BET = 1011,
    ON_USER_REQUEST_BANKER = 1012,
    ON_USER_REQUEST_SIT = 1013,
    ON_USER_REQUEST_UP = 1014,
    ON_USER_CANCEL_BETTING_BANKER = 1015,
    ON_USER_CANCEL_BETTING_MASTER = 1016,
    ON_CREATE_SIT_PLAYER = 1017,
    ON_REMOVE_PLAYER_EXIT = 1018,
    REFRESH_PLAYER_VIEW = 1019,
    SET_BANKER = 1020,
    ON_REMOVE_BANKER = 1021,
    SHOW_GAMERESULT = 1022,
    ATTACK_RESULT = 1023
}

public enum XocDiaNotificationLabel : uint
{
    SHOW_RESULT = 1100,
    CLOSE_RESULT = 1101,
    ADD_PLAYER_WAITTING = 1102,
    REMOVE_PLAYER_WAITTING = 1103,
    GET_PLAYER_WAITTING = 1104,
    ON_CANCEL_BUY_PORT = 1105,
    USER_BUY_POT = 1106
}

public enum ScenceLabelView : uint
{
    QUIT_ROOM = 1200,
    SELECT_RESULT_SCENE = 1201
}

namespace MVC.commands
{
    public enum CommandList : uint
    {
        MSG_SHOW_PLAYER_INFO = 1300,
        MSG_SHOW_NOTICE = 1301,
        MSG_PLAYER_UPDATE_TLMN = 1302
    }
}

namespace MVC.configs.views
{
    /// <summary>
    /// Ids in use elsewhere: 7, 17, 18, 20, 21, 25 and 40.
    /// </summary>
    public enum BaseMediatorId : uint
    {
        /// <summary>
        /// Mediator ids are keyed apart from notification ids, but Gate lets a second mediator with
        /// the same id replace the first, so this value must differ from the others in use.
        /// </summary>
        GamePlayXocDiaMediator = 50
    }
}
