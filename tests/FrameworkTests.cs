/*
 * Exercises the client's helpers and frameworks on top of the engine stubs: money and text
 * formatting in Utility.Convert, the JSON decoder, SFSDataModelFactory filling models from
 * SFSObject trees and JSON text, Gate's mediator dispatch, the GamePlayBase command queue,
 * outgoing extension requests and ServerWeb's signed GET calls. Many tests touch shared singletons
 * (Gate.instance, Singleton<GameManager>, NetworkEngine.sfs, the game instances), so fixtures
 * reset them in constructors, Dispose or finally blocks, and the assembly attribute turns off
 * parallel test runs. Engine.RunFrames and Engine.RunUntilIdle move the stubbed frame loop
 * forward, so queued commands, tweens and web replies only take effect after they are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.interfaces;
using Sfs2X.Core;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using Sfs2X.Util;
using UnityEngine;
using Utility.Extension;
using Xunit;

namespace Tests;

public class ConvertTests
{
    /// <summary>
    /// A long gains thousands separators, a numeric string keeps its fraction, and text that is not
    /// a number comes back unchanged.
    /// </summary>
    [Theory]
    [InlineData(1234567L, "1,234,567")]
    [InlineData("1234567.5", "1,234,567.5")]
    [InlineData("abc", "abc")]
    public void Chip(object money, string expected) => Assert.Equal(expected, Utility.Convert.Chip(money));

    /// <summary>
    /// 1500 gives 1.5K; 1239999 is 1.239999M and is expected as 1.23M, so the digits are cut after
    /// two decimals rather than rounded up to 1.24M.
    /// </summary>
    [Theory]
    [InlineData(999L, "999")]
    [InlineData(1500L, "1.5K")]
    [InlineData(1239999L, "1.23M")]
    public void ChipToK(long money, string expected) => Assert.Equal(expected, Utility.Convert.ChipToK(money));

    /// <summary>
    /// With the vi-VN culture the day comes first, so 05/03/2024 is 5 March, not 3 May.
    /// </summary>
    [Fact]
    public void StringToTimeReadsDayFirst() =>
        Assert.Equal(new DateTime(2024, 3, 5, 14, 30, 0), Utility.Convert.StringToTime("05/03/2024 14:30:00", "vi-VN"));

    /// <summary>
    /// The expected value is the MD5 of "abc" written as 32 lowercase hex digits.
    /// </summary>
    [Fact]
    public void Md5SumIsLowerCaseHex() => Assert.Equal("900150983cd24fb0d6963f7d28e17f72", Utility.Convert.Md5Sum("abc"));

    /// <summary>
    /// The leading ? is dropped, values stay percent-encoded (x%20y is not decoded), and a key
    /// without = maps to an empty string.
    /// </summary>
    [Fact]
    public void ParseQueryStringHelperSplitsPairs() =>
        Assert.Equal(new Dictionary<string, string> { { "a", "1" }, { "b", "x%20y" }, { "c", "" } }, Utility.Convert.ParseQueryStringHelper("?a=1&b=x%20y&c"));

    // ServerWeb takes the throw to mean a multipart upload.
    [Theory]
    [InlineData("a=1&=2")]
    [InlineData("--b\r\nContent-Disposition: form-data; name=\"username\"\r\n\r\nalice\r\n--b--")]
    public void ParseQueryStringHelperThrowsOnOtherBodies(string body) =>
        Assert.Throws<FormatException>(() => Utility.Convert.ParseQueryStringHelper(body));

    /// <summary>
    /// Renames both currencies in the shared ClientSetting; the static call and the string
    /// extension must give the same text, and IPhone keeps its IP, so only the standalone tokens Xu
    /// and IP are replaced.
    /// </summary>
    [Fact]
    public void ChangeTextToCurrentMoneyIsOneLogicUnderTwoNames()
    {
        ClientSetting stt = Singleton<GameManager>.Instance.stt;
        stt.currentNameXu = "Gold";
        stt.currentNameIP = "Ruby";
        try
        {
            Assert.Equal("10 Gold, 5 Ruby, IPhone", Utility.Convert.ChangeTextToCurrentMoney("10 Xu, 5 IP, IPhone"));
            Assert.Equal("10 Gold, 5 Ruby, IPhone", "10 Xu, 5 IP, IPhone".ChangeTextToCurrentMoney());
        }
        finally
        {
            // A fresh ClientSetting goes back into the shared GameManager so later tests don't see
            // Gold and Ruby.
            Singleton<GameManager>.Instance.stt = new ClientSetting();
        }
    }
}

public class JsonTests
{
    [Fact]
    public void DecodesTablesListsNumbersAndBools()
    {
        var doc = (Hashtable)JSON.JsonDecode("{\"a\": [1, -2.5, 3000000000, \"x\\\"\\u0041\", null], \"isRead\": true}");
        Assert.Equal(new ArrayList { 1, -2.5, 3000000000L, "x\"A", null }, (ArrayList)doc["a"]);
        Assert.True((bool)doc["isRead"]);
    }

    /// <summary>
    /// Null input, an unclosed object or array, a missing colon, trailing text and a misspelled
    /// literal are all expected to give null rather than throw.
    /// </summary>
    [Theory]
    [InlineData(null)]
    [InlineData("{")]
    [InlineData("[1,")]
    [InlineData("{\"a\" 1}")]
    [InlineData("{\"a\":1} x")]
    [InlineData("tru")]
    public void BadTextGivesNull(string text) => Assert.Null(JSON.JsonDecode(text));
}

public class FactoryTests
{
    /// <summary>
    /// Builds an SFSObject and lets the lambda fill it, so nested payloads read inline.
    /// </summary>
    static SFSObject Obj(Action<SFSObject> fill)
    {
        SFSObject o = SFSObject.NewInstance();
        fill(o);
        return o;
    }

    /// <summary>
    /// SFSObjects are added as objects; anything else is cast to byte[] and wrapped in a ByteArray,
    /// so any other type throws InvalidCastException.
    /// </summary>
    static SFSArray Arr(params object[] items)
    {
        SFSArray a = SFSArray.NewInstance();
        foreach (object o in items)
            if (o is SFSObject) a.AddSFSObject((SFSObject)o); else a.AddByteArray(new ByteArray((byte[])o));
        return a;
    }

    [Fact]
    public void XocDiaPushFillsNestedModelsAndArrays()
    {
        // The payload nests pots that carry their own info arrays, a long array, a banker object
        // holding a byte array, and an unknown key that must not stop the model from being filled.
        SFSObject pot = Obj(o => { o.PutByte("id", 2);
            o.PutSFSArray("info", Arr(Obj(i => { i.PutUtfString("userName", "bob"); i.PutLong("money", 300); }))); });
        var m = SFSDataModelFactory.CreateDataModel<UpdateGPXocDiaModel>(Obj(o =>
        {
            o.PutSFSArray("pots", Arr(pot));
            o.PutLongArray("bettingValues", new long[] { 1000, 5000 });
            o.PutSFSObject("banker", Obj(b => { b.PutUtfString("userName", "ann"); b.PutByteArray("cards", new ByteArray(new byte[] { 4, 5 })); }));
            o.PutInt("betting", 1000);
            o.PutUtfString("unknown", "x");
        }));
        Assert.Equal(2, m.pots[0].id);
        Assert.Equal(300, m.pots[0].info[0].money);
        Assert.Equal(new long[] { 1000, 5000 }, m.bettingValues);
        Assert.Equal(new byte[] { 4, 5 }, m.banker.cards.Bytes);
        Assert.Equal(1000, m.betting);
    }

    [Fact]
    public void PhomPushFillsByteArrayLists()
    {
        // phomList is an SFSArray of byte arrays, and each entry is expected to come out as a
        // ByteArray at the same index.
        SFSObject player = Obj(o => o.PutSFSArray("phomList", Arr(new byte[] { 1, 2, 3 }, new byte[] { 8, 9, 10 })));
        var m = SFSDataModelFactory.CreateDataModel<UpdateGamePhomModel>(Obj(o =>
            o.PutSFSObject("allData", Obj(d => { d.PutSFSArray("players", Arr(player)); d.PutByte("gameState", 2); }))));
        // gameState byte 2 is expected to map to PGS_WAIT_FOR_DEALING through GetGameState.
        Assert.Equal(PhomGameState.PGS_WAIT_FOR_DEALING, m.allData.GetGameState());
        Assert.Equal(new byte[] { 8, 9, 10 }, m.allData.players[0].phomList[1].Bytes);
    }

    [Fact]
    public void ModelWithoutParameterlessConstructorIsFilled()
    {
        // PlayerCancelBetModel has no parameterless constructor, yet the factory must still create
        // it and fill action and userName.
        var m = SFSDataModelFactory.CreateDataModel<PlayerCancelBetModel>(Obj(o => { o.PutByte("action", 5); o.PutUtfString("userName", "bob"); }));
        Assert.Equal(5, m.action);
        Assert.Equal("bob", m.userName);
    }

    [Fact]
    public void UiPathTableDecodesFromJsonText()
    {
        // Ui_Path is read through the Resources stub from the Resources folder beside the test
        // build, and its JSON text goes to the string overload of CreateDataModel.
        var m = SFSDataModelFactory.CreateDataModel<UiModel>(((TextAsset)Resources.Load("Config/Component/Ui_Path")).text);
        Assert.Contains(m.UI, i => i.Name == "ui_mail" && i.Source == "UI/Mail/ui_mail");
        Assert.All(m.UI, i => Assert.False(string.IsNullOrEmpty(i.Source)));
    }
}

/// <summary>
/// Test mediator: it answers only the notification ids given after its own id, records each body,
/// then runs onHandle, which tests replace to act during dispatch.
/// </summary>
class Listener : ViewMediator
{
    readonly uint[] ids;
    public List<object> bodies = new List<object>();
    public Action onHandle = () => { };

    public Listener(uint id, params uint[] ids) : base(id, null) { this.ids = ids; }
    public override IList<uint> listReferNotification() => ids;
    public override void handleNotification(INotification n) { bodies.Add(n.body); onHandle(); }
}

public class GateTests : IDisposable
{
    /// <summary>
    /// Ids 9001 to 9003 are registered on the shared Gate singleton, so they are removed after each
    /// test to keep stale listeners out of later ones.
    /// </summary>
    public void Dispose()
    {
        for (uint id = 9001; id <= 9003; id++) Gate.instance.removeMediator(id);
    }

    [Fact]
    public void NotificationReachesExactlyTheMediatorsThatListIt()
    {
        // a listens to 500, b to 501 and 500, c only to 501; one send of 500 must reach a and b
        // once each and c not at all.
        Listener a = new Listener(9001, 500), b = new Listener(9002, 501, 500), c = new Listener(9003, 501);
        foreach (Listener l in new[] { a, b, c }) Gate.instance.registerMediator(l);
        Gate.instance.sendNotification(500, "x");
        Assert.Equal(new object[] { "x" }, a.bodies);
        Assert.Equal(new object[] { "x" }, b.bodies);
        Assert.Empty(c.bodies);
    }

    [Fact]
    public void RegisteringAndRemovingDuringDispatchIsSafe()
    {
        Listener a = new Listener(9001, 500), b = new Listener(9002, 500), c = new Listener(9003, 500);
        // Whichever of a and b runs first removes both and registers c during the dispatch of
        // "first"; so exactly one of them sees a body, nothing throws, and c is registered in time
        // for "second".
        a.onHandle = b.onHandle = () => { Gate.instance.removeMediator(9001); Gate.instance.removeMediator(9002); Gate.instance.registerMediator(c); };
        Gate.instance.registerMediator(a);
        Gate.instance.registerMediator(b);
        Gate.instance.sendNotification(500, "first");
        Gate.instance.sendNotification(500, "second");
        Assert.Equal(1, a.bodies.Count + b.bodies.Count);
        Assert.Contains("second", c.bodies);
    }

    [Fact]
    public void RegisteringAnIdAgainReplaces()
    {
        // Both listeners use id 9001; the second registration must replace the first, so the
        // single body goes only to the replacement.
        Listener old = new Listener(9001, 500), replacement = new Listener(9001, 500);
        Gate.instance.registerMediator(old);
        Gate.instance.registerMediator(replacement);
        Gate.instance.sendNotification(500);
        Assert.Empty(old.bodies);
        Assert.Single(replacement.bodies);
    }
}

/// <summary>
/// Command 1 clears currentCommand itself, command 2 leaves it set so the queue stays busy until
/// the test clears it, and command 3 throws to show that a failing handler is dropped.
/// </summary>
public class QueueGame : GamePlayBase<QueueGame>
{
    public List<byte> handled = new List<byte>();

    public override void RegisterCommandHandler()
    {
        registerCommandProcess.Add(1, o => { handled.Add(1); currentCommand = null; });
        registerCommandProcess.Add(2, o => handled.Add(2));
        registerCommandProcess.Add(3, o => { throw new InvalidOperationException("test"); });
    }
}

public class CommandQueueTests : IDisposable
{
    /// <summary>
    /// Dispose also runs before each test: it clears both game singletons, removes mediator 9001
    /// and lets one frame pass, so state left by an earlier test doesn't leak in.
    /// </summary>
    public CommandQueueTests() => Dispose();

    public void Dispose()
    {
        QueueGame._instance = null;
        GamePlayBase<GamePlayXocDiaManager>._instance = null;
        Gate.instance.removeMediator(9001);
        Engine.RunFrames(1);
    }

    /// <summary>
    /// Feeds a server push into the SmartFox client's event dispatch as a gameplay extension
    /// response; the returned object can still be changed before frames are run, as the banker test
    /// does when it adds the player name.
    /// </summary>
    static SFSObject Push(byte command, int action = -1)
    {
        SFSObject o = SFSObject.NewInstance();
        o.PutByte("command", command);
        if (action >= 0) o.PutByte("action", (byte)action);
        NetworkEngine.sfs.DispatchEvent(new SFSEvent(SFSEvent.EXTENSION_RESPONSE, new Dictionary<string, object> { { "cmd", "gameplay" }, { "params", o } }));
        return o;
    }

    [Fact]
    public void PushesWaitForStartThenRunOneAtATime()
    {
        QueueGame game = QueueGame.Instance;
        Push(2);
        Push(1);
        Engine.RunFrames(3);
        Assert.Empty(game.handled);
        // Nothing ran over three frames before this call; afterwards 2 runs first and, since it
        // leaves currentCommand set, 1 waits until the test clears it.
        game.StartProcessCommand();
        Engine.RunFrames(3);
        Assert.Equal(new byte[] { 2 }, game.handled);
        game.currentCommand = null;
        Engine.RunFrames(2);
        Assert.Equal(new byte[] { 2, 1 }, game.handled);
    }

    /// <summary>
    /// An unknown command 99 and a handler that throws (3) must both be discarded so the next push
    /// of 1 is still handled.
    /// </summary>
    [Theory]
    [InlineData(99)]
    [InlineData(3)]
    public void PushWithNoWorkingHandlerIsDropped(int command)
    {
        QueueGame game = QueueGame.Instance;
        Push((byte)command);
        Push(1);
        game.StartProcessCommand();
        Engine.RunFrames(3);
        Assert.Equal(new byte[] { 1 }, game.handled);
    }

    /// <summary>
    /// A TURN with no action, with TURN_MASTER or with the unknown action 99 must not leave the
    /// queue stuck: the following CANCEL_MASTER turn must still bring the player name to the
    /// ON_REMOVE_BANKER listener.
    /// </summary>
    [Theory]
    [InlineData(-1)]
    [InlineData((int)ActionGPXocDia.TURN_MASTER)]
    [InlineData(99)]
    public void TurnThatHandlesNothingDoesNotStallTheQueue(int action)
    {
        GamePlayXocDiaManager game = GamePlayXocDiaManager.Instance;
        Listener banker = new Listener(9001, (uint)RoomNotificationLabel.ON_REMOVE_BANKER);
        Gate.instance.registerMediator(banker);
        Push((byte)EGPCommandXocDia.TURN, action);
        Push((byte)EGPCommandXocDia.TURN, (int)ActionGPXocDia.CANCEL_MASTER).PutUtfString("player", "bob");
        game.StartProcessCommand();
        Engine.RunFrames(3);
        Assert.Equal(new object[] { "bob" }, banker.bodies);
    }
}

public class NetworkTests
{
    [Fact]
    public void RequestGoesOutAsSFSObjectOfItsFields()
    {
        // userName comes from the shared GameManager and the room from gm.room; the last entry of
        // the client's SentRequests list is the request just sent.
        GameManager gm = Singleton<GameManager>.Instance;
        gm.userInfo.username = "alice";
        gm.room = new SFSRoom(7, "table", "xocdia");
        NetworkEngine.SendGamePlayExtensionRequest(new PlayerBetTaiXiu(5000, 2, "xu"));
        var sent = (ExtensionRequest)NetworkEngine.sfs.SentRequests[NetworkEngine.sfs.SentRequests.Count - 1];
        var fields = new Dictionary<string, object>();
        foreach (string key in sent.Parameters.GetKeys()) fields[key] = sent.Parameters.GetData(key).Data;
        Assert.Equal("gameplay", sent.ExtensionCmd);
        Assert.Same(gm.room, sent.Room);
        // Each field of PlayerBetTaiXiu becomes one entry with its own wire type: command 20,
        // action 1 and pot 2 as bytes, money 5000 as long, and currency as a string.
        Assert.Equal(new Dictionary<string, object> { { "command", (byte)20 }, { "action", (byte)1 }, { "userName", "alice" },
            { "money", 5000L }, { "pot", (byte)2 }, { "currency", "xu" } }, fields);
    }
}

public class ServerWebTests
{
    bool called, done;
    string url;
    IDictionary json;

    /// <summary>
    /// Starts GameApi.Server and points ServerWeb's base URL at the address Start returns.
    /// </summary>
    public ServerWebTests() => ServerWeb.setUrlBase(GameApi.Server.Start());

    /// <summary>
    /// Sends the request, records everything the callback receives, then runs the engine until it
    /// is idle so the reply has arrived before the asserts.
    /// </summary>
    void Get(string path, Hashtable query)
    {
        ServerWeb.HttpSimpleAuthentication(path, null, (ok, www, j) => { called = true; done = ok; url = www.url; json = j; }, query);
        Engine.RunUntilIdle(30);
    }

    [Fact]
    public void GetAddsCpAndTokenOfSortedValuesAndSecret()
    {
        // Values join in the order of their keys (accesstoken, cp, username) and then the secret,
        // so the token is MD5 of "t k" + cp + "alice" + secret with the space left raw, and it
        // comes last in the URL.
        Get(ServerWeb.URL_GET_INVITECODE, new Hashtable { { "username", "alice" }, { "accesstoken", "t k" } });
        string cp = Singleton<GameManager>.Instance.stt.cp;
        Assert.True(done);
        Assert.Contains("cp=" + cp, url);
        Assert.EndsWith("&token=" + Utility.Convert.Md5Sum("t k" + cp + "alice" + "YOUR_SECRET_KEY"), url);
        Assert.Equal(1, json["status"]);
    }

    [Fact]
    public void FailedRequestReachesCallbackWithoutJson()
    {
        // URL_GET_PB is expected to fail against this server, yet the callback must still run,
        // with ok false and no JSON.
        Get(ServerWeb.URL_GET_PB, new Hashtable { { "username", "alice" } });
        Assert.True(called);
        Assert.False(done);
        Assert.Null(json);
    }
}
