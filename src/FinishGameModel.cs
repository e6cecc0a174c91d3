/// <summary>
/// Phom finish payload: DataFinishPhomModel holds finish type, time and ResultsPhomModel, and
/// UpdateFinishGamePhomModel pairs it with AllDataPhomModel.
/// </summary>
public class DataFinishPhomModel
{
    public DataFinishPhomModel(){}

    public string uType{get;set;}
    public string uDenPlayer{get;set;}

    public string GetNamePlayerUDen()
    {
        // Returns an empty string for a missing uDenPlayer, so callers can use the result without
        // a null check.
        if(uDenPlayer == null) return string.Empty;
        return uDenPlayer;
    }
    public string finishType{get;set;}
    public long time{get;set;}
    public ResultsPhomModel result{get;set;}
}
public class UpdateFinishGamePhomModel : ModelBase{
    public UpdateFinishGamePhomModel(){}

    public AllDataPhomModel allData{get;set;}
    public DataFinishPhomModel data{get;set;}
}
