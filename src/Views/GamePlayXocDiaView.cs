/*
 * Draws the Xoc Dia table from calls its mediator makes and turns button clicks into Gate
 * notifications. Bets are tallied per pot and per player in PotView.bets, and each change redraws
 * that pot's total and own labels through ShowPot. SetRatio and OnFinishGame empty all tallies,
 * and a cancel drops one player's stakes from every pot. Players are kept by username in players
 * and shown either in a seat keyed by side or in the waitting list; ClearSeat and RemoveWaitting
 * clear old spots so a name does not show twice. bankerName decides whether the current user sees
 * the banker's cancel button on each pot.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MVC.entrance.gate;
using MVC.configs.views;
using MVC.configs.commands;

/// <summary>
/// The Xoc Dia table: chips, pots with their ratio, total and own bet, the seats, the banker, the
/// state, the result and the waiting list. Chips and pots are built in code from the server's
/// values; seats are cloned from seatTemplate, one per side, when a player first sits there.
/// </summary>
public class GamePlayXocDiaView : MonoBehaviour
{
    public Button btnRebet;
    public Button btnDouble;
    public Button btnSit;
    public Button btnStand;
    public Button btnQuit;
    public Button btnWaitting;

    public Text txtState;
    public Text txtTime;
    public Text txtDice;
    public Text txtResult;
    public Text txtWaitting;

    public Transform chipGroup;
    public Transform potGroup;
    public Transform seatGroup;
    public PlayerViewXocDia seatTemplate;
    public BankerView bankerView;

    class PotView
    {
        public Text txtTotal;
        public Text txtOwn;
        public Text txtRatio;
        /// <summary>
        /// Shown only while the current user is the banker; set in GetPot and ShowBankerControls.
        /// </summary>
        public GameObject btnBankerCancel;
        // Each player's total on this pot in the current round.
        public Dictionary<string, long> bets = new Dictionary<string, long>();
    }

    /// <summary>
    /// Rebuilt by SetChipValues, which destroys the previous set first.
    /// </summary>
    List<ChipInfor> chips = new List<ChipInfor>();
    /// <summary>
    /// GetPot makes pots lazily the first time a ratio or bet names an id, so pot buttons appear in
    /// that order.
    /// </summary>
    Dictionary<byte, PotView> pots = new Dictionary<byte, PotView>();
    /// <summary>
    /// One view per side, reused when another player sits there later.
    /// </summary>
    Dictionary<ESide, PlayerViewXocDia> seats = new Dictionary<ESide, PlayerViewXocDia>();
    /// <summary>
    /// Everyone the view has heard of, by username; OnAddBanker looks the banker up here.
    /// </summary>
    Dictionary<string, IPlayer> players = new Dictionary<string, IPlayer>();
    List<IPlayer> waitting = new List<IPlayer>();
    /// <summary>
    /// Null while the table has no banker.
    /// </summary>
    string bankerName;

    string MyName
    {
        get { return Singleton<GameManager>.Instance.userInfo.username; }
    }

    void Awake()
    {
        Utility.Utility.ChangeFrontInObject(gameObject);
        // Instantiate copies this inactive state, so clones start hidden until OnAddPlayerSit
        // turns them on.
        seatTemplate.gameObject.SetActive(false);
        Gate.instance.registerMediator(new GamePlayXocDiaMediator(this));
        // Removed in OnDestroy; without that a destroyed view would keep getting dialog events.
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm += OnDialogConfirm;
    }

    void Start()
    {
        btnRebet.onClick.AddListener(delegate { Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_PLAYER_REBET); });
        btnDouble.onClick.AddListener(DoubleBet);
        btnSit.onClick.AddListener(delegate { Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_USER_REQUEST_SIT); });
        btnStand.onClick.AddListener(delegate { Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_USER_REQUEST_UP); });
        btnQuit.onClick.AddListener(delegate { Gate.instance.sendNotification((uint)ScenceLabelView.QUIT_ROOM); });
        btnWaitting.onClick.AddListener(delegate { Gate.instance.sendNotification((uint)XocDiaNotificationLabel.GET_PLAYER_WAITTING); });
        // Starts the manager's command queue; pushes that came before wait until now.
        Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_START_GAME);
    }

    void OnDestroy()
    {
        Gate.instance.removeMediator((uint)BaseMediatorId.GamePlayXocDiaMediator);
        ManagerSingleton<EventDispatcher>.Instance.EventDialogConfirm -= OnDialogConfirm;
    }

    void OnDialogConfirm(eDialogSureType type)
    {
        if (type == eDialogSureType.eQuitRoom)
        {
            GamePlayXocDiaManager.Instance.OnQuitRoom();
        }
    }

    /// <summary>
    /// Sends one more bet on each pot at this user's current total there.
    /// </summary>
    void DoubleBet()
    {
        foreach (var p in pots)
        {
            long own;
            // Only pots where the user already has money are doubled, and own is sent as the
            // stake: 500 on pot 2 asks for another 500 there.
            if (p.Value.bets.TryGetValue(MyName, out own) && own > 0)
            {
                Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_USER_DOUBLE_BET, new PlayerBetXocDia(own, p.Key));
            }
        }
    }

    static Text NewText(Transform parent, string name, string text)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        Text t = go.AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Button NewButton(Transform parent, string name, string caption, UnityAction onClick)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(parent);
        Button b = go.AddComponent<Button>();
        b.onClick.AddListener(onClick);
        NewText(go.transform, "Text", caption);
        return b;
    }

    public void SetChipValues(long[] values)
    {
        foreach (ChipInfor c in chips)
        {
            // Destroy acts at frame end; the list is cleared now so no code reaches the old chips.
            Destroy(c.gameObject);
        }
        chips.Clear();
        if (values == null)
        {
            return;
        }
        for (int i = 0; i < values.Length; i++)
        {
            GameObject go = new GameObject("btnChip" + i);
            go.transform.SetParent(chipGroup);
            go.AddComponent<Button>();
            ChipInfor chip = go.AddComponent<ChipInfor>();
            chip.txtMoney = NewText(go.transform, "txtMoney", string.Empty);
            // Made unparented, then moved under the chip and hidden.
            chip.imgSelect = new GameObject("imgSelect").AddComponent<Image>();
            chip.imgSelect.transform.SetParent(go.transform);
            chip.imgSelect.gameObject.SetActive(false);
            chip.SetMoney(values[i]);
            chips.Add(chip);
        }
    }

    public void PlayerSelectChip(long value)
    {
        // ChipInfor lights the clicked chip itself; the others go dark here.
        foreach (ChipInfor c in chips)
        {
            if (c.chipValue != value)
            {
                c.SelectedChip(false);
            }
        }
    }

    PotView GetPot(byte id)
    {
        PotView pot;
        if (!pots.TryGetValue(id, out pot))
        {
            // Copied to an int so the click handlers send the id as an int rather than a byte.
            int index = id;
            pot = new PotView();
            Button btn = NewButton(potGroup, "btnPot" + id, "Cửa " + id, delegate
            {
                Gate.instance.sendNotification((uint)RoomNotificationLabel.NEXT_TURN, index);
            });
            pot.txtRatio = NewText(btn.transform, "txtRatio" + id, string.Empty);
            pot.txtTotal = NewText(btn.transform, "txtTotal" + id, "0");
            pot.txtOwn = NewText(btn.transform, "txtOwn" + id, "0");
            NewButton(btn.transform, "btnCancelPot" + id, "Hủy cược", delegate
            {
                Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_PLAYER_CANCEL_BETTING, index);
            });
            pot.btnBankerCancel = NewButton(btn.transform, "btnBankerCancelPot" + id, "Hủy cửa", delegate
            {
                Gate.instance.sendNotification((uint)XocDiaNotificationLabel.ON_CANCEL_BUY_PORT, index);
            }).gameObject;
            // A pot made while the user is banker shows the button at once; later banker changes
            // go through ShowBankerControls.
            pot.btnBankerCancel.SetActive(bankerName != null && bankerName == MyName);
            pots.Add(id, pot);
        }
        return pot;
    }

    void ShowPot(PotView pot)
    {
        // Recomputed from the tallies on each call: with bets {me: 300, other: 200} the total
        // shows 500 and own shows 300.
        long total = 0;
        foreach (long money in pot.bets.Values)
        {
            total += money;
        }
        long own;
        // A user with no bet here shows 0, as TryGetValue leaves own at its default.
        pot.bets.TryGetValue(MyName, out own);
        pot.txtTotal.text = Utility.Convert.ChipToK(total);
        pot.txtOwn.text = Utility.Convert.ChipToK(own);
    }

    /// <summary>
    /// Comes with every table snapshot, before the snapshot's bets, so the bets start over here.
    /// </summary>
    public void SetRatio(pot[] potInfo)
    {
        // Every pot is emptied, including pots this snapshot leaves out, which also keep their old
        // ratio text.
        foreach (PotView view in pots.Values)
        {
            view.bets.Clear();
            ShowPot(view);
        }
        if (potInfo == null)
        {
            return;
        }
        foreach (pot p in potInfo)
        {
            GetPot(p.id).txtRatio.text = "x" + p.ratio;
        }
    }

    public void OnPlayerBet(PlayerBettingModel model)
    {
        PotView pot = GetPot(model.pot);
        long money;
        // A first bet adds to 0; bets of 100 then 200 from one player show 300.
        pot.bets.TryGetValue(model.userName, out money);
        pot.bets[model.userName] = money + model.money;
        ShowPot(pot);
    }

    /// <summary>
    /// Like the manager's tally, a cancel takes back the player's bets on every pot.
    /// </summary>
    void ClearBets(string userName)
    {
        foreach (PotView pot in pots.Values)
        {
            // A name with no bet is simply not found, and every pot is redrawn either way.
            pot.bets.Remove(userName);
            ShowPot(pot);
        }
    }

    public void PlayerCancelBet(PlayerCancelBetModel model)
    {
        ClearBets(model.userName);
    }

    public void BankerCancelBet(PlayerCancelBetModel model)
    {
        ClearBets(model.userName);
    }

    public void SetRoomState(GameStateModel state)
    {
        txtState.text = "Trạng thái: " + state.gameState;
        txtTime.text = state.time.ToString();
        // Without dice the last shown dice stay.
        if (state.dices != null)
        {
            txtDice.text = string.Join(" ", state.dices.Bytes);
        }
    }

    public void OnFinishGame(FinishXocDiaModel model)
    {
        if (model.dices != null)
        {
            txtDice.text = string.Join(" ", model.dices.Bytes);
        }
        // With no winning pots the line ends after the colon.
        string result = "Cửa thắng: " + (model.potWin != null ? string.Join(", ", model.potWin.Bytes) : string.Empty);
        if (model.players != null)
        {
            // Only the current user's line is added; a user missing from the list gets none.
            FinishPlayerModel mine = Array.Find(model.players, delegate(FinishPlayerModel x) { return x.userName == MyName; });
            if (mine != null)
            {
                // A plus goes before gains only; zero and losses get no sign from here.
                result += "\nBạn: " + (mine.moneyExchange > 0 ? "+" : string.Empty) + Utility.Convert.Chip(mine.moneyExchange);
            }
        }
        if (model.banker != null)
        {
            result += "\nNhà cái: " + (model.banker.moneyExchange > 0 ? "+" : string.Empty) + Utility.Convert.Chip(model.banker.moneyExchange);
        }
        txtResult.text = result;
        txtResult.gameObject.SetActive(true);
        // The round is over: the manager keeps its bets as history and the pots start empty.
        foreach (PotView pot in pots.Values)
        {
            pot.bets.Clear();
            ShowPot(pot);
        }
    }

    public void UpdateDisplayFinish(bool show)
    {
        txtResult.gameObject.SetActive(show);
    }

    /// <summary>
    /// The seat comes from slotServer (1 to 9) when it has one, as a player who sits after
    /// waiting keeps the side he was created with; otherwise from the player's side.
    /// </summary>
    static ESide SideOf(IPlayer player)
    {
        // slotServer 3 becomes ESide.Side_3 by name; anything outside 1..9, such as -1 for a
        // waiting player, falls back to mSide.
        if (player.slotServer >= 1 && player.slotServer <= 9)
        {
            return (ESide)Enum.Parse(typeof(ESide), "Side_" + player.slotServer);
        }
        return player.mSide;
    }

    void ClearSeat(string userName, ESide keep)
    {
        foreach (var seat in seats)
        {
            // keep spares the seat being filled; ESide.None clears every seat the player holds,
            // since no seat is ever stored under None.
            if (seat.Key != keep && seat.Value.player != null && seat.Value.player.playerInfo.username == userName)
            {
                // The seat is emptied and hidden but stays in seats for reuse.
                seat.Value.PlayerUp();
                seat.Value.gameObject.SetActive(false);
            }
        }
    }

    public void OnAddPlayerSit(IPlayer player)
    {
        // Stored before the side check so OnAddBanker can find the banker's data.
        players[player.playerInfo.username] = player;
        ESide side = SideOf(player);
        // The banker arrives here with no side; OnAddBanker shows him.
        if (side == ESide.None)
        {
            return;
        }
        // A player coming from the waiting list or from another seat leaves both before showing
        // here.
        RemoveWaitting(player.playerInfo.username);
        ClearSeat(player.playerInfo.username, side);
        PlayerViewXocDia view;
        if (!seats.TryGetValue(side, out view))
        {
            // The clone is inactive like the template, hence the SetActive below.
            view = ((GameObject)Instantiate(seatTemplate.gameObject)).GetComponent<PlayerViewXocDia>();
            view.gameObject.name = side.ToString();
            view.transform.SetParent(seatGroup);
            seats.Add(side, view);
        }
        view.gameObject.SetActive(true);
        view.SetData(player);
    }

    public void UpdatePlayer(string a, string b, IPlayer player, string c)
    {
        // slotServer -1 marks a waiting player.
        if (player.slotServer < 0)
        {
            // A player sent back to waiting leaves every seat first.
            ClearSeat(player.playerInfo.username, ESide.None);
            OnAddPlayerWaitting(player);
        }
        else
        {
            OnAddPlayerSit(player);
        }
    }

    public void OnRemovePlayer(IPlayer player)
    {
        players.Remove(player.playerInfo.username);
        ClearSeat(player.playerInfo.username, ESide.None);
        RemoveWaitting(player.playerInfo.username);
    }

    public void OnAddPlayerWaitting(IPlayer player)
    {
        players[player.playerInfo.username] = player;
        // Removing first keeps a re-added player from showing twice.
        RemoveWaitting(player.playerInfo.username);
        waitting.Add(player);
        ShowWaitting();
    }

    public void OnRemovePlayerWaitting(IPlayer player)
    {
        RemoveWaitting(player.playerInfo.username);
    }

    void RemoveWaitting(string userName)
    {
        // Every entry with that username goes, and the list is redrawn.
        waitting.RemoveAll(delegate(IPlayer x) { return x.playerInfo.username == userName; });
        ShowWaitting();
    }

    void ShowWaitting()
    {
        List<string> names = new List<string>();
        foreach (IPlayer p in waitting)
        {
            // Shows the display name, or the username when that is empty.
            names.Add(string.IsNullOrEmpty(p.playerInfo.displayName) ? p.playerInfo.username : p.playerInfo.displayName);
        }
        txtWaitting.text = string.Join("\n", names.ToArray());
    }

    /// <summary>
    /// Shows or hides the waiting list.
    /// </summary>
    public void GetPlayerWaitting()
    {
        ShowWaitting();
        // Each call flips the list's visibility; its text is refreshed first so it opens current.
        txtWaitting.gameObject.SetActive(!txtWaitting.gameObject.activeSelf);
    }

    public void OnAddBanker(string userName)
    {
        IPlayer banker;
        // A banker the view never saw gets a bare player with just the username and no side.
        if (!players.TryGetValue(userName, out banker))
        {
            UserInfo info = new UserInfo();
            info.username = userName;
            banker = new PlayerXocDia(ESide.None, info);
        }
        bankerName = userName;
        bankerView.PlayerSit(banker);
        ShowBankerControls();
    }

    public void OnRemoveMasster(string userName)
    {
        bankerName = null;
        bankerView.PlayerUp();
        ShowBankerControls();
    }

    void ShowBankerControls()
    {
        foreach (PotView pot in pots.Values)
        {
            // Only pots made so far are touched; later ones set their button in GetPot.
            pot.btnBankerCancel.SetActive(bankerName != null && bankerName == MyName);
        }
    }
}
