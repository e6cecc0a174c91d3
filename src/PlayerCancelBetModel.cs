/*
 * PlayerCancelBetModel builds a gameplay CANCEL_BET request for one pot, reading the user name
 * from GameManager, so userInfo must already be set.
 */
using UnityEngine;
public class PlayerCancelBetModel : ActionBase{
	public PlayerCancelBetModel(byte _pot){
        this.command = (byte)SupportedCommand.COMMAND_GAMEPLAY;
        this.action = (byte)ActionGPXocDia.CANCEL_BET;
        this.userName = Singleton<GameManager>.Instance.userInfo.username;
		this.pot = _pot;
    }

	public string userName{get;set;}
	public byte pot{get;set;}
}
