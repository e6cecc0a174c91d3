/*
 * Checks the Phom model helpers that turn raw codes and lists into enums and lookups. These cover
 * game-state codes given as bytes or strings, player and in-turn state codes, and searches over a
 * table's players and a result's actions and hands. The helpers Cards, P, Table and A build models
 * from space-separated byte strings and named players. A null string stands for an absent card
 * list.
 */
using Sfs2X.Util;
using Xunit;
using static InTurnStatePhom;
using static PhomGameState;
using static StatePlayerPhom;

namespace Tests;

public class PhomRulesTests
{
    /// <summary>
    /// Codes 0 and 4 both map to PGS_NONE. The three models agree on every code from 0 to 7,
    /// although the refresh model receives the code as a string.
    /// </summary>
    [Theory]
    [InlineData(0, PGS_NONE)]
    [InlineData(1, PGS_WAIT_FOR_PLAYER)]
    [InlineData(2, PGS_WAIT_FOR_DEALING)]
    [InlineData(3, PGS_DEALING)]
    [InlineData(4, PGS_NONE)]
    [InlineData(5, PGS_PLAYING)]
    [InlineData(6, PGS_FINALIZING)]
    [InlineData(7, PGS_FINISH)]
    public void GameStateCodesAgree(int code, PhomGameState expected)
    {
        Assert.Equal(expected, new AllDataPhomModel { gameState = (byte)code }.GetGameState());
        Assert.Equal(expected, new DataPhomModel { gameState = (byte)code }.GetGameState());
        Assert.Equal(expected, new RefreshGamePhomModel { gameState = code.ToString() }.GetPhomState());
    }

    /// <summary>
    /// The refresh model also accepts state names. "dealing" is not one of them, so it maps to
    /// PGS_NONE.
    /// </summary>
    [Theory]
    [InlineData("waitingForPlayer", PGS_WAIT_FOR_PLAYER)]
    [InlineData("waitingDealing", PGS_WAIT_FOR_DEALING)]
    [InlineData("playing", PGS_PLAYING)]
    [InlineData("finalizing", PGS_FINALIZING)]
    [InlineData("finish", PGS_FINISH)]
    [InlineData("dealing", PGS_NONE)]
    public void RefreshStateNames(string name, PhomGameState expected) =>
        Assert.Equal(expected, new RefreshGamePhomModel { gameState = name }.GetPhomState());

    /// <summary>
    /// Code 6 is the last case and maps to SPP_None.
    /// </summary>
    [Theory]
    [InlineData(0, SPP_Waiting)]
    [InlineData(1, SPP_Ready)]
    [InlineData(2, SPP_InTurn)]
    [InlineData(3, SPP_OutTurn)]
    [InlineData(4, SPP_WaitForTurn)]
    [InlineData(5, SPP_Finish)]
    [InlineData(6, SPP_None)]
    public void PlayerState(int code, StatePlayerPhom expected) =>
        Assert.Equal(expected, new PlayerPhomModel { state = (byte)code }.GetState());

    /// <summary>
    /// Code 4 is the last case and maps to ITSP_None.
    /// </summary>
    [Theory]
    [InlineData(0, ITSP_PickOrTakeCard)]
    [InlineData(1, ITSP_Discard)]
    [InlineData(2, ITSP_ShowOff)]
    [InlineData(3, ITSP_Sent)]
    [InlineData(4, ITSP_None)]
    public void InTurnState(int code, InTurnStatePhom expected) =>
        Assert.Equal(expected, new PlayerPhomModel { inTurnState = (byte)code }.GetInTurnState());

    /// <summary>
    /// Splitting drops empty entries, so "" gives an empty ByteArray while null stays null. For
    /// example, "4 9" becomes the bytes 4 and 9.
    /// </summary>
    static ByteArray Cards(string list) => list == null ? null :
        new ByteArray(System.Array.ConvertAll(list.Split(' ', System.StringSplitOptions.RemoveEmptyEntries), byte.Parse));

