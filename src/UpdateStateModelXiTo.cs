/// <summary>
/// XiTo state change: DataUpdateStateXiTo gives a state byte, number and time, alongside
/// AllDataXiTo table data.
/// </summary>
public class UpdateStateModelXiTo : ModelBase{
    public UpdateStateModelXiTo(){}
    public DataUpdateStateXiTo data{get;set;}
	public AllDataXiTo allData{get;set;}
}
public class DataUpdateStateXiTo
{
	public DataUpdateStateXiTo(){}
	public byte gameState{get;set;}
	public byte number{get;set;}
	public int time{get;set;}
}
