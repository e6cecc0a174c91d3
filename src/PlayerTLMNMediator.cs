using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using MVC.entrance.gate;
using MVC.commands;
using MVC.interfaces;

// ### TLMN

public class PlayerTLMNMediator : ViewMediator
{
	/// <summary>
	/// Default mediator id is 7; each view needs its own mediator id.
	/// </summary>
	public PlayerTLMNMediator(PlayerViewTLMN view, uint id = 7) : base(id, view)
	{
		
	}

	public override IList<uint> listReferNotification()
	{
		return new List<uint>() {
			(uint)CommandList.MSG_PLAYER_UPDATE_TLMN,
		};
	}

	public override void handleNotification(INotification notification)
	{
		PlayerViewTLMN obj = _viewComponent as PlayerViewTLMN;
		switch(notification.notifyId)
		{
		case (uint)CommandList.MSG_PLAYER_UPDATE_TLMN:
			IPlayer player = (IPlayer)notification.body;
			// Only refreshes when the update is for the player already in this seat; an empty seat
			// ignores it.
			if (obj.player != null && obj.player.playerInfo.username == player.playerInfo.username) {
				obj.SetData(player);
			}
			break;
		};
	}
}
