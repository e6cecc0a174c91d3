/*
 * Tests that play a table round against scripted server messages. Each test logs in as "an", loads
 * the table and reads Game.Sent once to discard what loading sent. Reading Sent consumes the
 * outbox, so each later read holds only what was sent since the previous one. Server pushes are
 * JSON strings keyed by a command number, and UI checks read text by object path. Dispose closes
 * dialogs, destroys the table and clears the static manager instance so no round state reaches the
 * next test.
 */
using System;
using Host;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests;

public class TableTests : IDisposable
{
    /// <summary>
    /// Bet values 100/500/1000 and ratios for pots 1 and 2. Two seated players are at slots 1 and
    /// 3, and the second has a display name. Pot 1 holds 300 from "an" and 500 from "binh", for 800
    /// in all.
    /// </summary>
    const string SNAPSHOT = "{\"command\":17,\"bettingValues\":[100,500,1000],\"potInfo\":[{\"id\":1,\"ratio\":2},{\"id\":2,\"ratio\":3}],"
        + "\"waitingPlayers\":[{\"userName\":\"cuong\",\"money\":5000}],\"players\":[{\"userName\":\"an\",\"money\":100000,\"slotIndex\":1},"
        + "{\"userName\":\"binh\",\"displayName\":\"Binh\",\"money\":20000,\"slotIndex\":3}],\"pots\":[{\"id\":1,\"info\":[{\"userName\":\"an\",\"money\":300},"
        + "{\"userName\":\"binh\",\"money\":500}]}],\"banker\":{\"userName\":\"dung\",\"money\":900000},\"gameState\":1,\"time\":15}";
    /// <summary>
    /// The round result: dice faces, winning pot 1 and a money change for "an".
    /// </summary>
    const string RESULT = "{\"command\":13,\"dices\":[1,0,1,1],\"potWin\":[1],\"players\":[{\"userName\":\"an\",\"moneyExchange\":200}]}";

    readonly GameObject table;

    public TableTests()
    {
        // The static instance is cleared first so loading builds a new manager rather than reusing
        // one from an earlier test.
        GamePlayBase<GamePlayXocDiaManager>._instance = null;
        Game.Login("an");
        Game.LoadTable();
        table = Game.Find("XocDia");
        Game.Sent();
    }

    public void Dispose()
    {
        Game.Close("ui_confirm");
        Game.Close("ui_message");
        UnityEngine.Object.Destroy(table);
        GamePlayBase<GamePlayXocDiaManager>._instance = null;
        Game.Settle();
    }

    /// <summary>
    /// Throws NullReferenceException when the path is not found, which fails the test.
    /// </summary>
    static string Text(string name) => Game.Find(name).GetComponent<Text>().text;

    static string Bet(string user, long money, int pot) =>
        "{\"command\":30,\"action\":1,\"userName\":\"" + user + "\",\"money\":" + money + ",\"pot\":" + pot + "}";

    /// <summary>
    /// The expected outgoing bet, always from "an", with the field order fixed because it is
    /// compared as a whole string.
    /// </summary>
    static string BetSent(long money, int pot) =>
        "gameplay {\"userName\":\"an\",\"money\":" + money + ",\"pot\":" + pot + ",\"command\":20,\"action\":1}";

    [Fact]
    public void TableShowsSnapshotSendsBetsAddsPushesAndQuits()
    {
        Game.Push(SNAPSHOT);
        Game.Click("btnWaitting");
        // 1000 is expected in short form as "1K".
        Assert.Equal(new[] { "100", "500", "1K" }, new[] { Text("btnChip0/txtMoney"), Text("btnChip1/txtMoney"), Text("btnChip2/txtMoney") });
        Assert.Equal(new[] { "x2", "x3" }, new[] { Text("txtRatio1"), Text("txtRatio2") });
        Assert.Equal(new[] { "an", "Binh" }, new[] { Text("Side_1/txtName"), Text("Side_3/txtName") });
        Assert.Equal("cuong", Text("txtWaitting"));
        Assert.Equal("dung", Text("bankerView/view/txtName"));
        Assert.Equal("Trạng thái: 1", Text("txtState"));

        Game.Click("btnChip1");
        Game.Click("btnPot2");
        // Chip 1 picks 500 and pot 2 then sends exactly one bet of 500 on that pot.
        Assert.Equal(new[] { BetSent(500, 2) }, Game.Sent());

        Game.Push("{\"command\":30,\"action\":4}");
        Game.Push(Bet("an", 500, 2));
        Game.Push(Bet("an", 100, 2));
        Game.Push(Bet("binh", 1000, 2));
        Assert.Equal("600", Text("txtOwn2"));
        // Own bets are 500 + 100 = 600, and the pot total adds binh's 1000 to give 1600, shown as
        // "1.6K".
        Assert.Equal("1.6K", Text("txtTotal2"));

        // Cleared so the later check proves that confirming the quit loaded Hall.
        Application.loadedLevelName = "";
        Game.Click("btnQuit");
        Assert.NotNull(Game.Find("ui_confirm"));
        // Quit only asks for confirmation, and nothing is sent until OK.
        Assert.Empty(Game.Sent());
        Game.Click("ui_confirm/btnOK");
        Assert.Equal(new[] { "LeaveRoom" }, Game.Sent());
        Assert.Equal("Hall", Application.loadedLevelName);
        Assert.Null(Game.Find("XocDia"));
        Assert.NotNull(Game.Find("Hall/user_info"));
    }

