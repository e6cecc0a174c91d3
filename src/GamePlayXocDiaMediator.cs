/*
 * Connects room notifications to the gameplay view and to the manager singleton. It subscribes to
 * a fixed list of ids. For each id it casts the body to the type the sender used and then either
 * updates the view or forwards a user action to GamePlayXocDiaManager.Instance. Bodies come from
 * the manager's server handlers and from UI scripts such as the chip and banker seat. A body of
 * the wrong type throws at the cast.
 */
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.configs.views;
using MVC.interfaces;
using MVC.configs.commands;


public class GamePlayXocDiaMediator : ViewMediator
{
    /// <summary>
    /// The id defaults to the XocDia mediator id, and the view passed here is what
    /// handleNotification reads back as _viewComponent.
    /// </summary>
    public GamePlayXocDiaMediator(GamePlayXocDiaView view, uint id = (uint)BaseMediatorId.GamePlayXocDiaMediator) : base(id, view) { }

    /// <summary>
    /// Ids this mediator subscribes to; each case in handleNotification has an entry here, and a
    /// new case needs one as well.
    /// </summary>
    public override IList<uint> listReferNotification()
    {
        return new List<uint>()
        {
            (uint)RoomNotificationLabel.ON_PLAYER_BETTING,
            (uint)RoomNotificationLabel.ON_START_GAME,
            (uint)RoomNotificationLabel.ON_PLAYER_CANCEL_BETTING,
            (uint)XocDiaNotificationLabel.ON_CANCEL_BUY_PORT,
            (uint)RoomNotificationLabel.SHOW_GAMERESULT,
            (uint)RoomNotificationLabel.ON_REMOVE_PLAYER_EXIT,
            (uint)RoomNotificationLabel.NEXT_TURN,
            (uint)RoomNotificationLabel.GAME_CONFIG,
            (uint)RoomNotificationLabel.ON_CHANGE_ROOM_BEGIN,
            (uint)RoomNotificationLabel.CHANGE_VALUE_CHIP,
            (uint)RoomNotificationLabel.ON_SELECT_CHIP,
            (uint)RoomNotificationLabel.ON_PLAYER_REBET,
            (uint)RoomNotificationLabel.ON_PLAYER_BETTING_CANCEL,
            (uint)RoomNotificationLabel.ON_USER_DOUBLE_BET,
            (uint)XocDiaNotificationLabel.SHOW_RESULT,
            (uint)RoomNotificationLabel.UPDATE_POT_INFO,
            (uint)RoomNotificationLabel.ON_USER_REQUEST_BANKER,
            (uint)RoomNotificationLabel.ON_USER_REQUEST_SIT,
            (uint)RoomNotificationLabel.ON_USER_REQUEST_UP,
            (uint)XocDiaNotificationLabel.ADD_PLAYER_WAITTING,
            (uint)RoomNotificationLabel.ON_CREATE_SIT_PLAYER,
            (uint)XocDiaNotificationLabel.REMOVE_PLAYER_WAITTING,
            (uint)RoomNotificationLabel.SET_BANKER,
            (uint)XocDiaNotificationLabel.GET_PLAYER_WAITTING,
            (uint)RoomNotificationLabel.REFRESH_PLAYER_VIEW,
            (uint)ScenceLabelView.QUIT_ROOM,
            (uint)RoomNotificationLabel.ATTACK_RESULT,
            (uint)XocDiaNotificationLabel.CLOSE_RESULT,
            (uint)RoomNotificationLabel.ON_USER_CANCEL_BETTING_MASTER,
            (uint)RoomNotificationLabel.ON_REMOVE_BANKER,
            (uint)RoomNotificationLabel.ON_USER_CANCEL_BETTING_BANKER
        };
    }

