/// <summary>
/// Xoc Dia actions. BET, CANCEL_BET and BY_POT carry the numbers the request models send (1, 2
/// and 11); the push handlers are keyed by the others, so every value is distinct.
/// </summary>
public enum ActionGPXocDia : byte
{
    BET = 1,
    CANCEL_BET = 2,
    SET_MASTER = 3,
    TURN_MASTER = 4,
    MASTER_CANEL_BET = 5,
    CHANGE_STATE = 6,
    CANCEL_MASTER = 7,
    SELL_POT = 8,
    REQUEST_BANKER = 9,
    SIT = 10,
    BY_POT = 11,
    GET_CARD = 12,
    OPEN_CARD = 13,
    MESSAGE = 14,
    PLAYER_SIT = 15,
    PLAYER_EXIT = 16,
    UPDATE_GAME = 17,
    ADD_PLAYER_WAITTING = 18,
    REMOVE_PLAYER_WAITTING = 19,
    KICK = 21
}

/// <summary>
/// A TURN push carries its own action under "action".
/// </summary>
public enum EGPCommandXocDia : byte
{
    TURN = 30
}

public enum SupportedCommand : byte
{
    COMMAND_GET_USER_LOBBY = 5,
    COMMAND_GAMEPLAY = 20
}

public enum ESide
{
    None,
    Side_1,
    Side_2,
    Side_3,
    Side_4,
    Side_5,
    Side_6,
    Side_7,
    Side_8,
    Side_9
}

public enum ESceneName
{
    Hall,
    Lobby
}

public enum EGame
{
    TLMN
}

public enum eDialogSureType
{
    eQuitRoom,
    eXoaMail
}

public enum SocialType
{
    None,
    Facebook,
    Google
}

public enum CardFace
{
    FaceDown,
    FaceUp
}

public enum PlatformEnum
{
    iplay
}

public enum GallaryEnum
{
    JPEG
}

public enum PhomGameState
{
    PGS_NONE,
    PGS_WAIT_FOR_PLAYER,
    PGS_WAIT_FOR_DEALING,
    PGS_DEALING,
    PGS_PLAYING,
    PGS_FINALIZING,
    PGS_FINISH
}

public enum StatePlayerPhom
{
    SPP_Waiting,
    SPP_Ready,
    SPP_InTurn,
    SPP_OutTurn,
    SPP_WaitForTurn,
    SPP_Finish,
    SPP_None
}

public enum InTurnStatePhom
{
    ITSP_PickOrTakeCard,
    ITSP_Discard,
    ITSP_ShowOff,
    ITSP_Sent,
    ITSP_None
}

public enum ActionFinishPhom
{
    AFP_None = 0
}

public enum EnumTypeXito : byte
{
    TO = 1,
    TGT = 2,
    TO_1_2 = 3,
    TO_1_4 = 4,
    TOX2 = 5,
    UPBO = 6,
    THEO = 7,
    NHUONG = 8
}
