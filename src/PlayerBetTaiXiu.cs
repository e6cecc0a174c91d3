/*
 * PlayerBetTaiXiu builds an outgoing gameplay bet with action 1, taking the user name from
 * GameManager's userInfo at construction, plus money, pot and currency.
 */
using UnityEngine;
public class PlayerBetTaiXiu : ActionBase {
	public PlayerBetTaiXiu(long _money, byte _port, string _currency){
        this.command = (byte)SupportedCommand.COMMAND_GAMEPLAY;
        this.action = 1;
        this.userName = Singleton<GameManager>.Instance.userInfo.username;
		this.currency = _currency;
        this.money = _money;
		this.pot = _port;
    }
    
	public string userName{get;set;}
	public long money{get;set;}
	public byte pot{get;set;}
	public string currency{get;set;}
}
