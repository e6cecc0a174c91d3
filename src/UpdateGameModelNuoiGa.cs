/*
 * UpdateGameNuoiGaModel carries betting values split into XU and IP lists through BettingList,
 * item and pot info, the current betting and the currency.
 */
using Utility;
public class UpdateGameNuoiGaModel : ModelBase{
    public UpdateGameNuoiGaModel(){}
    public BettingList bettingValues{get;set;}
    public ItemsInforModel[] itemsInfo{get;set;}
    public PotInforModel[] potInfo{get;set;}
    public long betting{get;set;}
    public string currency{get;set;}
}
public class BettingList 
{
    public BettingList(){}
	public long[] XU{get;set;}
	public long[] IP{get;set;}
}
