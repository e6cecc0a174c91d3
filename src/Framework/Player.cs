/*
 * Contracts for a game's player, room and card types; GamePlayBase keeps IPlayer lists and finds
 * the user's own player by playerInfo.username.
 */
using System.Collections.Generic;
using Sfs2X.Entities.Data;

public interface IPlayer
{
    ESide mSide { get; }
    List<ICard> playerCards { get; set; }
    UserInfo playerInfo { get; }
    bool isMaster { get; }
    byte playerState { get; set; }
    bool inTurn { get; set; }
    int slotServer { get; set; }
    int point { get; set; }
    void ChangeSide(ESide side);
    void OnProcessData(SFSObject obj);
    void UpdateInfo(UserInfo info);
    void SetMaster();
}

public interface IRoom
{
    List<IPlayer> playersInRoom { get; }
}

public interface ICard
{
    byte cardId { get; }
}
