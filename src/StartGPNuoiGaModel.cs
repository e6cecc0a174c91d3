/// <summary>
/// Builds a gameplay request with action 0, carrying a betting amount, pot bytes and currency.
/// </summary>
public class StartGPNuoiGaModel : ActionBase{
	public StartGPNuoiGaModel(long _betting, byte[] _pots, string _currency){
        this.command = (byte)SupportedCommand.COMMAND_GAMEPLAY;
        this.action = 0;        
        this.betting = _betting;
        this.pots = _pots;
        this.currency = _currency;
    }
    
     public long betting{get;set;}
	public byte[] pots{get;set;}
	public string currency{get;set;}
}
