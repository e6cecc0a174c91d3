/*
 * PlayerReceivePotModel builds a gameplay BY_POT request for one pot, reading the user name from
 * GameManager, so userInfo must already be set.
 */
using UnityEngine;
public class PlayerReceivePotModel : ActionBase{
	public PlayerReceivePotModel(byte _pot){
        this.command = (byte)SupportedCommand.COMMAND_GAMEPLAY;
        this.action = (byte)ActionGPXocDia.BY_POT;
        this.userName = Singleton<GameManager>.Instance.userInfo.username;
		this.pot = _pot;
    }

	public string userName{get;set;}
	public byte pot{get;set;}
}
