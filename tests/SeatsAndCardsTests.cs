/*
 * SeatTests checks the TLMN seat view. It covers name shortening, money formatting, avatar
 * loading, the info and invite buttons, the bet limit on invites, the countdown ring and the win
 * sound. It also checks how seat mediators respond to a broadcast player update. CardTests checks
 * card views: dealing moves, the face shown for an id, turning face down, tapping to lift,
 * dragging to swap with a notification, and the result layout. Seats and cards come from prefabs
 * built in code. Dispose undoes the objects made, the mediators registered and the GameManager
 * limits set.
 */
using System;
using System.Collections.Generic;
using Host;
using MVC.commands;
using MVC.entrance.gate;
using MVC.interfaces;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Tests;

public class SeatTests : IDisposable
{
    readonly List<GameObject> made = new List<GameObject>();

    public SeatTests()
    {
        Game.Login("an");
        Game.Close("ui_message");
        // Calling Sent here clears the messages the login produced, so the counts in later Sent
        // calls cover only what the test itself does.
        Game.Sent();
    }

    public void Dispose()
    {
        Game.Close("ui_player_info");
        Game.Close("ui_message");
        Gate.instance.removeMediator(7);
        Gate.instance.removeMediator(9007);
        // The chained assignment sets both betRoom and checkViewItemLobby back to 0.
        Singleton<GameManager>.Instance.betRoom = Singleton<GameManager>.Instance.checkViewItemLobby = 0;
        foreach (GameObject go in made) UnityEngine.Object.Destroy(go);
        Game.Settle();
    }

    PlayerViewTLMN Seat(string name)
    {
        GameObject prefab = Prefab.Build<PlayerViewTLMN>(name);
        // The avatar sits in a mask, which Start turns on.
        prefab.AddComponent<Mask>();
        PlayerViewTLMN view = prefab.GetComponent<PlayerViewTLMN>();
        // Three result icons are built inactive under the prefab. ShowWin(1) is expected to turn
        // on the one at index 1.
        view.iconResult = new Image[3];
        for (int i = 0; i < 3; i++)
        {
            view.iconResult[i] = Prefab.Build<Image>("iconResult" + i).GetComponent<Image>();
            view.iconResult[i].transform.SetParent(prefab.transform, false);
            view.iconResult[i].gameObject.SetActive(false);
        }
        // The configured prefab is cloned, and the clone is tracked in made so Dispose destroys
        // it.
        GameObject go = UnityEngine.Object.Instantiate(prefab);
        made.Add(go);
        Game.Settle();
        return go.GetComponent<PlayerViewTLMN>();
    }

    static PlayerTLMN Player(string user, string display, long money = 5000, string avatar = "")
    {
        return new PlayerTLMN(ESide.Side_1, new UserInfo { username = user, displayName = display, money = money, avatar = avatar });
    }

    [Fact]
    public void SeatShowsPlayerFetchesInfoInvitesAndTakesOnlyItsUpdate()
    {
        PlayerViewTLMN one = Seat("seat1"), two = Seat("seat2");
        // The 24-character display name is cut to its first 16 characters, "Nguyen Van Binh " with
        // its trailing space, followed by "...". Money 123456 is shown as 123.45K. The avatar URL
        // is built on the live base URL.
        one.SetData(Player("binh", "Nguyen Van Binh Dep Trai", 123456, Game.Start() + "/img/avatar.png"));
        two.SetData(Player("cuong", "Cuong"));
        Game.Settle();
        Assert.Equal("Nguyen Van Binh ...", one.txtName.text);
        Assert.Equal("123.45K", one.txtMoney.text);
        Assert.NotNull(one.imgAvatar.texture);
        // A seat whose player has an empty avatar keeps its avatar image hidden.
        Assert.False(two.imgAvatar.gameObject.activeSelf);

        ManagerSingleton<UserProfileManager>.Instance.SetData(null);
        Game.Click("seat1/btnInfo");
        Assert.NotNull(Game.Find("ui_player_info"));
        // The profile shows money 100000, not the 123456 given to the seat, so the info window's
        // data does not come from the seat's player.
        Assert.Equal(new object[] { "binh", 100000L }, new object[] { ManagerSingleton<UserProfileManager>.Instance.userInfo.username, ManagerSingleton<UserProfileManager>.Instance.userInfo.money });

        Game.Click("seat1/btnInvite");
        // An invite sends exactly one zone message, with command 5 and action 0.
        Assert.Equal(new[] { "zone {\"command\":5,\"action\":0}" }, Game.Sent());

        Gate.instance.registerMediator(new PlayerTLMNMediator(one));
        Gate.instance.registerMediator(new PlayerTLMNMediator(two, 9007));
        // A seat whose player stood up ignores the update.
        PlayerViewTLMN emptied = Seat("seat3");
        emptied.SetData(Player("dung", "Dung"));
        emptied.PlayerUp();
        Gate.instance.registerMediator(new PlayerTLMNMediator(emptied, 9008));
        // The update for binh with money 999 reaches every registered seat. Seat one shows Binh
        // and 999, with no K below a thousand. Seat two keeps Cuong and 5K because the update is
        // for another player. The stood-up seat ignores it.
        Gate.instance.sendNotification((uint)CommandList.MSG_PLAYER_UPDATE_TLMN, Player("binh", "Binh", 999));
        Assert.Equal(new[] { "Binh", "999", "Cuong", "5K" }, new[] { one.txtName.text, one.txtMoney.text, two.txtName.text, two.txtMoney.text });
    }

