/*
 * Plain data shapes with public parameterless constructors, settable properties and no behavior.
 * EventModel describes one event with a DateTime creation time. The others nest into result
 * records: FinishGamePlayBaCayModel holds ResultBaCayModel and PlayerHandBaCayModel arrays,
 * ResultMauBinhModel wraps a ResultMauBinhDeTailModel of ActionResultMauBinh and SummaryMauBinh
 * arrays, and SoSanhChiModel pairs ActionSoSanhChi with CardSoSanhChi arrays. Hands are held as
 * Sfs2X ByteArray values.
 */
using UnityEngine;

using System;

using Sfs2X.Util;
using Utility;
public class EventModel
{
    public EventModel() { }
    public string event_id { get; set; }
    public string subject { get; set; }
    public string content { get; set; }
    public string event_type { get; set; }
    public DateTime created_time { get; set; }
}

public class FinishGamePlayBaCayModel
{
    public FinishGamePlayBaCayModel()
    {
    }

    /// <summary>
    /// Arrays stay null until assigned; nothing here creates them.
    /// </summary>
    public ResultBaCayModel[] bettings { get; set; }

    public PlayerHandBaCayModel[] players { get; set; }

    /// <summary>
    /// time is an int here but a long in ResultMauBinhModel and SoSanhChiModel.
    /// </summary>
    public int time { get; set; }
    public byte gameType { get; set; }
}

public class PlayerHandBaCayModel
{
    public PlayerHandBaCayModel()
    {
    }

    public String userName { get; set; }

    /// <summary>
    /// A long here and in SummaryMauBinh, but a string in ActionResultMauBinh and ActionSoSanhChi,
    /// so the two kinds cannot be added without a conversion.
    /// </summary>
    public long moneyExchange { get; set; }

    public int point { get; set; }

    public String displayName { get; set; }

    /// <summary>
    /// Hand bytes as an Sfs2X ByteArray, the same type used by CardSoSanhChi and SummaryMauBinh.
    /// </summary>
    public ByteArray hand { get; set; }
}

public class ResultBaCayModel
{
    public ResultBaCayModel()
    {
    }

    public long moneyExchange { get; set; }

    public String targetPlayer { get; set; }

    public String sourcePlayer { get; set; }

    public String winner { get; set; }

    public byte bettingType { get; set; }
}

public class ActionResultMauBinh
{
    public ActionResultMauBinh()
    {
    }

    public String description { get; set; }

    public String moneyExchange { get; set; }

    public int point { get; set; }

    public String targetPlayer { get; set; }

    public byte action { get; set; }

    public String sourcePlayer { get; set; }

    public String type { get; set; }
}

public class CardSoSanhChi
{
    public CardSoSanhChi()
    {
    }

    public String userName { get; set; }

    public String type { get; set; }

    public ByteArray hand { get; set; }
}

public class ResultMauBinhModel
{
    public ResultMauBinhModel()
    {
    }


    public ResultMauBinhDeTailModel result { get; set; }

    public long time { get; set; }
}

public class ResultMauBinhDeTailModel
{
    public ResultMauBinhDeTailModel()
    {
    }

    /// <summary>
    /// Actions and summary are separate arrays; nothing here links an action to its summary entry
    /// except the player name fields.
    /// </summary>
    public ActionResultMauBinh[] actions { get; set; }

    public SummaryMauBinh[] summary { get; set; }
}

public class SoSanhChiModel
{
    public SoSanhChiModel()
    {
    }


    public ActionSoSanhChi[] actions { get; set; }

    public CardSoSanhChi[] players { get; set; }

    public long time { get; set; }
}

public class ActionSoSanhChi
{
    public ActionSoSanhChi()
    {
    }


    public bool isSapHam { get; set; }

    public string description { get; set; }

    public string moneyExchange { get; set; }

    public int point { get; set; }

    public string targetPlayer { get; set; }

    public byte action { get; set; }

    public string sourcePlayer { get; set; }

    public string type { get; set; }
}

public class SummaryMauBinh
{
    public SummaryMauBinh()
    {
    }

    public bool isBinhLung { get; set; }

    public String userName { get; set; }

    public bool isThangTrang { get; set; }

    public long moneyExchange { get; set; }

    public int sumPoint { get; set; }

    public String targetPlayer { get; set; }

    public byte action { get; set; }

    public String sourcePlayer { get; set; }

    public String type { get; set; }

    public ByteArray hand { get; set; }
}
