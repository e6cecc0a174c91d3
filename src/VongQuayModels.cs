/*
 * VongQuay models: AwardsVongQuay describes one award, StartVongQuayModel builds a gameplay action
 * 0 for a currency, UpdateDataVongQuayModel lists awards with a betting amount, and
 * UpdateUserAwardsModel reports a winner with a description.
 */
using UnityEngine;
public class AwardsVongQuay //thoonng tin thưởng vòng quay
{
    public AwardsVongQuay(){}    
	public long winningMoney{get;set;}
	public string description{get;set;}
	public byte id{get;set;}
	public byte type{get;set;}
	public string image{get;set;}
}
public class StartVongQuayModel : ActionBase{
	public StartVongQuayModel(string _currency){
        this.command = (byte)SupportedCommand.COMMAND_GAMEPLAY;
        this.action = 0;
        // The currency is the only payload beyond the fixed command and action.
        currency = _currency;
    }

	public string currency{get;set;}
}
public class UpdateDataVongQuayModel
{
    public UpdateDataVongQuayModel(){}    
	public AwardsVongQuay[] awards{get;set;}
	public long betting {get;set;}
}
public class UpdateUserAwardsModel
{
    public UpdateUserAwardsModel(){}    
	/// <summary>
	/// A string here, unlike the long winningMoney in AwardsVongQuay.
	/// </summary>
	public string winningMoney{get;set;}
    public string winner{get;set;}
    public string description {get;set;}
}