    [Theory]
    [InlineData("ab", "binh", "binh")]
    [InlineData(null, "abcdefghijklmnopqrstu", "abcdefghijklmnop...")]
    [InlineData("Exactly16Chars!!", "binh", "Exactly16Chars!!")]
    public void NameFallsBackToUserNameAndIsCutAfter16(string display, string user, string shown)
    {
        PlayerViewTLMN seat = Seat("seat");
        seat.SetData(Player(user, display));
        Assert.Equal(shown, seat.txtName.text);
    }

    // TLMN tables betting above the lobby limit refuse invites with a message.
    [Theory]
    [InlineData(1000, 500, false)]
    [InlineData(500, 500, true)]
    public void TlmnInviteIsRefusedAboveTheLobbyLimit(long betRoom, long limit, bool sent)
    {
        PlayerViewTLMN seat = Seat("seat");
        Singleton<GameManager>.Instance.GAME = EGame.TLMN;
        Singleton<GameManager>.Instance.betRoom = betRoom;
        Singleton<GameManager>.Instance.checkViewItemLobby = limit;
        Game.Click("seat/btnInvite");
        Assert.Equal(sent ? 1 : 0, Game.Sent().Count);
        GameObject message = Game.Find("ui_message/txtMessage");
        Assert.Equal(sent ? null : "Mức cược của bàn từ 500 không thể mời!", message == null ? null : message.GetComponent<Text>().text);
    }

    // The ring drains only during the player's turn: remaining over total time.
    [Theory]
    [InlineData(true, 0, 0.95f)]
    [InlineData(true, 5, 0.2f)]
    [InlineData(false, 5, 1f)]
    public void CountdownFillsRemainingOverTotal(bool inTurn, int remain, float fill)
    {
        PlayerViewTLMN seat = Seat("seat");
        PlayerTLMN player = Player("binh", "Binh");
        player.inTurn = inTurn;
        seat.SetData(player);
        seat.StartCountDown(20, remain);
        Game.Run(10);
        Assert.Equal(fill, seat.imgCountDown.fillAmount, 3);
    }

    [Theory]
    [InlineData("an", 1)]
    [InlineData("binh", 0)]
    public void WinSoundPlaysOnlyOnOwnSeat(string user, int sounds)
    {
        PlayerViewTLMN seat = Seat("seat");
        seat.SetData(Player(user, user));
        AudioManager audio = Singleton<AudioManager>.Instance;
        // A missing AudioSource counts as zero plays. The difference before and after ShowWin
        // gives the number of sounds played, which is one only for the logged-in user "an".
        int before = audio.GetComponent<AudioSource>() == null ? 0 : audio.GetComponent<AudioSource>().played.Count;
        seat.ShowWin(1);
        Assert.True(seat.iconResult[1].gameObject.activeSelf);
        Assert.Equal(sounds, (audio.GetComponent<AudioSource>() == null ? 0 : audio.GetComponent<AudioSource>().played.Count) - before);
    }
}

/// <summary>
/// Registers under id 9312 for notification 312 and stores each body as an object array, so the
/// drag tests can read the swaps that were sent.
/// </summary>
class SwapListener : ViewMediator
{
    public List<object[]> swaps = new List<object[]>();
    public SwapListener() : base(9312, null) { }
    public override IList<uint> listReferNotification() => new List<uint> { 312 };
    public override void handleNotification(INotification n) => swaps.Add((object[])n.body);
}

