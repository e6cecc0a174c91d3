/*
 * Runs the client side of a betting room by moving data in two directions. Server gameplay
 * messages are dispatched by byte key to handlers that turn them into room notifications through
 * Gate. Player actions go the other way as extension requests through NetworkEngine. Every
 * registered handler clears currentCommand as its last step. The local user's bets for the round
 * are summed per pot in current. At finish they are copied to history for rebetting and into
 * finishModel for the result scene, then cleared. playersInGame holds seated and waiting players,
 * matched by username.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Sfs2X.Entities;
using Sfs2X.Entities.Data;
using Sfs2X.Requests;
using MVC.interfaces;
using MVC.configs.commands;
using MVC.entrance.gate;
using MVC.configs.commands.room;
using Utility;
using UnityEngine;

public class GamePlayXocDiaManager : GamePlayBase<GamePlayXocDiaManager>, IDisposable, IRoom
{
    /// <summary>
    /// Chip value chosen by the player; every PlayerBet sends this amount, and it is 0 until a chip
    /// is selected.
    /// </summary>
    private long currentChip;
    /// <summary>
    /// Local user's per-pot totals from the last finished round, keyed by pot id; OnPlayerReBet
    /// resends them.
    /// </summary>
    private Dictionary<byte, long> history = new Dictionary<byte, long>();
    /// <summary>
    /// Local user's per-pot totals in the round under way; OnBet adds to it, and cancels, finish
    /// and a full refresh empty it.
    /// </summary>
    private Dictionary<byte, long> current = new Dictionary<byte, long>();

    /// <summary>
    /// Result data filled in OnFinish and handed to the result scene by GetDataFinish.
    /// </summary>
    private FinishViewModel finishModel = new FinishViewModel();

    /// <summary>
    /// TURN is keyed by EGPCommandXocDia rather than ActionGPXocDia and fans out by its own action
    /// byte in OnTurn; OPEN_CARD is the message that ends a round.
    /// </summary>
    public override void RegisterCommandHandler()
    {
        registerCommandProcess.Add((byte)ActionGPXocDia.OPEN_CARD, OnFinish);
        registerCommandProcess.Add((byte)ActionGPXocDia.MESSAGE, OnMessageWarning);
        registerCommandProcess.Add((byte)ActionGPXocDia.PLAYER_SIT, OnPlayerSit);
        registerCommandProcess.Add((byte)EGPCommandXocDia.TURN, OnTurn);
        registerCommandProcess.Add((byte)ActionGPXocDia.PLAYER_EXIT, OnPlayerExitRoom);
        registerCommandProcess.Add((byte)ActionGPXocDia.UPDATE_GAME, OnUpdateGame);
        registerCommandProcess.Add((byte)ActionGPXocDia.ADD_PLAYER_WAITTING, OnPlayerWaittingAdd);
        registerCommandProcess.Add((byte)ActionGPXocDia.REMOVE_PLAYER_WAITTING, OnPlayerWaittingRemove);
        registerCommandProcess.Add((byte)ActionGPXocDia.KICK, OnKichUser);
    }

    public override void OnRefreshGame(SFSObject obj)
    {
        // The refresh is started on GameManager's coroutine runner, so it is applied after this
        // call returns, not within it.
        Singleton<GameManager>.Instance.StartCoroutine(RefreshGame(obj));
    }

    public void OnKichUser(SFSObject sfsObj)
    {
        // The message is shown in both cases; only a kick of the local user makes the client leave
        // the room.
        UIManager.Instance.ShowMessage( sfsObj.GetUtfString("msg"));

        if (sfsObj.GetUtfString("userName") == Singleton<GameManager>.Instance.userInfo.username)
        {
            OnQuitRoom();
        }
        else
        {
            UIManager.Instance.closeWindow("ui_player_info");
        }
        this.currentCommand = null;
    }

    IEnumerator RefreshGame(SFSObject obj)
    {
        // WaitForSeconds uses scaled time, so with a time scale of 0 the refresh does not run.
        yield return new WaitForSeconds(0.5f);
        OnUpdateGame(obj);
    }

    /// <summary>
    /// TURN messages carry a sub-action. A message without an "action" key, or with an action that
    /// has no case, is skipped and the queue moves on.
    /// </summary>
    void OnTurn(SFSObject obj)
    {
        if (obj.ContainsKey("action"))
        {
            // The byte is cast without a range check; a value with no case falls through to
            // default.
            ActionGPXocDia action = (ActionGPXocDia)obj.GetByte("action");
            switch (action)
            {
                case ActionGPXocDia.SET_MASTER:
                    this.OnSetMaster(obj);
                    break;
                case ActionGPXocDia.BET:
                    this.OnBet(obj);
                    break;
                case ActionGPXocDia.CANCEL_BET:
                    this.OnCancelBet(obj);
                    break;
                case ActionGPXocDia.TURN_MASTER:
                    this.OnTurnMater(obj);
                    break;
                case ActionGPXocDia.MASTER_CANEL_BET:
                    this.OnMasterCancel(obj);
                    break;
                case ActionGPXocDia.CHANGE_STATE:
                    this.OnChangeState(obj);
                    break;
                case ActionGPXocDia.CANCEL_MASTER:
                    this.OnCancelMaster(obj);
                    break;
                case ActionGPXocDia.SELL_POT:
                    this.OnMasterByPot(obj);
                    break;
                case ActionGPXocDia.BY_POT:
                    // by pot
                    this.OnUserByPot(obj);
                    break;
                default:
                    currentCommand = null;
                    break;
            }
        }
        else
        {
            currentCommand = null;
        }
    }

    void OnUserByPot(SFSObject sfsobj)
    {
        // Body is a two-element object array, pot id then buyer name; receivers must unpack it in
        // that order.
        Gate.instance.sendNotification((uint)XocDiaNotificationLabel.USER_BUY_POT, new object[]{sfsobj.GetByte("pot"),sfsobj.GetUtfString("userName")});
        currentCommand = null;
    }

    void OnMasterByPot(SFSObject sfsobj)
    {
        UIManager.Instance.openWindow("ui_by_port");
        // The same pot byte is passed as both of the first two arguments, followed by the money
        // amount.
        ManagerSingleton<ByPortManager>.Instance.SetData(sfsobj.GetByte("pot"), sfsobj.GetByte("pot"), sfsobj.GetLong("money"));
        currentCommand = null;
    }

    void OnSetMaster(SFSObject obj)
    {
        if (obj.ContainsKey("banker"))
        {
            // Without a banker key nothing is sent and the banker stays as it was.
            Gate.instance.sendNotification((uint)RoomNotificationLabel.SET_BANKER, obj.GetUtfString("banker"));
        }
        currentCommand = null;
    }


    void OnBet(SFSObject obj)
    {
        PlayerBettingModel info = SFSDataModelFactory.CreateDataModel<PlayerBettingModel>(obj);
        OnBet(info); 
        currentCommand = null;
    }

    /// <summary>
    /// Every bet is broadcast, but only the local user's bets are summed into current; for example
    /// 100 then 50 on pot 2 leaves current[2] = 150.
    /// </summary>
    void OnBet(PlayerBettingModel model)
    {
        Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_PLAYER_BETTING, model);
        if (model.userName == Singleton<GameManager>.Instance.userInfo.username)
        {
            if (current.ContainsKey(model.pot))
            {
                current[model.pot] += model.money;
            }
            else
            {
                current.Add(model.pot, model.money);
            }
        }
    }

    void OnCancelBet(SFSObject obj)
    {
        PlayerCancelBetModel info = SFSDataModelFactory.CreateDataModel<PlayerCancelBetModel>(obj);
        Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_PLAYER_BETTING_CANCEL, info);
        if (info.userName == Singleton<GameManager>.Instance.userInfo.username)
        {
            // A cancel by the local user empties current for every pot at once.
            current.Clear();
        }
        currentCommand = null;
    }

    void OnTurnMater(SFSObject obj)
    {
        // Only logs the message; nothing else in the room changes.
        Utility.Utility.ShowErrorLog("On OnTurnMater:" + obj);
        currentCommand = null;
    }

    void OnMasterCancel(SFSObject obj)
    {
        PlayerCancelBetModel info = SFSDataModelFactory.CreateDataModel<PlayerCancelBetModel>(obj);
        Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_USER_CANCEL_BETTING_BANKER, info);
        if (info.userName == Singleton<GameManager>.Instance.userInfo.username)
        {
            current.Clear();
        }
        currentCommand = null;
    }

    void OnChangeState(SFSObject obj)
    {
        // Without a gameState key no state change is sent.
        if (obj.ContainsKey("gameState"))
        {
            GameStateModel game = SFSDataModelFactory.CreateDataModel<GameStateModel>(obj);
            Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_CHANGE_ROOM_BEGIN, game);
        }
        this.currentCommand = null;
    }

    void OnCancelMaster(SFSObject obj)
    {
        Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_REMOVE_BANKER, obj.GetUtfString("player"));
        this.currentCommand = null;
    }


    /// <summary>
    /// Rebuilds the room from a full snapshot. It applies, in order, the currency, chip values, pot
    /// info, waiting players, seated players, the local user's bets, the banker and the game state.
    /// Players found by username are updated in place and refreshed; unknown ones are created and
    /// announced.
    /// </summary>
    private void OnUpdateGame(SFSObject sfsObject)
    {
        UpdateGPXocDiaModel model = SFSDataModelFactory.CreateDataModel<UpdateGPXocDiaModel>(sfsObject);
        // A null currency keeps the one already set.
        if (model.currency != null)
        {
            this.currency = model.currency;
        }
        Gate.instance.sendNotification((uint)RoomNotificationLabel.CHANGE_VALUE_CHIP, model.bettingValues);
        Gate.instance.sendNotification((uint)RoomNotificationLabel.UPDATE_POT_INFO, model.potInfo);
        // Waiting players get slotServer -1, which sets them apart from seated players, whose
        // slotServer is their seat index.
        foreach (PlayerModel player in model.waitingPlayers)
        {
            IPlayer _player = this.playersInGame.Find(delegate(IPlayer x)
            {
                return x.playerInfo.username == player.userName;
            });
            if (_player != null)
            {
                _player.slotServer = -1;
                _player.playerInfo.money = player.money;
                _player.playerInfo.avatar = player.avatar;
                // REFRESH_PLAYER_VIEW carries four items, string, string, player, string; the
                // mediator casts them in exactly that order.
                Gate.instance.sendNotification((uint)RoomNotificationLabel.REFRESH_PLAYER_VIEW, new object[] { string.Empty, "0", _player, string.Empty });
            }
            else
            {
                this.AddNewPlayer(player);
            }
        }

        foreach (PlayerModel player in model.players)
        {
            IPlayer _player = playersInGame.Find(delegate(IPlayer x) { return x.playerInfo.username == player.userName; });
            if (_player != null)
            {
                _player.slotServer = player.slotIndex;
                _player.playerInfo.money = player.money;
                _player.playerInfo.avatar = player.avatar;
                Gate.instance.sendNotification((uint)RoomNotificationLabel.REFRESH_PLAYER_VIEW, new object[] { string.Empty, "0", _player, string.Empty });
            }
            else
            {
                //Add Player and Add gameobject to the scene
                UserInfo user = new UserInfo();
                user.username = player.userName;
                user.displayName = player.displayName;
                user.money = player.money;
                user.avatar = player.avatar;
                // The seat index becomes an ESide name, e.g. 3 gives Side_3; an index with no such
                // member makes Enum.Parse throw and stops the refresh.
                ESide slot = (ESide)Enum.Parse(typeof(ESide), "Side_" + player.slotIndex);
                PlayerXocDia p = new PlayerXocDia(slot, user);
                p.slotServer = player.slotIndex;
                // The master flag is applied only to players created here; players updated in
                // place above keep their current state.
                if (player.isMaster)
                    p.SetMaster();
                //Add New 
                playersInGame.Add(p);
                //Send Notification UI
                Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_CREATE_SIT_PLAYER, p);
            }
        }

        // Each stored bet is replayed through OnBet, so after a refresh current again holds this
        // user's bets, and only those.
        current.Clear();
        foreach (var p in model.pots)
        {
            foreach (var bet in p.info)
            {
                // Each stored entry becomes a bet with its pot id, e.g. pot 1 with two entries
                // gives two OnBet calls, so only the local user's entries land in current.
                PlayerBettingModel psm = new PlayerBettingModel() { money = bet.money, userName = bet.userName, pot = p.id };
                OnBet(psm);
            }
            
        }

        // The banker is built with ESide.None and is not added to playersInGame; it is only
        // announced as seated and then as banker.
        if (model.banker != null && model.banker.userName != null)
        {
            UserInfo _banker = new UserInfo();
            _banker.username = model.banker.userName;
            _banker.displayName = model.banker.displayName;
            _banker.money = model.banker.money;
            _banker.avatar = model.banker.avatar;

            IPlayer _player = new PlayerXocDia(ESide.None, _banker);
            Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_CREATE_SIT_PLAYER, _player);
            Gate.instance.sendNotification((uint)RoomNotificationLabel.SET_BANKER, _banker.username);
        }

        // gameState is read from the raw object, and time and timeForAnimation are read alongside
        // it without their own key checks.
        if (sfsObject.ContainsKey("gameState"))
        {
            GameStateModel game = new GameStateModel();
            game.gameState = sfsObject.GetByte("gameState");
            game.time = sfsObject.GetLong("time");
            game.timeForAnimation = sfsObject.GetLong("timeForAnimation");
            Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_CHANGE_ROOM_BEGIN, game);
        }

        this.currentCommand = null;
    }

    private void OnPlayerExitRoom(SFSObject sfsObject)
    {
        // The exiting user's name is nested inside a player object, unlike OnPlayerWaittingRemove,
        // where player is the name string itself.
        if (sfsObject.ContainsKey("player"))
        {
            var player = sfsObject.GetSFSObject("player");
            if (player.ContainsKey("userName"))
            {
                IPlayer _player = playersInGame.Find(delegate(IPlayer x) { return x.playerInfo.username == player.GetUtfString("userName"); });
                if (_player != null)
                {
                    playersInGame.Remove(_player);
                    Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_REMOVE_PLAYER_EXIT, _player);
                }
            }
        }
        this.currentCommand = null;
    }

    private void OnPlayerWaittingRemove(SFSObject sfsObject)
    {
        if (sfsObject.ContainsKey("player"))
        {
            IPlayer _player = playersInGame.Find(delegate(IPlayer x) { return x.playerInfo.username == sfsObject.GetUtfString("player"); });
            if (_player != null)
            {
                // The view is told before the removal, while the player is still in playersInGame.
                Gate.instance.sendNotification((uint)XocDiaNotificationLabel.REMOVE_PLAYER_WAITTING, _player);
                playersInGame.Remove(_player);
            }
        }
        this.currentCommand = null;
    }

    private void OnPlayerWaittingAdd(SFSObject sfsObject)
    {
        PlayerAddModel model = SFSDataModelFactory.CreateDataModel<PlayerAddModel>(sfsObject);
        AddNewPlayer(model.player);
        this.currentCommand = null;
    }

    private void OnPlayerSit(SFSObject sfsObject)
    {
        PlayerAddModel model = SFSDataModelFactory.CreateDataModel<PlayerAddModel>(sfsObject);

        // An existing player keeps its current info and gets the new server slot and master flag;
        // an unknown player is built from the message.
        IPlayer _p = playersInGame.Find(delegate(IPlayer x) { return x.playerInfo.username == model.player.userName; });
        if (_p != null)
        {
            UserInfo _userInfo = _p.playerInfo;
            _p.slotServer = model.player.slotIndex;
            if (model.player.isMaster)
                _p.SetMaster();
            _p.UpdateInfo(_userInfo);
            Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_CREATE_SIT_PLAYER, _p);
        }
        else
        {
            //Add Player and Add gameobject to the scene
            UserInfo user = new UserInfo();
            user.username = model.player.userName;
            user.displayName = model.player.displayName;
            user.money = model.player.money;
            user.avatar = model.player.avatar;
            ESide slot = (ESide)Enum.Parse(typeof(ESide), "Side_" + model.player.slotIndex);
            IPlayer p = new PlayerXocDia(slot, user);
            p.slotServer = model.player.slotIndex;
            //Add New 
            playersInGame.Add(p);
            //Send Notification UI
            Gate.instance.sendNotification((uint)RoomNotificationLabel.ON_CREATE_SIT_PLAYER, p);
        }
        this.currentCommand = null;
    }

    void AddNewPlayer(PlayerModel model)
    {
        UserInfo user = new UserInfo();
        user.username = model.userName;
        user.displayName = model.displayName;
        user.money = model.money;
        if (model.avatar != null)
        {
            user.avatar = model.avatar;
        }
        // model.slot picks the seat side and model.slotIndex becomes slotServer; the two are read
        // separately.
        int slot = -1;
        // Only slots 1 through 9 map to Side_1 to Side_9; 0, negatives and values above 9, e.g.
        // 10, give ESide.None.
        if (model.slot > 0 && model.slot <= 9)
            slot = model.slot;
        IPlayer player = new PlayerXocDia((ESide)Enum.Parse(typeof(ESide), slot < 0 ? "None" : "Side_" + slot), user);
        player.playerState = model.state;
        player.slotServer = model.slotIndex;
        // A username already present is logged and not added again, yet the notification below
        // still goes out with the newly built object.
        if (this.playersInGame.Find(delegate(IPlayer x) { return x.playerInfo.username == player.playerInfo.username; }) == null)
        {
            this.playersInGame.Add(player);
        }
        else
        {
            Utility.Utility.ShowErrorLog("User : " + player.playerInfo.username + " exist in game");
        }
        Gate.instance.sendNotification((uint)XocDiaNotificationLabel.ADD_PLAYER_WAITTING, player);
    }

    public void OnMasterCancelPort(int portId)
    {
        // The pot id is cast to a byte, so ids above 255 wrap, e.g. 256 is sent as 0.
        NetworkEngine.SendGamePlayExtensionRequest(new MasterCancelRequest((byte)portId));
    }

    public void OnMasterSellPort(int portId)
    {
        // Selling reuses MasterCancelRequest with SELL_POT passed as the action.
        NetworkEngine.SendGamePlayExtensionRequest(new MasterCancelRequest((byte)portId, (byte) ActionGPXocDia.SELL_POT));
    }

    private void OnMessageWarning(SFSObject obj)
    {
        UIManager.Instance.ShowWarning ( obj.GetUtfString("content"));
        this.currentCommand = null;
    }

    void OnFinish(SFSObject sfsObj)
    {
        // The result is broadcast before the local bookkeeping below is updated.
        FinishXocDiaModel model = SFSDataModelFactory.CreateDataModel<FinishXocDiaModel>(sfsObj);
        Gate.instance.sendNotification((uint)XocDiaNotificationLabel.SHOW_RESULT, model);
        // current is copied, not shared, so clearing it at the end leaves history intact for
        // rebetting.
        history = new Dictionary<byte, long>(current);
        // finishModel holds the same history dictionary, not a copy of it.
        finishModel.slotBetting = history;
        finishModel.result = model;
        if (model != null && model.players != null)
        {
            // With no currentPlayer, moneyFinish keeps whatever value it had before.
            if (currentPlayer != null)
            {
                var p = Array.Find(model.players, delegate(FinishPlayerModel x)
                {
                    return x.userName == currentPlayer.playerInfo.username;
                });
                // The local player's moneyExchange, or 0 when the player is absent from the result
                // list.
                finishModel.moneyFinish = p == null ? 0 : p.moneyExchange;
            }
        }
        if (sfsObj.ContainsKey("dices"))
        {
            // dices is taken from the parsed model only when the raw object has that key.
            finishModel.dices = model.dices.Bytes;
        }
        current.Clear();
        this.currentCommand = null;
    }

    public void OnJoinZoom(Room room)
    {
        // A room whose GroupId is none of the four strings listed sends the user to the lobby and
        // clears the singleton instance.
        if (room.GroupId != "7" && room.GroupId != "8"
                && room.GroupId != "9" && room.GroupId != "11")
        {
            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Lobby);
            GamePlayBase<GamePlayXocDiaManager>._instance = null;
        }
    }
    
    /// <summary>
    /// PLAYER ACTION
    /// </summary>
    public void OnSelectChip(long chip)
    {
        // Stores the same value that OnPlayerSelectChip stores.
        currentChip = chip;
    }

    public void PlayerBet(int slotIndex)
    {
        // Sends currentChip on the given pot, cast to a byte. current changes only when the
        // server's BET message comes back, not here.
        NetworkEngine.SendGamePlayExtensionRequest(new PlayerBetXocDia(currentChip, (byte)slotIndex));
    }

    public void DoubleBet(PlayerBetXocDia request)
    {
        // The request arrives fully built and is sent unchanged.
        NetworkEngine.SendGamePlayExtensionRequest(request);
    }

    /// <summary>
    /// PLAYER ACTION
    /// </summary>
    #region
    public void OnPlayerSelectChip(long chipValue)
    {
        currentChip = chipValue;
    }

    public void OnPlayerReBet()
    {
        // history is empty until a round finishes with local bets, so nothing is sent before that.
        if (history.Count > 0)
        {
            foreach (var t in history)
            {
                // One request per pot with its stored total, e.g. {1: 100, 3: 50} sends two bets.
                NetworkEngine.SendGamePlayExtensionRequest(new PlayerBetXocDia(t.Value, t.Key));
            }
        }
    }

    public void OnPlayerCancelBet(int slotIndex)
    {
        NetworkEngine.SendGamePlayExtensionRequest(new PlayerCancelBetModel((byte)slotIndex));
    }

    public void RequestBanker()
    {
        // These actions differ only in the action byte; each is sent with COMMAND_GAMEPLAY.
        NetworkEngine.SendGamePlayExtensionRequest(new ActionBase() { action = (byte)ActionGPXocDia.REQUEST_BANKER, command = (byte)SupportedCommand.COMMAND_GAMEPLAY });
    }

    public void CancelBanker()
    {
        NetworkEngine.SendGamePlayExtensionRequest(new ActionBase() { action = (byte)ActionGPXocDia.CANCEL_MASTER, command = (byte)SupportedCommand.COMMAND_GAMEPLAY });
    }

    public void RequestSit()
    {
        NetworkEngine.SendGamePlayExtensionRequest(new ActionBase() { action = (byte)ActionGPXocDia.SIT, command = (byte)SupportedCommand.COMMAND_GAMEPLAY });
    }

    public void RequestUp()
    {
        NetworkEngine.SendGamePlayExtensionRequest(new ActionBase() { action = (byte)ActionGPXocDia.SIT, command = (byte)SupportedCommand.COMMAND_GAMEPLAY });
    }

    public void OnQuitRoomConfirm()
    {
        // Only shows the confirm dialog; nothing is sent to the server here.
        UIManager.Instance.ShowConfirm(eDialogSureType.eQuitRoom, "Bạn thoát phòng khi đang chơi sẽ bị xử thua.\nBạn có chắc chắn muốn thoát");

    }

    public void OnQuitRoom()
    {
        Utility.Utility.ShowDebugLog("Send Quit room request");
        // The leave request is always sent. The scene change and instance reset happen only when
        // no hall scene is selected.
        NetworkEngine.SendMessage(new LeaveRoomRequest(Singleton<GameManager>.Instance.room));
        if (Singleton<GameManager>.Instance.hallScenceSelect == null)
        {
            Singleton<AudioManager>.Instance.StopSound();
            Singleton<GameManager>.Instance.LoadLevel(ESceneName.Hall);
            GamePlayBase<GamePlayXocDiaManager>._instance = null;
        }
    }

    public void GetDataFinish()
    {
        // Sends the model filled in OnFinish; the mediator calls this on CLOSE_RESULT.
        Gate.instance.sendNotification((uint)ScenceLabelView.SELECT_RESULT_SCENE, this.finishModel);
    }
    #endregion

    List<IPlayer> IRoom.playersInRoom
    {
        // IRoom reads playersInRoom, not the playersInGame list that the handlers maintain.
        get { return playersInRoom; }
    }

    public void Dispose()
    {
    }
}
