/// <summary>
/// XiTo update carrying AllDataXiTo, DataXiToModel and an action byte.
/// </summary>
public class UpdateDataXiToModel : ActionBase{
    public UpdateDataXiToModel(){}    
	public AllDataXiTo alldata{get;set;}
    public DataXiToModel data { get; set; }
    public byte action{get;set;}
}