public class CardTests : IDisposable
{
    readonly Transform table;
    readonly SwapListener listener = new SwapListener();

    public CardTests()
    {
        Game.Start();
        // A new "cards" transform per test is the parent of every card, and Dispose destroys it.
        table = new GameObject("cards").transform;
        Gate.instance.registerMediator(listener);
    }

    public void Dispose()
    {
        Gate.instance.removeMediator(9312);
        UnityEngine.Object.Destroy(table.gameObject);
        Game.Settle();
    }

    static Sprite[] Sprites(string prefix, int count)
    {
        Sprite[] sprites = new Sprite[count];
        for (int i = 0; i < count; i++) sprites[i] = new Sprite { name = prefix + i };
        return sprites;
    }

    // Art named after its slot, so a face reads as the sprites it shows.
    static GameObject CardPrefab(Type view)
    {
        // Each sprite is named after its slot (suit0–3, big0–3, jqk0–5, rank0–25), so Face can
        // describe a card through the names of the sprites it shows.
        GameObject prefab = Prefab.Build("card", view, typeof(Button), typeof(Image), typeof(BoxCollider2D));
        CardTexture card = (CardTexture)prefab.GetComponent(view);
        card.img_font = new Sprite { name = "front" };
        card.img_back = new Sprite { name = "back" };
        card.SuitCard_Small = Sprites("suit", 4);
        card.SuitCard_Big = Sprites("big", 4);
        card.ImageJQK = Sprites("jqk", 6);
        card.RankCard = Sprites("rank", 26);
        return prefab;
    }

    static string Face(CardTexture card)
    {
        // The background sprite comes first, followed by the active parts in a fixed order: big,
        // JQK, rank and then suit.
        List<string> shown = new List<string> { card.backgroundCard.sprite.name };
        foreach (Image part in new[] { card.bigTexture, card.bigJQKTexture, card.rankTexture, card.suitTexure })
            if (part.gameObject.activeSelf) shown.Add(part.sprite.name);
        return string.Join(" ", shown);
    }

    List<CardMauBinhTexture> DealMauBinh()
    {
        GameObject prefab = CardPrefab(typeof(CardMauBinhTexture));
        List<CardMauBinhTexture> hand = new List<CardMauBinhTexture>();
        for (int i = 0; i < 13; i++)
        {
            // Card i gets id i*4, so the thirteen cards hold ids 0, 4, …, 48.
            MauBinhCard card = new MauBinhCard { cardId = (byte)(i * 4) };
            card.OnInstanceCard(prefab, table, Vector3.zero, Vector3.one, Quaternion.identity);
            card.OnMoveCardWithDelta(0.5f, new Vector3(-300, -200, 0), 0.3f, 0.1f * i, i, 40, i);
            hand.Add(card.gameObj.GetComponent<CardMauBinhTexture>());
        }
        Game.Settle();
        return hand;
    }

    static void Tap(CardMauBinhTexture card) => card.GetComponent<Button>().onClick.Invoke();