    // Only the user's own bets count, from the snapshot (a second one replaces them) and from
    // pushes, added per pot; the result makes them the history that rebet sends, and a round without bets leaves none.
    [Fact]
    public void RebetSendsLastRoundsOwnBets()
    {
        Game.Push(SNAPSHOT);
        // The second snapshot replaces the first, so pot 1 stays at 300 rather than 600. Pot 2
        // becomes 100 + 50 = 150, and binh's 700 is ignored.
        Game.Push(SNAPSHOT);
        Game.Push(Bet("an", 100, 2));
        Game.Push(Bet("an", 50, 2));
        Game.Push(Bet("binh", 700, 2));
        Game.Click("btnRebet");
        // Before any result there is no history, so rebet sends nothing.
        Assert.Empty(Game.Sent());

        Game.Push(RESULT);
        // The four dice are shown joined by single spaces.
        Assert.Equal("1 0 1 1", Text("txtDice"));
        Game.Click("btnRebet");
        Assert.Equal(new[] { BetSent(300, 1), BetSent(150, 2) }, Game.Sent());

        Game.Push(RESULT);
        Game.Click("btnRebet");
        Assert.Empty(Game.Sent());
    }

    // A player's cancel (2) or the banker's (5) takes back every pot of that player.
    [Theory]
    [InlineData(2, "an", false, "500")]
    [InlineData(5, "an", false, "500")]
    [InlineData(2, "binh", true, "300")]
    public void CancelClearsOnlyThatPlayersBets(int action, string user, bool kept, string total)
    {
        Game.Push(SNAPSHOT);
        Game.Push(Bet("an", 200, 2));
        Game.Push("{\"command\":30,\"action\":" + action + ",\"userName\":\"" + user + "\",\"pot\":2}");
        // Cancelling "an" removes the snapshot's 300 from pot 1, leaving 800 − 300 = 500.
        // Cancelling binh leaves own 300 and total 800 − 500 = 300.
        Assert.Equal(kept ? "300" : "0", Text("txtOwn1"));
        Assert.Equal(total, Text("txtTotal1"));
        Game.Push(RESULT);
        Game.Click("btnRebet");
        // When kept, rebet resends pot 1 (300) and pot 2 (200). A cancel for "an" naming pot 2
        // also emptied pot 1, so nothing is sent.
        Assert.Equal(kept ? 2 : 0, Game.Sent().Count);
    }

    // Seats are Side_1 to Side_9; another slot has no side, the push is dropped and the queue goes on.
    [Theory]
    [InlineData(9, true)]
    [InlineData(10, false)]
    public void PlayerSitsOnlyOnSidesOneToNine(int slot, bool seated)
    {
        Game.Push(SNAPSHOT);
        Game.Push("{\"command\":15,\"player\":{\"userName\":\"em\",\"money\":8000,\"slotIndex\":" + slot + "}}");
        Game.Push(Bet("an", 100, 2));
        Assert.Equal(seated, Game.Screen().Contains("txtName \"em\""));
        // The bet pushed after a dropped seat push still lands, showing the queue kept going.
        Assert.Equal("100", Text("txtOwn2"));
    }

    [Fact]
    public void SeatsWaitingListAndBankerFollowPushes()
    {
        Game.Push(SNAPSHOT);
        Game.Click("btnWaitting");
        Game.Push("{\"command\":18,\"player\":{\"userName\":\"giang\",\"money\":7000}}");
        // Waiting names are listed one per line in arrival order.
        Assert.Equal("cuong\ngiang", Text("txtWaitting"));
        Game.Push("{\"command\":15,\"player\":{\"userName\":\"cuong\",\"money\":5000,\"slotIndex\":4}}");
        Assert.Equal("cuong", Text("Side_4/txtName"));
        Game.Push("{\"command\":19,\"player\":\"giang\"}");
        // Seating cuong took him off the list, so removing giang by name leaves it empty.
        Assert.Equal("", Text("txtWaitting"));
        Game.Push("{\"command\":16,\"player\":{\"userName\":\"cuong\"}}");
        Assert.Null(Game.Find("Side_4"));

        Game.Push("{\"command\":30,\"action\":7,\"player\":\"dung\"}");
        // Banker action 7 removes the banker view entirely.
        Assert.Null(Game.Find("bankerView/view"));
        Game.Click("btnRequestBanker");
        Assert.Equal(new[] { "gameplay {\"command\":20,\"action\":9}" }, Game.Sent());
        Game.Push("{\"command\":30,\"action\":3,\"banker\":\"binh\"}");
        // The new banker is shown by display name, "Binh", not by user name.
        Assert.Equal("Binh", Text("bankerView/view/txtName"));
    }

    // Everyone sees the message; only the kicked user leaves.
    [Theory]
    [InlineData("an", new[] { "LeaveRoom" })]
    [InlineData("binh", new string[0])]
    public void KickShowsMessageAndSendsOnlyKickedUserOut(string user, string[] sent)
    {
        Game.Push(SNAPSHOT);
        Game.Push("{\"command\":21,\"userName\":\"" + user + "\",\"msg\":\"Bị mời ra\"}");
        Assert.Equal("Bị mời ra", Text("ui_message/txtMessage"));
        Assert.Equal(sent, Game.Sent());
    }
}