    static PlayerPhomModel P(string name, int rank, string picked = null, string taken = null, DataPhomModel inTurn = null) =>
        new PlayerPhomModel { userName = name, rank = rank, pickedCards = Cards(picked), takenCards = Cards(taken), inTurnData = inTurn };

    static UpdateGamePhomModel Table(params PlayerPhomModel[] players) =>
        new UpdateGamePhomModel { allData = new AllDataPhomModel { players = players } };

    /// <summary>
    /// With no picked lists at all, the result is 52. ann's empty list is passed over and bob's "4
    /// 9" gives 9, its last byte. When ann holds "7", her list is used instead of bob's.
    /// </summary>
    [Theory]
    [InlineData(null, "", 52)]
    [InlineData("", "4 9", 9)]
    [InlineData("7", "4 9", 7)]
    public void PickCardCurIsLastPickOfFirstPickingPlayer(string first, string second, int expected) =>
        Assert.Equal(expected, Table(P("ann", 1, first), P("bob", 2, second)).GetPickCardCur());

    /// <summary>
    /// Both players have rank 1 and ann comes first, so ann is returned. No player has rank 3,
    /// which gives null.
    /// </summary>
    [Theory]
    [InlineData(1, "ann")]
    [InlineData(3, null)]
    public void UserNameWithRankIsFirstMatch(int rank, string expected) =>
        Assert.Equal(expected, Table(P("ann", 1), P("bob", 1)).allData.GetUserNameWithRank(rank));

    /// <summary>
    /// Names are matched case-sensitively, so "Ann" finds nothing. bob's taken list is empty, yet
    /// the expected taken bytes are null. bob's in-turn card is 6, and ann, who has no in-turn
    /// data, yields -1.
    /// </summary>
    [Theory]
    [InlineData("ann", true, "3 4", -1)]
    [InlineData("bob", true, null, 6)]
    [InlineData("Ann", false, null, -1)]
    public void TableLookupsByName(string name, bool found, string taken, int inTurnCard)
    {
        UpdateGamePhomModel m = Table(P("ann", 1, taken: "3 4"), P("bob", 2, taken: "", inTurn: new DataPhomModel { card = 6 }), P("cat", 3, inTurn: new DataPhomModel()));
        Assert.Equal(found, m.allData.GetPlayerModel(name) != null);
        Assert.Equal(Cards(taken)?.Bytes, m.GetTakeCardsWithName(name));
        Assert.Equal(inTurnCard, m.GetDataInTurnWithUserName(name)?.card ?? -1);
    }

    static ActionsResultPhomModel A(string source, int action, string description) =>
        new ActionsResultPhomModel { sourcePlayer = source, action = action, description = description };

    /// <summary>
    /// ann has two actions, and both lookups return the first one: action 3, described "first".
    /// bob's action 0 is found as well. For "Ann", the hand is null, the action is 0 and the
    /// description is null.
    /// </summary>
    [Theory]
    [InlineData("ann", "1 2", 3, "first")]
    [InlineData("bob", "5", 0, "zero")]
    [InlineData("Ann", null, 0, null)]
    public void ResultLookupsByName(string name, string hand, int action, string description)
    {
        var m = new ResultsPhomModel { actions = new[] { A("ann", 3, "first"), A("bob", 0, "zero"), A("ann", 5, "second") },
            summary = new[] { new SummaryResultPhomModel { userName = "ann", hand = Cards("1 2") }, new SummaryResultPhomModel { userName = "bob", hand = Cards("5") } } };
        Assert.Equal(Cards(hand)?.Bytes, m.GetHandWithUserName(name)?.Bytes);
        Assert.Equal((ActionFinishPhom)action, m.GetActionWithName(name));
        Assert.Equal(description, m.GetActionWithUserName(name)?.description);
    }
}