    [Fact]
    public void CardsDealFlipLiftSwapAndLayOutResults()
    {
        Chip chip = new Chip { cardId = 45 };
        chip.OnInstanceCard(CardPrefab(typeof(CardTexture)), table, Vector3.zero, Vector3.one, Quaternion.identity);
        CardTexture card = chip.gameObj.GetComponent<CardTexture>();
        card.SetCardBlack();
        chip.OnMoveCard(table, new Vector3(100, 50, 0), 0.5f, 0.2f, 1);
        Game.Settle();
        Assert.Equal(new Vector3(100, 50, 0), card.transform.localPosition);
        Assert.Equal("front jqk2 rank22 suit1", Face(card));
        card.StartCoroutine(card.FaceDownCard());
        Game.Settle();
        Assert.Equal("back", Face(card));

        List<CardMauBinhTexture> hand = DealMauBinh();
        CardMauBinhTexture a = hand[0], b = hand[1];
        Assert.Equal("card_mau_binh", a.name);
        // Card 1 ends at x -260, which is -300 plus 40 for its index 1, so each dealt card sits 40
        // to the right of the one before.
        Assert.Equal(new Vector3(-260, -200, 0), b.transform.localPosition);
        Assert.Equal("front big0 rank2 suit0", Face(b));

        int home = a.transform.GetSiblingIndex();
        Tap(a);
        // A tap enlarges the card from 0.5 to 0.525 and moves it to the last sibling slot so it
        // draws on top. A second tap restores both its scale and its original index.
        Assert.Equal(new object[] { true, 0.525f, table.childCount - 1 }, new object[] { a.IsClick(), a.transform.localScale.x, a.transform.GetSiblingIndex() });
        Tap(a);
        Assert.Equal(new object[] { false, 0.5f, home }, new object[] { a.IsClick(), a.transform.localScale.x, a.transform.GetSiblingIndex() });

        Vector3 from = a.transform.position, to = b.transform.position;
        Input.mousePosition = to;
        a.OnDrag();
        // The mouse is placed on b. The trigger call with b's collider marks b as the target, and
        // ending the drag swaps the two positions. It also sends exactly one notification carrying
        // ids 0 and 4, the dragged card's id first.
        a.SendMessage("OnTriggerStay2D", b.GetComponent<BoxCollider2D>());
        a.OnEndDrag();
        Assert.Equal(new[] { to, from }, new[] { a.transform.position, b.transform.position });
        Assert.Equal(new object[] { (byte)0, (byte)4 }, Assert.Single(listener.swaps));

        for (int i = 0; i < 13; i++)
        {
            hand[i].transform.position = Vector3.zero;
            hand[i].MoveCardResult(0.4f, 0.2f, 0, 0, i, 10, 100);
        }
        Game.Settle();
        List<Vector3> rows = hand.ConvertAll(c => c.transform.localPosition);
        // Within a row x steps down by 10, and each row is 100 higher than the last. Cards 0–4 run
        // from x 60 to 20 at y 0, cards 5–9 do the same at y 100, and cards 10–12 run from x 40 to
        // 20 at y 200, a 5, 5, 3 split.
        Assert.Equal(new[] { new Vector3(60, 0, 0), new Vector3(20, 0, 0), new Vector3(60, 100, 0), new Vector3(20, 100, 0), new Vector3(40, 200, 0), new Vector3(20, 200, 0) },
            new[] { rows[0], rows[4], rows[5], rows[9], rows[10], rows[12] });
    }

    // Ids wrap at 52; ranks 10 to 12 show a picture; a negative id leaves the card as it was.
    [Theory]
    [InlineData(40, "front jqk0 rank20 suit0")]
    [InlineData(51, "front jqk5 rank25 suit3")]
    [InlineData(55, "front big3 rank1 suit3")]
    [InlineData(-1, "back")]
    public void FaceOfId(int id, string face)
    {
        CardTexture card = UnityEngine.Object.Instantiate(CardPrefab(typeof(CardTexture))).GetComponent<CardTexture>();
        card.transform.SetParent(table);
        // The card starts black so a negative id, which leaves it unchanged, still shows only the
        // back.
        card.SetCardBlack();
        card.SetCard(id);
        Assert.Equal(face, Face(card));
    }

    [Fact]
    public void DragOntoNoCardGoesBackAndSendsNothing()
    {
        CardMauBinhTexture card = DealMauBinh()[2];
        Vector3 home = card.transform.position;
        Input.mousePosition = new Vector3(999, 999, 0);
        // While dragging, the card follows the mouse to an empty spot. When the drag ends with no
        // target it returns to its home position and no swap is recorded.
        card.OnDrag();
        Assert.Equal(new Vector3(999, 999, 0), card.transform.position);
        card.OnEndDrag();
        Assert.Equal(home, card.transform.position);
        Assert.Empty(listener.swaps);
    }

    // Once the results show, taps and drags do nothing.
    [Fact]
    public void ShownCardIgnoresTapAndDrag()
    {
        List<CardMauBinhTexture> hand = DealMauBinh();
        CardMauBinhTexture card = hand[0];
        // After OnShowCard, a tap does not lift the card and a drag does not start, so it stays
        // unclicked, undragged and at scale 0.5.
        card.OnShowCard(7, 0, 0);
        Tap(card);
        Input.mousePosition = hand[1].transform.position;
        card.OnDrag();
        Assert.Equal(new object[] { false, false, 0.5f }, new object[] { card.IsClick(), card.IsDrag(), card.transform.localScale.x });
    }
}
