/// <summary>
/// XocDia refresh with all UpdateGPXocDiaModel fields plus a gameState byte.
/// </summary>
public class RefreshXocDiaModel : UpdateGPXocDiaModel {
    public RefreshXocDiaModel(){}    

    public byte gameState{get;set;}
}
