/*
 * Process-wide helpers reached through ManagerSingleton: one raises dialog-confirm and
 * avatar-change events to any subscribers, and the others hold data that a panel reads after
 * SetData has filled it.
 */
using System;
using UnityEngine;

public class EventDispatcher : ManagerSingleton<EventDispatcher>
{
    public event Action<eDialogSureType> EventDialogConfirm;

    public event Action<Texture> EvtAvatarChange;

    public void DialogConfirm(eDialogSureType type)
    {
        // Raising an event with no subscribers would throw, so the call is skipped then.
        if (EventDialogConfirm != null)
        {
            EventDialogConfirm(type);
        }
    }

    public void AvatarChange(Texture avatar)
    {
        if (EvtAvatarChange != null)
        {
            EvtAvatarChange(avatar);
        }
    }
}

/// <summary>
/// The player shown by ui_player_info.
/// </summary>
public class UserProfileManager : ManagerSingleton<UserProfileManager>
{
    public UserInfo userInfo;

    public void SetData(UserInfo info)
    {
        // The given object itself is kept, so later changes to it show through.
        userInfo = info;
    }
}

/// <summary>
/// The pot the banker offers for sale, shown by ui_by_port.
/// </summary>
public class ByPortManager : ManagerSingleton<ByPortManager>
{
    public byte pot;
    public byte potBuy;
    public long money;

    public void SetData(byte pot, byte potBuy, long money)
    {
        this.pot = pot;
        this.potBuy = potBuy;
        this.money = money;
    }
}