    public override void handleNotification(INotification notification)
    {
        // If the view component is not a GamePlayXocDiaView, every notification is dropped,
        // including the ones that only call the manager.
        GamePlayXocDiaView view = _viewComponent as GamePlayXocDiaView;
        if (view != null)
        {
            switch (notification.notifyId)
            {

                case (uint)RoomNotificationLabel.ON_REMOVE_BANKER:
                    view.OnRemoveMasster((string)notification.body);
                    break;


                case (uint)RoomNotificationLabel.ON_PLAYER_BETTING:
                    view.OnPlayerBet((PlayerBettingModel)notification.body);
                    break;

                case (uint)RoomNotificationLabel.ON_START_GAME:
                    // Hands control to the manager's command processing; the view is not touched.
                    GamePlayXocDiaManager.Instance.StartProcessCommand();
                    break;

                case (uint)RoomNotificationLabel.ON_PLAYER_CANCEL_BETTING:
                    // The body must be a boxed int; unboxing a boxed byte or long as int throws.
                    GamePlayXocDiaManager.Instance.OnPlayerCancelBet((int)notification.body);
                    break;

                case (uint)XocDiaNotificationLabel.ON_CANCEL_BUY_PORT:
                    GamePlayXocDiaManager.Instance.OnMasterCancelPort((int)notification.body);
                    break;

                // SHOW_GAMERESULT and GAME_CONFIG are subscribed, but their cases do nothing.
                case (uint)RoomNotificationLabel.SHOW_GAMERESULT:
                    break;

                case (uint)RoomNotificationLabel.ON_REMOVE_PLAYER_EXIT:
                    view.OnRemovePlayer((IPlayer)notification.body);
                    break;

                case (uint)RoomNotificationLabel.GAME_CONFIG:
                    
                    break;

                case (uint)RoomNotificationLabel.NEXT_TURN:
                    // The body is a pot index; the bet uses whatever chip was selected last, or 0
                    // if none was.
                    GamePlayXocDiaManager.Instance.PlayerBet((int)notification.body);
                    break;

                case (uint)RoomNotificationLabel.ON_CHANGE_ROOM_BEGIN:
                    view.SetRoomState((GameStateModel)notification.body);
                    break;

                case (uint)RoomNotificationLabel.CHANGE_VALUE_CHIP:
                    view.SetChipValues((long[])notification.body);
                    break;

                case (uint)RoomNotificationLabel.ON_SELECT_CHIP:
                    // The view marks the chip and the manager stores the value as currentChip for
                    // later bets.
                    view.PlayerSelectChip((long)notification.body);
                    GamePlayXocDiaManager.Instance.OnPlayerSelectChip((long)notification.body);
                    break;

                case (uint)RoomNotificationLabel.ON_PLAYER_REBET:
                    // Resends last round's per-pot totals from the manager's history.
                    GamePlayXocDiaManager.Instance.OnPlayerReBet();
                    break;

                case (uint)RoomNotificationLabel.ON_PLAYER_BETTING_CANCEL:
                    view.PlayerCancelBet((PlayerCancelBetModel)notification.body);
                    break;

                case (uint)RoomNotificationLabel.ON_USER_CANCEL_BETTING_BANKER:
                    view.BankerCancelBet((PlayerCancelBetModel)notification.body);
                    break;

                case (uint)RoomNotificationLabel.ON_USER_DOUBLE_BET:
                    // The body is a ready-made request, sent as is.
                    GamePlayXocDiaManager.Instance.DoubleBet((PlayerBetXocDia)notification.body);
                    break;

                case (uint)XocDiaNotificationLabel.SHOW_RESULT:
                    view.OnFinishGame((FinishXocDiaModel)notification.body);
                    break;

                case (uint)RoomNotificationLabel.UPDATE_POT_INFO:
                    // The pot array comes from the potInfo of a full room update.
                    view.SetRatio((pot[])notification.body);
                    break;

                case (uint)RoomNotificationLabel.ON_USER_REQUEST_BANKER:
                    // These three turn UI requests into server requests, each with no body.
                    GamePlayXocDiaManager.Instance.RequestBanker();
                    break;

                case (uint)RoomNotificationLabel.ON_USER_REQUEST_SIT:
                    GamePlayXocDiaManager.Instance.RequestSit();
                    break;

                case (uint)RoomNotificationLabel.ON_USER_REQUEST_UP:
                    GamePlayXocDiaManager.Instance.RequestUp();
                    break;

                case (uint)XocDiaNotificationLabel.ADD_PLAYER_WAITTING:
                    // Waiting and seated players come as IPlayer objects built by the manager.
                    view.OnAddPlayerWaitting((IPlayer)notification.body);
                    break;

                case (uint)RoomNotificationLabel.ON_CREATE_SIT_PLAYER:
                    view.OnAddPlayerSit((IPlayer)notification.body);
                    break;

                case (uint)XocDiaNotificationLabel.REMOVE_PLAYER_WAITTING:
                    view.OnRemovePlayerWaitting((IPlayer)notification.body);
                    break;
                case (uint)RoomNotificationLabel.SET_BANKER:
                    // The body is the banker's username.
                    view.OnAddBanker((string)notification.body);
                    break;
                case (uint)XocDiaNotificationLabel.GET_PLAYER_WAITTING:
                    view.GetPlayerWaitting();
                    break;
                case (uint)RoomNotificationLabel.REFRESH_PLAYER_VIEW:
                    var v = (object[])notification.body;
                    // Four items, cast as string, string, player, string, matching the array the
                    // manager's update builds.
                    view.UpdatePlayer((string)v[0], (string)v[1], (IPlayer)v[2], (string)v[3]);
                    break;

                case (uint)ScenceLabelView.QUIT_ROOM:
                    // QUIT_ROOM only asks for confirmation, while ATTACK_RESULT leaves the room at
                    // once.
                    GamePlayXocDiaManager.Instance.OnQuitRoomConfirm();
                    break;
                case (uint)RoomNotificationLabel.ATTACK_RESULT:
                    GamePlayXocDiaManager.Instance.OnQuitRoom();
                    break;
                case (uint)XocDiaNotificationLabel.CLOSE_RESULT:
                    // Closing the result sends finishModel onward to the result scene.
                    GamePlayXocDiaManager.Instance.GetDataFinish();
                    break;

                case (uint)RoomNotificationLabel.ON_USER_CANCEL_BETTING_MASTER:
                    // The body is a bool passed straight to the view.
                    view.UpdateDisplayFinish((bool)notification.body);
                    break;
            }
        }
    }
}
